namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A department of the organisation (dbo.Departments).
    /// </summary>
    public class Department
    {
        public string DepartmentCode { get; set; }
    }
}
