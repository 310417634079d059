namespace Models.Payroll
{
    /// <summary>
    /// Class BasisSearchModel
    /// </summary>
    public class BasisSearchModel : Models.Base.QuickSearchModel
    {
        /// <summary>
        /// Gets or sets the band code.
        /// </summary>
        /// <value>The band code.</value>
        public int SrcBandCode { get; set; }

        /// <summary>
        /// Gets or sets the search user identifier.
        /// </summary>
        /// <value>The search user identifier.</value>
        public int SrchUserId { get; set; }
    }
}
