/*
 * Flattens one measure assignation for an employee: the measure's names, descriptions and type
 * names in two language forms, its sequence, its contribution rate, and the target with its lower
 * and upper bounds. The target and bounds are held twice, once as nullable decimals and once as
 * nullable dates. TargetValueTypeCode is a plain int, and EngineConfigTargetValueType defines Date
 * as 1 and Numeric as 2.
 */
using System;

namespace Models.PMS
{
    public class EmployeeTargetModel
    {
        public int MeasureSettingAssignationCode { get; set; }
        public int MeasureSettingCode { get; set; }
        public string MeasureSettingNameAr { get; set; }
        public string MeasureSettingNameEn { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public string MeasureTypeNameAr { get; set; }
        public string MeasureTypeNameEn { get; set; }
        public int Sequence { get; set; }
        public decimal ContributionRate { get; set; }
        public int TargetValueTypeCode { get; set; }
        public int HowToMeasureCode { get; set; }
        public decimal? NumericTargetValue { get; set; }
        public decimal? NumericLowerValue { get; set; }
        public decimal? NumericUpperValue { get; set; }
        public DateTime? DateTargetValue { get; set; }
        public DateTime? DateLowerValue { get; set; }
        public DateTime? DateUpperValue { get; set; }
    }
}
