using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// The verified KPI weights of a department's employees in an appraisal setting.
    /// </summary>
    public class VerifyKPIWeightMasterAddModel
    {
        public string DepartmentCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public List<AppraisalEmployeeSubVerifyKPIWeightModel> AppraisalEmployeeSubVerifyKPIWeights { get; set; }
    }
}
