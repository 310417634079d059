/*
 * Holds the relative Web API routes used by the survey service. Each constant is either a bare
 * resource name or that name plus an action segment, for example Survey/GetAllSearch for the paged
 * survey search.
 */
using ERPWeb.Helper;

namespace ERPWeb.Areas.Survey
{
    /// <summary>
    /// Changing one of these strings changes the route for every call in the survey service that
    /// uses that constant.
    /// </summary>
    public class ApiEndPoints
    {
        public const string SurveyType = "SurveyType";
        public const string GetSurveyTypesWithoutCategories = "SurveyType/GetSurveyTypesWithoutCategories";
        public const string SurveyTypeSearch = "SurveyType/GetAllSearch";

        public const string Survey = "Survey";
        public const string SurveySearch = "Survey/GetAllSearch";
        public const string GetSurveyQuestionSearch = "Survey/GetSurveyQuestionSearch";
        public const string GetSurveyQuestionList = "Survey/GetSurveyQuestionList";
        public const string SendNotificationToUser = "Survey/SendNotificationToUser";

        public const string SurveyCategory = "SurveyCategory";
        public const string SurveyCategorySearch = "SurveyCategory/GetAllSearch";

        public const string EmployeeSurvey = "EmployeeSurvey";
        public const string AddSurveyEmployeeAnswer = "EmployeeSurvey/AddSurveyEmployeeAnswer";
        public const string EditSurveyEmployeeAnswer = "EmployeeSurvey/EditSurveyEmployeeAnswer";
    }
}
