/*
 * Holds the Appraisal area's API route strings as public constants, one region per controller.
 * Each region starts with the bare controller segment (for example "Curve"), and the other
 * constants in that region are "Controller/Action" paths built from it, such as
 * "Curve/GetAllCurve". Every value is a literal rather than built from the region's first
 * constant, so renaming a controller means editing every path in its region by hand.
 */
using BLL.Appraisal;

namespace ERPWeb.Areas.Appraisal
{
    //**************************************************************
    // Union all Api endpoints and URL segments in this class So,
    // 1) Don't hard code URLs in the JavaScript code 
    // 2) There are unified between Server and Client 
    //**************************************************************
    public class ApiEndPoints
    {
        #region [- ( Lookup)  -]

        /// <summary>
        /// These are C# const fields, so their values are copied into any compiled code that reads
        /// them, and changing a value means rebuilding that code too. All the constants share one
        /// class, so each name must be unique across regions; GetCategoryTypes here and
        /// GetCategoryType under AppraisalCategory differ only by the trailing s.
        /// </summary>
        public const string Lookup = "Lookup";
        public const string GetCalculationMethods = "Lookup/GetCalculationMethods";
        public const string GetEmployeeEvaluationStatus = "Lookup/GetEmployeeEvaluationStatus";
        public const string GetElementTypes = "Lookup/GetElementTypes";
        public const string GetCategoryTypes = "Lookup/GetCategoryTypes";

        #endregion

        #region [- ( AppraisalCategory)  -]

        public const string AppraisalCategory = "AppraisalCategory";
        public const string GetAppraisalCategoriesSearch = "AppraisalCategory/GetAppraisalCategoriesSearch";
        public const string GetAppraisalCategoriesForManagers = "AppraisalCategory/GetAppraisalCategoriesForManagers";
        /// <summary>
        /// This name resembles Lookup's GetCategoryTypes but points to the AppraisalCategory
        /// controller, so check the region before reusing a constant.
        /// </summary>
        public const string GetCategoryType = "AppraisalCategory/GetCategoryType";
        public const string GetAppraisalCategories = "AppraisalCategory/GetAppraisalCategories";
        #endregion

        #region [- ( AppraisalElementGroup)  -]

        public const string AppraisalElementGroup = "AppraisalElementGroup";
        public const string GetAppraisalElementGroupsSearch = "AppraisalElementGroup/GetAppraisalElementGroupsSearch";
        public const string GetAllAppraisalElementGroup = "AppraisalElementGroup/GetAllAppraisalElementGroup";
        #endregion

        #region [- ( AppraisalElement)  -]

        public const string AppraisalElement = "AppraisalElement";
        /// <summary>
        /// The spelling in both the constant name and its text stays as written, because the string
        /// is the path that clients request.
        /// </summary>
        public const string GetAppraisalElementesSearch = "AppraisalElement/GetAppraisalElementesSearch";
        public const string GetAllAppraisalElement = "AppraisalElement/GetAllAppraisalElement";
        public const string GetAppraisalElementCategories = "AppraisalElement/GetAppraisalElementCategories";
        public const string GetAppraisalElementSections = "AppraisalElement/GetAppraisalElementSections";
        public const string GetAppraisalElementLevels = "AppraisalElement/GetAppraisalElementLevels";
        public const string GetAppraisalElementPositions = "AppraisalElement/GetAppraisalElementPositions";
        public const string GetAppraisalElementEmployees = "AppraisalElement/GetAppraisalElementEmployees";
        #endregion

        #region [- ( AttendancePointSetup)  -]

        public const string AttendancePointSetup = "AttendancePointSetup";
        public const string GetAttendancePointSetupSearch = "AttendancePointSetup/GetAttendancePointSetupSearch";
        public const string GetPointPenalties = "AttendancePointSetup/GetPointPenalties";
        #endregion

        #region [- ( Curve)  -]

        public const string Curve = "Curve";
        public const string GetCurvesSearch = "Curve/GetCurvesSearch";
        public const string GetAllCurve = "Curve/GetAllCurve";
        /// <summary>
        /// Unlike the other Curve entries, this action is named for a level code, and its path
        /// still sits under the Curve controller.
        /// </summary>
        public const string GetCurveByLevelCode = "Curve/GetCurveByLevelCode";
        public const string GetCurvedlevels = "Curve/GetCurvedlevels";
        #endregion

        #region [- ( CurveLevel)  -]

        public const string CurveLevel = "CurveLevel";
        public const string GetCurveLevelesSearch = "CurveLevel/GetCurveLevelesSearch";
        #endregion

        #region [- ( DepartmentAppraisalElement)  -]

        public const string DepartmentAppraisalElement = "DepartmentAppraisalElement";
        public const string GetDepartmentAppraisalElements = "DepartmentAppraisalElement/GetDepartmentAppraisalElements";
        public const string GetPositionsAppraisalElements = "DepartmentAppraisalElement/GetPositionsAppraisalElements";
        #endregion

        #region [- ( DepartmentEvaluation)  -]

        public const string DepartmentEvaluation = "DepartmentEvaluation";
        public const string GetDepartmentEvaluationType = "DepartmentEvaluation/GetDepartmentEvaluationType";
        #endregion

        #region [- ( DepartmentRelationship)  -]

        public const string DepartmentRelationship = "DepartmentRelationship";
        /// <summary>
        /// The constant name does not include its controller, so the DepartmentRelationship prefix
        /// is visible only in the value.
        /// </summary>
        public const string GetByDepartment = "DepartmentRelationship/GetByDepartment";
        public const string GetRelatedDepartmentLst = "DepartmentRelationship/GetRelatedDepartmentLst";
        #endregion

        #region [- ( EvaluationType)  -]

        public const string EvaluationType = "EvaluationType";
        public const string GetEvaluationTypeCategories = "EvaluationType/GetEvaluationTypeCategories";
        #endregion

        #region [- ( PromotionStatus)  -]

        public const string PromotionStatus = "PromotionStatus";
        public const string GetPromotionStatusesSearch = "PromotionStatus/GetPromotionStatusesSearch";
        public const string GetAllPromotionStatus = "PromotionStatus/GetAllPromotionStatus";
        #endregion
    }
}
