/*
 * One target entry: codes for the request, measure category and assignation, an achievement date
 * and number, approval and waiver flags with comments, a status code, and a decimal payout. Only
 * the date, number and status code are nullable.
 */
using System;

namespace Models.WorkFlow.ApiDto
{
    public class TargetRequestModel
    {
        public int TargetRequestCode { get; set; }
        public int MeasureCategoryCode { get; set; }
        public int MeasureSettingAssignationCode { get; set; }
        public DateTime? AchievementDate { get; set; }
        public decimal? AchievementNumeric { get; set; }
        public string Comment { get; set; }
        public bool IsApproved { get; set; }
        public string ApprovedComment { get; set; }
        public bool IsWaived { get; set; }
        public int? AchievementStatusCode { get; set; }
        public decimal PayOut { get; set; }
    }
}
