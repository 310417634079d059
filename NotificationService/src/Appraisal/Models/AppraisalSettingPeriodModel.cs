/*
 * Holds a setting period's names and optional KPI date range; null dates render as 0001-01-01 when
 * the email template is filled.
 */
namespace NotificationService.Appraisal.Models
{
    using global::Models.Base;
    using System;
    public class AppraisalSettingPeriodModel
    {
        
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public DateTime? KPIFromDate { get; set; }
        public DateTime? KPIToDate { get; set; }
        public int SubEvaluationCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        
      
    }
}
