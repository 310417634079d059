/*
 * Holds one measure assigned to an employee as a target. It carries the measure's weight and its
 * target and bound values. It also carries the achievement, approval, waiver and payout recorded
 * against the measure.
 */
using System;

namespace Models.WorkFlow
{
    public class EmployeeTargetModel
    {
        /// <summary>
        /// Null while no target request code has been given.
        /// </summary>
        public int? TargetRequestCode { get; set; }
        public int MeasureSettingAssignationCode { get; set; }
        public int MeasureSettingCode { get; set; }
        public string MeasureSettingName { get; set; }
        public string Description { get; set; }
        public string MeasureTypeName { get; set; }
        public int Sequence { get; set; }
        public decimal ContributionRate { get; set; }
        public int TargetValueTypeCode { get; set; }
        public int HowToMeasureCode { get; set; }
        /// <summary>
        /// The target and its bounds are held as text, while the achievement has a nullable decimal
        /// in AchievementNumeric.
        /// </summary>
        public string TargetValue { get; set; }
        public string LowerValue { get; set; }
        public string UpperValue { get; set; }
        public DateTime? AchievementDate { get; set; }
        /// <summary>
        /// AchievementDateStr is a separate string from AchievementDate, and nothing here derives
        /// one from the other.
        /// </summary>
        public string AchievementDateStr { get; set; }
        public decimal? AchievementNumeric { get; set; }
        public string Comment { get; set; }
        public bool IsApproved { get; set; }
        public string ApprovedComment { get; set; }
        public bool IsWaived { get; set; }
        public int? AchievementStatusCode { get; set; }
        public string AchievementStatusName { get; set; }
        public decimal? PayOut { get; set; }
    }
}
