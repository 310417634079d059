namespace Models.WorkFlow
{
    /// <summary>
    /// A section a finger print type is limited to.
    /// </summary>
    public class FingerPrintTypeSectionModel
    {
        public int FingerPrintTypeCode { get; set; }
        public string SectionCode { get; set; }
    }
}
