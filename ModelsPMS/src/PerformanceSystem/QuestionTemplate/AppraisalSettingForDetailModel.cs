/*
 * Wraps a list of appraisal setting detail rows, and the list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingForDetailModel
    {
        public List<AppraisalSettingDetailModel> AppraisalSettingDetails { get; set; }
    }
}
