/*
 * Holds the relative request paths for the Training area's API calls, grouped by controller, and
 * registers the area's routes with ASP.NET. Most paths are built by joining a controller-name
 * constant with "/Action", so they stay compile-time constants that attributes, switch labels and
 * other constants can use. TrainingAreaRegistration maps a Web API route under Training/api before
 * the MVC controller route under Training.
 */
using System.Web.Mvc;
using System.Web.Http;

namespace ERPWeb.Areas.Training
{
    /// <summary>
    /// Only const strings, each of the form "Controller/Action" with no host and no leading slash.
    /// </summary>
    public class ApiEndPoints
    {

        #region CommonList

      
        /// <summary>
        /// CommonList has no controller constant, so its paths are written as full literals and
        /// renaming that controller means editing each one.
        /// </summary>
        public const string GetCoursePlanStatus = "CommonList/GetCoursePlanStatus";
        public const string GetRegistrationStatus = "CommonList/GetRegistrationStatus";

        public const string GetSemesterType = "CommonList/GetSemesterType";

        #endregion
        #region AcademicYear

        public const string AcademicYear = "AcademicYear";
        /// <summary>
        /// Constant concatenation runs at compile time: AcademicYear + "/GetAcademicYearsSearch"
        /// becomes "AcademicYear/GetAcademicYearsSearch".
        /// </summary>
        public const string GetAcademicYearsSearch = AcademicYear + "/GetAcademicYearsSearch";
        public const string GetAcademicYearList = AcademicYear + "/GetList";

        #endregion

        #region CourseCategory

        public const string CourseCategory = "CourseCategory";
        public const string GetCourseCategorysSearch = CourseCategory + "/GetCourseCategorysSearch";
        public const string GetCourseCategoryList = CourseCategory + "/GetList";

        #endregion
        #region Trainer

        public const string Trainer = "Trainer";
        public const string GetTrainersSearch = Trainer + "/GetTrainersSearch";
        public const string GetTrainerList = Trainer + "/GetList";
        public const string GetInternalTrainers = Trainer + "/GetInternalTrainers";
        public const string SetEmployeeAsInternalTrainer = Trainer + "/SetEmployeeAsInternalTrainer";
        #endregion
        #region Course

        public const string Course = "Course";
        /// <summary>
        /// This GetById targets the Course controller; the GetById paths of the other controllers
        /// use constants prefixed with their controller name.
        /// </summary>
        public const string GetById = Course + "/GetById";
        public const string GetCoursesSearch = Course + "/GetCoursesSearch";
        public const string GetCourseList = Course + "/GetList";
        public const string GetAllCourseForList = Course + "/GetAllForList";

        #endregion

        #region CoursePlan

        public const string CoursePlan = "CoursePlan";
        public const string GetCoursePlanById = CoursePlan + "/GetById";
        /// <summary>
        /// The paged search goes to GetPagedCoursePlansSearch, while the list constant below goes
        /// to GetAllCoursePlansSearch rather than to "/GetList" as the other list constants do.
        /// </summary>
        public const string GetCoursePlansSearch = CoursePlan + "/GetPagedCoursePlansSearch";
        public const string GetCoursePlanList = CoursePlan + "/GetAllCoursePlansSearch";
        public const string GetNextCoursePlanNumber = CoursePlan + "/GetNextCoursePlanNumber";
        public const string ChangeCoursePlanStatus = CoursePlan + "/ChangeCoursePlanStatus";
        public const string GetCoursePlanAllowedToRegisterEmployeesCount = CoursePlan + "/GetCoursePlanAllowedToRegisterEmployeesCount";

        #endregion

        #region CourseMedia

        public const string CourseMedia = "CourseMedia";
        public const string GetCourseMediaById = CourseMedia + "/GetById";
        public const string GetCourseMediaSearch = CourseMedia + "/GetCourseMediasSearch";
        public const string GetCourseMediaList = CourseMedia + "/GetList";

        #endregion

        #region CoursePlanEmployeeDegree

        public const string CoursePlanEmployeeDegree = "CoursePlanEmployeeDegree";
        public const string GetCoursePlanEmployeeDegrees = CoursePlanEmployeeDegree + "/GetCoursePlanEmployeeDegrees";
        public const string GetCoursePlanEmployeeDegreesSearch = CoursePlanEmployeeDegree + "/GetCoursePlanEmployeeDegreesSearch";
        public const string GetGetCoursePlanEmployeeDegreesList = CoursePlanEmployeeDegree + "/GetList";

