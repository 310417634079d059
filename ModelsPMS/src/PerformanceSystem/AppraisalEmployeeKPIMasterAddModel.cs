using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// The employees a department gives one KPI element of an objective in a sub-evaluation of an appraisal setting.
    /// </summary>
    public class AppraisalEmployeeKPIMasterAddModel
    {
        public string DepartmentCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public int SubEvaluationCode { get; set; }
        public int KPIElementCode { get; set; }
        public int ObjectiveDetailCode { get; set; }
        public List<AppraisalEmployeeKPIModel> AppraisalEmployeeKPIs { get; set; }
    }
}
