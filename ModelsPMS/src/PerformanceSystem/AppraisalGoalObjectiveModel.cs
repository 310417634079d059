/*
 * Holds a nullable objective code, a department code, a goal-setting detail code and the
 * objective's detail lines. AppraisalGoalObjectiveDetails is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem
{
    public class AppraisalGoalObjectiveModel
    {
        public int? AppraisalGoalObjectiveCode { get; set; }
        public string DepartmentCode { get; set; }
        public List<AppraisalGoalObjectiveDetailModel> AppraisalGoalObjectiveDetails { get; set; }
        public int AppraisalGoalSettingDetailCode { get; set; }
    }
}
