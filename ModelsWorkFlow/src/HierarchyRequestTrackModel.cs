namespace Models.WorkFlow
{
    /// <summary>
    /// The place in the organization a request is made for, by which its track's signers are found.
    /// </summary>
    public class HierarchyRequestTrackModel
    {
        public string Org4Code { get; set; }
        public int Org5Code { get; set; }
        public int SectionCode { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public int? LocationCode { get; set; }
        public int ProjectCode { get; set; }
    }
}
