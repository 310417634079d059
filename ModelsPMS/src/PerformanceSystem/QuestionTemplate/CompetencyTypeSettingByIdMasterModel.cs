/*
 * A master model with a CanEdit flag and a list of type setting rows, each row having its own
 * flag.
 */
using Models.PMS.PerformanceSystem;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencyTypeSettingByIdMasterModel
    {
        public bool CanEdit { get; set; }
        public List<CompetencyTypeSettingByIdModel> CompetencyTypeSettings { get; set; }
    }
}
