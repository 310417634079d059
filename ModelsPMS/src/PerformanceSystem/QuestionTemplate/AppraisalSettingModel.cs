/*
 * An appraisal setting with a nullable code and its list of appraisal setting detail rows, both
 * null until they are assigned.
 */
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingModel
    {
        public int? AppraisalSettingCode { get; set; }
        public List<AppraisalSettingDetailModel> AppraisalSettingDetails { get; set; }
    }
}
