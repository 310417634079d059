namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Closing state of a section for a payroll month (table SectionsClose); also the search of that list.
    /// </summary>
    public class SectionsApprovalModel
    {
        public int PYear { get; set; }
        public int Period { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public bool Close { get; set; }
        public bool Overtime { get; set; }
        public bool Temporary { get; set; }
    }
}
