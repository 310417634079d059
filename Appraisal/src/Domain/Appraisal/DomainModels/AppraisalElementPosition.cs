namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A position an appraisal element applies to.
    /// </summary>
    public class AppraisalElementPosition
    {
        public int AppraisalElementPositionCode { get; set; }
        public string PositionCode { get; set; }
        public int AppraisalElementCode { get; set; }

        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
