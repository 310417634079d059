namespace Models.Payroll
{
    /// <summary>
    /// Class BasisSaveModel
    /// </summary>
    public class BasisSaveModel : BasicData.BasisModel
    {
        /// <summary>
        /// Adds no members of its own; a saved band carries exactly the fields inherited from
        /// BasisModel.
        /// </summary>
        public BasisSaveModel()
        {
        }
    }
}
