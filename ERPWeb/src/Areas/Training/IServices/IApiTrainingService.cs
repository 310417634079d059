/*
 * Declares the asynchronous contract the web layer uses for training data: lookups, academic
 * years, course categories, trainers, courses, course plans and their media, sessions, attendance,
 * registrations and employee grades, plus position-required courses. Every method returns a Task
 * of WebApiResponse, so callers await the call and then read the wrapped value. Most entity
 * regions repeat one shape: an unfiltered list, a paged read, a single fetch, add, edit by key,
 * remove returning a bool, and a second parameterless list. Regions that depart from that shape
 * are marked where they appear.
 */
using Models.Base;
using Models.Training;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Training.IServices
{
    public interface IApiTrainingService
    {
        #region Lookups
        /// <summary>
        /// The three lookups take no arguments and each returns a list of the shared LookupModel,
        /// not an entity-specific model.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetCoursePlanStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetRegistrationStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetSemesterType();
        #endregion Lookups

        #region AcademicYears

        Task<WebApiResponse<IList<AcademicYearModel>>> GetAcademicYears();
        /// <summary>
        /// Paged reads return a PagingResult, while GetAcademicYears and GetAcademicYearList return
        /// a plain IList with no paging.
        /// </summary>
        Task<WebApiResponse<PagingResult<AcademicYearModel>>> GetAcademicYear_Read(QuickSearchModel search);
        /// <summary>
        /// The key is typed as object, so any value compiles here, and the callee alone decides
        /// which key types it accepts.
        /// </summary>
        Task<WebApiResponse<AcademicYearModel>> GetAcademicYear(object key);
        Task<WebApiResponse<AcademicYearModel>> AddAcademicYear(AcademicYearModel model);
        /// <summary>
        /// The record to change is identified by the separate key argument, not by the model, so
        /// callers must pass both.
        /// </summary>
        Task<WebApiResponse<AcademicYearModel>> EditAcademicYear(AcademicYearModel model, object key);
        /// <summary>
        /// Removal reports only a bool inside the response; the removed record is not returned.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAcademicYear(object key);
        Task<WebApiResponse<IList<AcademicYearModel>>> GetAcademicYearList();
        #endregion AcademicYears

        #region CourseCategories
        Task<WebApiResponse<IList<CourseCategoryModel>>> GetCourseCategories();
        Task<WebApiResponse<PagingResult<CourseCategoryModel>>> GetCourseCategory_Read(QuickSearchModel search);
        Task<WebApiResponse<CourseCategoryModel>> GetCourseCategory(object key);
        Task<WebApiResponse<CourseCategoryModel>> AddCourseCategory(CourseCategoryModel model);
        Task<WebApiResponse<CourseCategoryModel>> EditCourseCategory(CourseCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveCourseCategory(object key);
        Task<WebApiResponse<IList<CourseCategoryModel>>> GetCourseCategoryList();
        #endregion CourseCategories

        #region Trainers
        Task<WebApiResponse<IList<TrainerModel>>> GetTrainers();
        Task<WebApiResponse<PagingResult<TrainerModel>>> GetTrainer_Read(QuickSearchModel search);
        Task<WebApiResponse<TrainerModel>> GetTrainer(object key);
        Task<WebApiResponse<TrainerModel>> AddTrainer(TrainerModel model);
        Task<WebApiResponse<TrainerModel>> EditTrainer(TrainerModel model, object key);
        Task<WebApiResponse<bool>> RemoveTrainer(object key);
        Task<WebApiResponse<IList<TrainerModel>>> GetTrainerList();
        /// <summary>
        /// Internal trainers come back as EmployeeListDto from the integration DTO namespace rather
        /// than as TrainerModel.
        /// </summary>
        Task<WebApiResponse<IList<EmployeeListDto>>> GetInternalTrainers();
        /// <summary>
        /// Takes and returns the same SetInternalTrainerModel type.
        /// </summary>
        Task<WebApiResponse<SetInternalTrainerModel>> SetEmployeeAsInternalTrainer(SetInternalTrainerModel model);
        #endregion Trainers

        #region Courses
        Task<WebApiResponse<IList<CourseModel>>> GetCourses();
        Task<WebApiResponse<PagingResult<CourseModel>>> GetCourse_Read(QuickSearchModel search);
        Task<WebApiResponse<CourseModel>> GetCourse(object key);
        /// <summary>
        /// Besides the id, this lookup needs a client code, a branch id and a branch name, so a
        /// caller must supply all four values. The same four-argument shape recurs for course
        /// plans, course media and course plan media.
        /// </summary>
        Task<WebApiResponse<CourseModel>> GetById(int id,
            int clientCode,
            int branchId,
            string branchName);
        Task<WebApiResponse<CourseModel>> AddCourse(CourseModel model);
        Task<WebApiResponse<CourseModel>> EditCourse(CourseModel model, object key);
        Task<WebApiResponse<bool>> RemoveCourse(object key);
        /// <summary>
        /// The category code is nullable, so callers may pass null instead of a code.
        /// </summary>
        Task<WebApiResponse<IList<CourseModel>>> GetCourseList(int? courseCategoryCode);

        Task<WebApiResponse<IList<CourseModel>>> GetAllCourseForList();

        #endregion Courses

        #region CoursePlans
        Task<WebApiResponse<IList<CoursePlanModel>>> GetCoursePlans();
        /// <summary>
        /// Course plan reads take SearchCoursePlanModel instead of QuickSearchModel.
        /// GetCoursePlanList takes the same search type but returns an unpaged IList.
        /// </summary>
        Task<WebApiResponse<PagingResult<CoursePlanModel>>> CoursePlan_Read(SearchCoursePlanModel search);
        Task<WebApiResponse<CoursePlanModel>> GetCoursePlan(object key);
        Task<WebApiResponse<CoursePlanModel>> GetCoursePlanById(int id,
            int clientCode,
            int branchId,
            string branchName);
        Task<WebApiResponse<CoursePlanModel>> AddCoursePlan(CoursePlanModel model);
        Task<WebApiResponse<CoursePlanModel>> EditCoursePlan(CoursePlanModel model, object key);
        Task<WebApiResponse<bool>> RemoveCoursePlan(object key);
        Task<WebApiResponse<IList<CoursePlanModel>>> GetCoursePlanList(SearchCoursePlanModel search);
        /// <summary>
        /// Takes no arguments and returns only an int.
        /// </summary>
        Task<WebApiResponse<int>> GetNextCoursePlanNumber();
        /// <summary>
        /// The status change receives the whole model and no separate key, unlike EditCoursePlan.
        /// </summary>
        Task<WebApiResponse<CoursePlanModel>> ChangeCoursePlanStatus(CoursePlanModel model);

        /// <summary>
        /// The count takes only an employee code. GetCoursePlanAllowedToRegisterEmployees takes a
        /// course plan code and a manager user code, so the two calls do not share inputs.
        /// </summary>
        Task<WebApiResponse<int>> GetCoursePlanAllowedToRegisterEmployeesCount(int employeeCode);

        #endregion CoursePlans

        #region CourseMedia
        Task<WebApiResponse<IList<CourseMediaModel>>> GetCourseMedias();
        Task<WebApiResponse<PagingResult<CourseMediaModel>>> CourseMedia_Read(SearchCourseMediaModel search);
        Task<WebApiResponse<CourseMediaModel>> GetCourseMediaById(int id,
            int clientCode,
            int branchId,
            string branchName);
        Task<WebApiResponse<CourseMediaModel>> AddCourseMedia(CourseMediaModel model);
        Task<WebApiResponse<CourseMediaModel>> EditCourseMedia(CourseMediaModel model, object key);
        Task<WebApiResponse<bool>> RemoveCourseMedia(object key);
        Task<WebApiResponse<IList<CourseMediaModel>>> GetCourseMediaList();
        #endregion CourseMedia

        #region CoursePlanEmployeeDegrees
        /// <summary>
        /// This search returns an unpaged IList, not a PagingResult.
        /// </summary>
        Task<WebApiResponse<IList<CoursePlanEmployeeDegreeModel>>> CoursePlanEmployeeDegree(SearchCoursePlanEmployeeDegreeModel search);
        /// <summary>
        /// Edits one grade by key, while the add below works on a whole batch.
        /// </summary>
        Task<WebApiResponse<CoursePlanEmployeeDegreeModel>> EditCoursePlanEmployeeGrade(CoursePlanEmployeeDegreeModel value, object key);
        /// <summary>
        /// Takes and returns a concrete List, so a caller sends many grades in one call.
        /// </summary>
        Task<WebApiResponse<List<CoursePlanEmployeeDegreeModel>>> AddCoursePlanEmployeeGrades(List<CoursePlanEmployeeDegreeModel> model);
        Task<WebApiResponse<IList<CoursePlanEmployeeDegreeModel>>> GetCoursePlanEmployeeDegrees();
        /// <summary>
        /// The id here is an int, not the object key used by the other degree methods.
        /// </summary>
        Task<WebApiResponse<CoursePlanEmployeeDegreeModel>> GetCoursePlanEmployeeDegreesById(int id);
        Task<WebApiResponse<bool>> RemoveCoursePlanEmployeeDegree(object key);
        #endregion CoursePlanEmployeeDegrees

        #region CoursePlanSessionAttendance
        Task<WebApiResponse<IList<CoursePlanSessionAttendanceModel>>> CoursePlanEmployeeAttendance();
        /// <summary>
        /// Attendance is sent and returned as a List in one call, and this region has no separate
        /// add or edit method.
        /// </summary>
        Task<WebApiResponse<List<CoursePlanSessionAttendanceModel>>> SaveCoursePlanSessionAttendance(List<CoursePlanSessionAttendanceModel> value);
        /// <summary>
        /// Despite the ById name, this method takes an object key rather than an int id.
        /// </summary>
        Task<WebApiResponse<CoursePlanSessionAttendanceModel>> GetCoursePlanSessionAttendanceById(object key);
        Task<WebApiResponse<IList<CoursePlanSessionAttendanceModel>>> GetCoursePlanSessionAttendancesSearch(SearchCoursePlanSessionAttendanceModel search);
        Task<WebApiResponse<bool>> RemoveCoursePlanSessionAttendance(object key);
        #endregion CoursePlanSessionAttendance


        #region CoursePlanMedia
        Task<WebApiResponse<IList<CoursePlanMediaModel>>> GetCoursePlanMedias();
        Task<WebApiResponse<PagingResult<CoursePlanMediaModel>>> CoursePlanMedia_Read(SearchCoursePlanMediaModel search);
        Task<WebApiResponse<CoursePlanMediaModel>> GetCoursePlanMediaById(int id,
            int clientCode,
            int branchId,
            string branchName);
        Task<WebApiResponse<CoursePlanMediaModel>> AddCoursePlanMedia(CoursePlanMediaModel model);
        Task<WebApiResponse<CoursePlanMediaModel>> EditCoursePlanMedia(CoursePlanMediaModel model, object key);
        Task<WebApiResponse<bool>> RemoveCoursePlanMedia(object key);
        Task<WebApiResponse<IList<CoursePlanMediaModel>>> GetCoursePlanMediaList();
        #endregion CoursePlanMedia

        #region CoursePlanRegistrations
        Task<WebApiResponse<IList<CoursePlanRegistrationModel>>> GetCoursePlanRegistrations();
        /// <summary>
        /// The page element type is CoursePlanModel, so this search returns course plans, not
        /// CoursePlanRegistrationModel records.
        /// </summary>
        Task<WebApiResponse<PagingResult<CoursePlanModel>>> GetCoursePlanRegistrationsSearch(SearchCoursePlanRegistrationModel search);
        Task<WebApiResponse<CoursePlanRegistrationModel>> GetCoursePlanRegistration(object key);
        /// <summary>
        /// Finds a registration by the pair of course plan code and employee code, not by a single
        /// key.
        /// </summary>
        Task<WebApiResponse<CoursePlanRegistrationModel>> GetCoursePlanRegistrationByEmployeeCode(
            int coursePlanCode,
            int employeeCode);
        Task<WebApiResponse<CoursePlanRegistrationModel>> AddCoursePlanRegistration(CoursePlanRegistrationModel model);
        Task<WebApiResponse<CoursePlanRegistrationModel>> EditCoursePlanRegistration(CoursePlanRegistrationModel model, object key);
        Task<WebApiResponse<bool>> RemoveCoursePlanRegistration(object key);
        Task<WebApiResponse<IList<CoursePlanRegistrationModel>>> GetCoursePlanRegistrationsList();
        Task<WebApiResponse<IList<EmployeeModel>>> GetCoursePlanAllowedToRegisterEmployees(int coursePlanCode, int managerUserCode);

        /// <summary>
        /// Statistics are requested for one course plan code.
        /// </summary>
        Task<WebApiResponse<CoursePlanRegistrationStatisticsModel>> GetCoursePlanRegistrationStatistics(int coursePlanCode);
        Task<WebApiResponse<IList<CoursePlanRegistrationModel>>> GetByCoursePlan(int coursePlanCode);

        /// <summary>
        /// Like ChangeCoursePlanStatus, this receives the whole model and no separate key.
        /// </summary>
        Task<WebApiResponse<CoursePlanRegistrationModel>> ChangeCoursePlanRegistrationStatus(CoursePlanRegistrationModel value);


        #endregion CoursePlanRegistrations

        #region CoursePlanSessions
        Task<WebApiResponse<IList<CoursePlanSessionModel>>> GetCoursePlanSessions();
        Task<WebApiResponse<PagingResult<CoursePlanSessionModel>>> CoursePlanSession_Read(SearchCoursePlanSessionModel search);
        /// <summary>
        /// Sessions are fetched by an int id alone, without the client and branch arguments used by
        /// the other ById methods.
        /// </summary>
        Task<WebApiResponse<CoursePlanSessionModel>> GetCoursePlanSessionById(int id);
        Task<WebApiResponse<CoursePlanSessionModel>> AddCoursePlanSession(CoursePlanSessionModel model);
        Task<WebApiResponse<CoursePlanSessionModel>> EditCoursePlanSession(CoursePlanSessionModel model, object key);
        Task<WebApiResponse<bool>> RemoveCoursePlanSession(object key);
        Task<WebApiResponse<IList<CoursePlanSessionModel>>> GetCoursePlanSessionList();
        #endregion CoursePlanSessions

        #region Position Required Curse
        /// <summary>
        /// Although named _Read, this returns a plain List, not a PagingResult.
        /// </summary>
        Task<WebApiResponse<List<PositionCourseRequestsModel>>> GetRequiredPositionCourses_Read(RequiredPositionCoursesSearch search);
        /// <summary>
        /// Returns one RequiredPositionCourseItemModel for a course code, not a list.
        /// </summary>
        Task<WebApiResponse<RequiredPositionCourseItemModel>> GetEmployeeDataByCourseCode(int courseCode);
        #endregion Position Required Curse
    }
}
