namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A department of an appraisal setting whose employees' KPIs are distributed and verified (its row opens
    /// DistributionAppraisalEmployeeKPI and EmployeeVerifyKPIWeight for the department and setting).
    /// </summary>
    public class AppraisalEmployeeKPIGridModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int AppraisalSettingCode { get; set; }
    }
}
