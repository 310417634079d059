namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The part of a master request that moves an employee to another section or department.
    /// </summary>
    public class ChangeSectionDepartRequestModel
    {
        public int? MasterRequestCode { get; set; }
    }
}
