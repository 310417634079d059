/*
 * Holds compile-time string constants for the PMS area, each either a slash-separated
 * Controller/Action path or a bare controller segment, with no host or leading slash, grouped by
 * first segment: measure types, measure settings with their assignation, and measure categories.
 */
namespace ERPWeb.Areas.PMS
{
    public class ApiEndPoints
    {
        /// <summary>
        /// Same text as ApiPerformanceSystemEndPoints.GetSections; being a const, its value is
        /// copied into any assembly that reads it, so changing it needs those rebuilt.
        /// </summary>
        public const string GetSections = "PMSCommon/GetSections";        
        public const string MeasureType = "MeasureType";
        public const string GetMeasureTypesSearch = "MeasureType/GetMeasureTypesSearch";     
        public const string HowToMeasure = "HowToMeasure";     
        public const string TargetValueType = "TargetValueType";     
        /// <summary>
        /// The action segment here is GetList, not GetMeasureTypeList.
        /// </summary>
        public const string GetMeasureTypeList = "MeasureType/GetList";

        public const string MeasureSetting = "MeasureSetting";
        public const string GetMeasureSettingsSearch = "MeasureSetting/GetMeasureSettingsSearch";   
        public const string GetMeasureSettingEmployees = "MeasureSetting/GetMeasureSettingEmployees";

        public const string GetMeasureSettingAssignation = "MeasureSetting/GetMeasureSettingAssignation";       
       
        public const string SaveMeasureSettingAssignation = "MeasureSetting/SaveMeasureSettingAssignation";       
        public const string DeleteMeasureSettingAssignation = "MeasureSetting/DeleteMeasureSettingAssignation";       
        public const string GetMeasureSettingAssignationCodes = "MeasureSetting/GetMeasureSettingAssignationCodes";


        
        public const string MeasureCategory = "MeasureCategory";
        public const string GetMeasureCategorysSearch = "MeasureCategory/GetMeasureCategorysSearch";
        public const string GetMeasureCategoryByEmployee = "MeasureCategory/GetMeasureCategoryByEmployee";
        public const string GetEmployeeTarget = "MeasureCategory/GetEmployeeTarget";
    }
}
