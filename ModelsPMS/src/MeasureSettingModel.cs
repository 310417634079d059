/*
 * Describes one measure setting: its nullable code and MeasureType, and default lower, upper and
 * target values kept in three forms (nullable date, string and nullable double). It also holds a
 * nullable default contribution rate, selected employees, lists of divisions, departments,
 * sections, positions and levels, and the TargetValueTypeCode, HowToMeasureCode and
 * IsSpecificEmployees values. Every list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class MeasureSettingModel
    {
        public int? MeasureSettingCode { get; set; }
        public MeasureTypeModel MeasureType { get; set; }
        public DateTime? DefaultLowerValueDate { get; set; }
        public string DefaultLowerValue { get; set; }
        public DateTime? DefaultUpperValueDate { get; set; }
        public string DefaultUpperValue { get; set; }
        public DateTime? DefaultTargetDate { get; set; }
        public string DefaultTargetValue { get; set; }
        /// <summary>
        /// The numeric defaults are double here, whereas MeasureSettingAssignationModel and
        /// EmployeeTargetModel hold their numeric bounds as decimal.
        /// </summary>
        public double? NumberDefaultLowerValue { get; set; }
        public double? NumberDefaultUpperValue { get; set; }
        public double? NumberDefaultTargetValue { get; set; }
        public List<MeasureSettingEmployeeModel> MeasureSettingEmployees { get; set; }
        public decimal? DefaultContributionRate { get; set; }
        public List<MeasureSettingDivisionModel> MeasureSettingDivisions { get; set; }
        public List<MeasureSettingDepartmentModel> MeasureSettingDepartments { get; set; }
        public List<MeasureSettingSectionModel> MeasureSettingSections { get; set; }
        public List<MeasureSettingPositionModel> MeasureSettingPositions { get; set; }
        public List<MeasureSettingLevelModel> MeasureSettingLevels { get; set; }
        /// <summary>
        /// MeasureType carries its own TargetValueTypeCode and HowToMeasureCode, and nothing in
        /// these classes keeps the two copies in step.
        /// </summary>
        public int TargetValueTypeCode { get; set; }
        public int HowToMeasureCode { get; set; }
        public bool IsSpecificEmployees { get; set; }
    }
}
