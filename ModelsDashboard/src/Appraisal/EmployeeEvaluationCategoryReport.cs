/*
 * A flat row whose every member is settable, so a report query can fill it column by column.
 * Evaluation rows and manager-count rows share this one type, and each row shape leaves the
 * other's members at their defaults: 0 for the ints, null for nullable and string members, and
 * DateTime.MinValue for the two non-nullable period dates. Members of CreateModifyModel come along
 * on every row.
 */
using Models.Base;
using System;

namespace Models.Dashboard.Appraisal
{
    /// <summary>
    /// One row of the appraisal category reports: an evaluation and one of its categories, or a manager with the counts of evaluated and not evaluated categories.
    /// </summary>
    public class EmployeeEvaluationCategoryReport : CreateModifyModel
    {
        /// <summary>
        /// These codes are non-nullable ints, so a row that leaves one unset reads as 0, not null.
        /// </summary>
        public int EmployeeEvaluationCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        /// <summary>
        /// HiringDate is nullable, unlike the period dates below, so a missing hiring date stays
        /// null.
        /// </summary>
        public DateTime? HiringDate { get; set; }
        /// <summary>
        /// The department, section, division and position codes are strings, while LocationCode is
        /// an int?.
        /// </summary>
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentAr { get; set; }
        public string Department { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public string SectionAr { get; set; }
        public string Section { get; set; }
        public string DivisionCode { get; set; }
        public string DivisionName { get; set; }
        public string DivisionAr { get; set; }
        public int? LocationCode { get; set; }
        public string locationName { get; set; }
        public string locationNameAr { get; set; }
        public string PositionCode { get; set; }
        public string Position { get; set; }
        public string PositionAr { get; set; }
        /// <summary>
        /// A row that never sets these reads as DateTime.MinValue. The Str twins are separate text
        /// members that nothing here keeps in step with the DateTime values.
        /// </summary>
        public DateTime PeriodFromDate { get; set; }
        public DateTime PeriodToDate { get; set; }
        public string PeriodFromDateStr { get; set; }
        public string PeriodToDateStr { get; set; }
        public string EvaluationTypeName { get; set; }
        public string EvaluationTypeNameAr { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public string AppraisalCategoryName { get; set; }
        public string AppraisalCategoryNameAr { get; set; }
        public string CategoryArName { get; set; }
        public string CategoryEnName { get; set; }
        public string AppraisalGrade { get; set; }
        public string ElementArName { get; set; }
        public string ElementEnName { get; set; }
        public string ElementGroupName { get; set; }
        public string ElementGroupArName { get; set; }
        public string ElementGroupEnName { get; set; }
        public string EvaluatorEn { get; set; }
        public string EvaluatorAr { get; set; }
        public string EvaluatorName { get; set; }
        public string EvaluatorNameAr { get; set; }
        public int? EvaluatedByEmpCode { get; set; }
        /// <summary>
        /// The values and percentages are nullable, so an absent figure stays null and is kept
        /// apart from a real 0.
        /// </summary>
        public double? ActualValue { get; set; }
        public double? TargetValue { get; set; }
        public double? ActualPercentage { get; set; }
        public double? TargetPercentage { get; set; }
        public double? Percentage { get; set; }
        public string Comment { get; set; }
        public string GroupByName { get; set; }
        /// <summary>
        /// On evaluation rows these counts keep their default of 0.
        /// </summary>
        public int EmployeeEvaluatedCount { get; set; }
        public int EmployeeNotEvaluatedCount { get; set; }
    }
}
