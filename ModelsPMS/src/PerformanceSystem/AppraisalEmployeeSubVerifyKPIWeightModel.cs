namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// The KPI weight verified for an employee's sub-evaluation ([PMS].AppraisalEmployeeSubEvaluations) of an appraisal setting.
    /// </summary>
    public class AppraisalEmployeeSubVerifyKPIWeightModel
    {
        public int AppraisalEmployeeSubEvaluationCode { get; set; }
        public int EmployeeCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public double? Weight { get; set; }
    }
}
