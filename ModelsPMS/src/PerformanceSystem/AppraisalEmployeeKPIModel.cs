namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A KPI element given to an employee's sub-evaluation ([PMS].AppraisalEmployeeKPIs).
    /// </summary>
    public class AppraisalEmployeeKPIModel
    {
        public int? AppraisalEmployeeKPICode { get; set; }
        public int AppraisalEmployeeSubEvaluationCode { get; set; }
        public int EmployeeCode { get; set; }
        public int KPIElementCode { get; set; }
    }
}
