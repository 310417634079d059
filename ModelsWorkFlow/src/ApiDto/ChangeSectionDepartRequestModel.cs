namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The part of a master request that moves an employee to another section or department.
    /// </summary>
    public class ChangeSectionDepartRequestModel
    {
        public int? MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
        public ApiDivisionModel OldDivisionCodeNavigation { get; set; }
        public ApiDivisionModel NewDivisionCodeNavigation { get; set; }
        public ApiDepartmentModel OldDepartmentCodeNavigation { get; set; }
        public ApiDepartmentModel NewDepartmentCodeNavigation { get; set; }
        public ApiSectionModel SectionCodeNavigation { get; set; }
    }
}
