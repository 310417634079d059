/*
 * A period of an appraisal setting with its detail list. AppraisalSettingPeriodCode is nullable,
 * while AppraisalSettingCode is an int that defaults to 0.
 */
using Models.PMS.PerformanceSystem.QuestionTemplate;
using System;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem
{
    public class AppraisalSettingPeriodModel
    {
        public int? AppraisalSettingPeriodCode { get; set; }
        /// <summary>
        /// This list is null until assigned, because no empty list is created here.
        /// </summary>
        public List<AppraisalSettingPeriodDetailModel> AppraisalSettingPeriodDetails { get; set; }
        public int AppraisalSettingCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