        #endregion

        #region CoursePlanSessionAttendance

        public const string CoursePlanSessionAttendance = "CoursePlanSessionAttendance";
        public const string GetCoursePlanSessionAttendances = CoursePlanSessionAttendance + "/GetCoursePlanSessionAttendances";
        /// <summary>
        /// The list path for this controller is exposed under the name
        /// CoursePlanSessionAttendanceGetList.
        /// </summary>
        public const string CoursePlanSessionAttendanceGetList = CoursePlanSessionAttendance + "/GetList";
        public const string GetCoursePlanSessionAttendancesSearch = CoursePlanSessionAttendance + "/GetCoursePlanSessionAttendancesSearch";

        #endregion

        #region CoursePlanMedia

        public const string CoursePlanMedia = "CoursePlanMedia";
        public const string GetCoursePlanMediaById = CoursePlanMedia + "/GetById";
        public const string GetCoursePlanMediaSearch = CoursePlanMedia + "/GetCoursePlanMediasSearch";
        public const string GetCoursePlanMediaList = CoursePlanMedia + "/GetList";

        #endregion

        #region CoursePlanRegistration

        public const string CoursePlanRegistration = "CoursePlanRegistration";
        public const string GetCoursePlanRegistrationsSearch = CoursePlanRegistration + "/GetCoursePlanRegistrationsSearch";
        public const string GetCoursePlanRegistrationList = CoursePlanRegistration + "/GetList";
        public const string GetCoursePlanRegistrationByEmployeeCode = CoursePlanRegistration + "/GetCoursePlanRegistrationByEmployeeCode";
        public const string GetCoursePlanAllowedToRegisterEmployees = CoursePlanRegistration + "/GetCoursePlanAllowedToRegisterEmployees";
        public const string ChangeCoursePlanRegistrationStatus = CoursePlanRegistration + "/ChangeCoursePlanRegistrationStatus";
        /// <summary>
        /// GetByCoursePlan is an action of the CoursePlanRegistration controller, not of
        /// CoursePlan.
        /// </summary>
        public const string GetByCoursePlan = CoursePlanRegistration + "/GetByCoursePlan";
        public const string GetCoursePlanRegistrationStatistics = CoursePlanRegistration + "/GetCoursePlanRegistrationStatistics";

        #endregion

        #region CoursePlanSession

        public const string CoursePlanSession = "CoursePlanSession";
        public const string GetCoursePlanSessionById = CoursePlanSession + "/GetById";
        public const string GetCoursePlanSessionSearch = CoursePlanSession + "/GetCoursePlanSessionsSearch";
        public const string GetCoursePlanSessionList = CoursePlanSession + "/GetList";
        #endregion
        #region RequiredPositionCourses

        /// <summary>
        /// Like CommonList, these paths use the full literal "RequiredPositionCourses/..." with no
        /// shared controller constant.
        /// </summary>
        public const string GetRequiredPositionCourses = "RequiredPositionCourses/GetRequiredPositionCourses";
        public const string GetEmployeeDataByCourseCode = "RequiredPositionCourses/GetEmployeeDataByCourseCode";
        #endregion



    }

    /// <summary>
    /// AreaName "Training" ties controllers in this area to the routes below; MVC calls
    /// RegisterArea when the application registers all areas.
    /// </summary>
    public class TrainingAreaRegistration : AreaRegistration 
    {
        public override string AreaName => "Training";
        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Web API route, added first because routes are tried in order: without it ahead,
            // "Training/api/Course" would match the MVC route with controller "api" and action
            // "Course". With id optional, both "Training/api/Course" and "Training/api/Course/5"
            // reach the Course API controller.
            context.Routes.MapHttpRoute(
                name: "Training_DefaultApi",
                routeTemplate: "Training/api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
            // MVC route; action defaults to Index and id is optional, so "Training/Course"
            // resolves to the Index action of the Course controller and "Training/Course/Edit/3"
            // passes 3 as id.
            context.MapRoute(
                "Training_default",
                "Training/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
