/*
 * Groups a sub evaluation name, a master CanEdit flag and a list of setting rows. Each row has its
 * own CanEdit flag.
 */
using Models.PMS.PerformanceSystem;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencySettingByIdMasterModel
    {
        public string SubEvaluationName { get; set; }
        public List<CompetencySettingByIdModel> CompetencySettings { get; set; }
        public bool CanEdit { get; set; }
    }
}
