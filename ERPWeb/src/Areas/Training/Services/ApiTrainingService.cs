/*
 * Forwards each training operation of the web front end to a remote training API through one
 * injected IIntegrationManager, so the class keeps no data of its own beyond that dependency. Each
 * method resolves the API base address from the current user's client with ClientApi.Training,
 * adds a resource path such as "CourseCategory" or "CoursePlan/GetById", and awaits one Get, Post,
 * Put or Delete call whose WebApiResponse it hands back unchanged. Single records are addressed
 * either by a key argument or by a query dictionary built inside the method. Search models travel
 * as request bodies. No method calls another, so they can be used in any order, but each reads
 * CommonHelper.CurrentUser at the moment it runs.
 */
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;
using viewModel = Models.Training;
using baseModel = Models.Base;
using Models.DALTATOWebClients;

namespace ERPWeb.Areas.Training.Services
{
    /// <summary>
    /// A thin pass-through implementation of IApiTrainingService, grouped in regions that follow
    /// the remote resource names. The two trailing true arguments are identical in every call here,
    /// so a new method should copy them rather than vary them without checking what
    /// IIntegrationManager does with them.
    /// </summary>
    public class ApiTrainingService: ERPWeb.Areas.Training.IServices.IApiTrainingService
    {
        /// <summary>
        /// The only field. It is set once in the constructor and never reassigned, and every
        /// request in the class goes through it.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// Stores the manager as given. No null check is made here, so a null argument would
        /// surface only when the first request dereferences the field.
        /// </summary>
        public ApiTrainingService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region Common

        /// <summary>
        /// Takes no arguments and returns LookupModel items from a fixed CommonList path; the
        /// server decides which entries the list holds.
        /// </summary>
        public async Task<WebApiResponse<IList<baseModel.LookupModel>>> GetCoursePlanStatus()
        {
            // The base address is looked up on each call rather than cached in the constructor, so
            // a request targets the API of whichever user is current when it runs.
            return await _integrationManager.Get<IList<baseModel.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CommonList/GetCoursePlanStatus",
                true, true);
        }

        /// <summary>
        /// Same shape as GetCoursePlanStatus, differing only in the CommonList action name.
        /// </summary>
        public async Task<WebApiResponse<IList<baseModel.LookupModel>>> GetRegistrationStatus()
        {
            return await _integrationManager.Get<IList<baseModel.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CommonList/GetRegistrationStatus",
                true, true);
        }

        /// <summary>
        /// Third lookup from CommonList; the returned LookupModel list is passed through untouched.
        /// </summary>
        public async Task<WebApiResponse<IList<baseModel.LookupModel>>> GetSemesterType()
        {
            return await _integrationManager.Get<IList<baseModel.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CommonList/GetSemesterType",
                true, true);
        }
        #endregion

        #region CourseCategory

        /// <summary>
        /// Posts the whole model to the CourseCategory root. The response is typed as the same
        /// model class, so callers read the saved values from the result rather than from the
        /// argument.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseCategoryModel>> AddCourseCategory(viewModel.CourseCategoryModel model)
        {
            return await _integrationManager.Post<viewModel.CourseCategoryModel, viewModel.CourseCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory",
                model, true, true);
        }

        /// <summary>
        /// The identifier sent with the update is read from model.CourseCategoryCode, so that
        /// property must hold the code of the record being changed before this is called.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseCategoryModel>> EditCourseCategory(viewModel.CourseCategoryModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CourseCategoryModel, viewModel.CourseCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory", model, model.CourseCategoryCode, true, true);
        }

        /// <summary>
        /// Reads the collection from the resource root. GetCourseCategoryList reads the separate
        /// GetList path, so the two are distinct server actions and need not return the same items.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseCategoryModel>>> GetCourseCategories()
        {
            return await _integrationManager.Get<IList<viewModel.CourseCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory", true, true);
        }

        /// <summary>
        /// The key is typed object and goes to the manager unchanged, placed after the
        /// CourseCategory path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseCategoryModel>> GetCourseCategory(object key)
        {
            return await _integrationManager.Get<viewModel.CourseCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory", key, true, true);
        }

        /// <summary>
        /// Paged search: the QuickSearchModel is the Post body and the answer is a PagingResult
        /// rather than a bare list. The path spelling "GetCourseCategorysSearch" must stay exactly
        /// as the server expects it.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CourseCategoryModel>>> GetCourseCategory_Read(baseModel.QuickSearchModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.CourseCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory/GetCourseCategorysSearch",
                search, true, true);
        }

        /// <summary>
        /// Reads the GetList action with no filter.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseCategoryModel>>> GetCourseCategoryList()
        {
            return await _integrationManager.Get<IList<viewModel.CourseCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory/GetList", true, true);
        }

        /// <summary>
        /// The delete returns a bool payload inside the WebApiResponse; its meaning is set by the
        /// server.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCourseCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseCategory", key, true, true);
        }
        #endregion

        #region Trainer

        /// <summary>
        /// Reads all trainers from the Trainer root without parameters.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.TrainerModel>>> GetTrainers()
        {
            return await _integrationManager.Get<IList<viewModel.TrainerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer", true, true);
        }

        /// <summary>
        /// Posts the quick search to the trainer search action and gets back one page of
        /// TrainerModel items.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.TrainerModel>>> GetTrainer_Read(baseModel.QuickSearchModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.TrainerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer/GetTrainersSearch",
                search, true, true);
        }

        /// <summary>
        /// Fetches one trainer by the given key under the Trainer path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.TrainerModel>> GetTrainer(object key)
        {
            return await _integrationManager.Get<viewModel.TrainerModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer", key, true, true);
        }

        /// <summary>
        /// Creates a trainer by posting the full model to the resource root.
        /// </summary>
        public async Task<WebApiResponse<viewModel.TrainerModel>> AddTrainer(viewModel.TrainerModel model)
        {
            return await _integrationManager.Post<viewModel.TrainerModel, viewModel.TrainerModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer",
                model, true, true);
        }

        /// <summary>
        /// The update carries model.TrainerCode as its identifier, so the model must already hold
        /// the code of an existing trainer.
        /// </summary>
        public async Task<WebApiResponse<viewModel.TrainerModel>> EditTrainer(viewModel.TrainerModel model, object key)
        {
            return await _integrationManager.Put<viewModel.TrainerModel, viewModel.TrainerModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer", model, model.TrainerCode, true, true);
        }

        /// <summary>
        /// Uses the GetList action rather than the root, returning TrainerModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.TrainerModel>>> GetTrainerList()
        {
            return await _integrationManager.Get<IList<viewModel.TrainerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer/GetList", true, true);
        }

        /// <summary>
        /// Unlike the other trainer reads, the result is typed as EmployeeListDto items, so
        /// internal trainers come back as employee list records rather than TrainerModel.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.EmployeeListDto>>> GetInternalTrainers()
        {
            return await _integrationManager.Get<IList<viewModel.EmployeeListDto>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer/GetInternalTrainers", true, true);
        }

        /// <summary>
        /// Deletes the trainer addressed by key and returns the server's bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTrainer(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer", key, true, true);
        }

        /// <summary>
        /// Posts to a dedicated action instead of the Trainer root, so marking an employee as an
        /// internal trainer is separate from AddTrainer and returns its own
        /// SetInternalTrainerModel.
        /// </summary>
        public async Task<WebApiResponse<viewModel.SetInternalTrainerModel>> SetEmployeeAsInternalTrainer(viewModel.SetInternalTrainerModel model)
        {
            return await _integrationManager.Post<viewModel.SetInternalTrainerModel, viewModel.SetInternalTrainerModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Trainer/SetEmployeeAsInternalTrainer",
                model, true, true);
        }

        #endregion

        #region Course

        /// <summary>
        /// Reads every course from the Course root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseModel>>> GetCourses()
        {
            return await _integrationManager.Get<IList<viewModel.CourseModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course", true, true);
        }

        /// <summary>
        /// Quick search over courses, answered as a PagingResult page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CourseModel>>> GetCourse_Read(baseModel.QuickSearchModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.CourseModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course/GetCoursesSearch",
                search, true, true);
        }

        /// <summary>
        /// Single course by key; compare GetById, which addresses a course by four named query
        /// values instead.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseModel>> GetCourse(object key)
        {
            return await _integrationManager.Get<viewModel.CourseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course", key, true, true);
        }

        /// <summary>
        /// Posts a new course as the request body and returns the model from the response.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseModel>> AddCourse(viewModel.CourseModel model)
        {
            return await _integrationManager.Post<viewModel.CourseModel, viewModel.CourseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course",
                model, true, true);
        }

        /// <summary>
        /// The identifier for the update is model.CourseCode, so a model with a wrong or unset code
        /// addresses a different record.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseModel>> EditCourse(viewModel.CourseModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CourseModel, viewModel.CourseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course", model, model.CourseCode, true, true);
        }

        /// <summary>
        /// Removes a course by key and passes the server's bool back.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCourse(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course", key, true, true);
        }

        /// <summary>
        /// The nullable category code is put into the query dictionary even when it is null; how a
        /// null entry is written into the request is left to IIntegrationManager.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseModel>>> GetCourseList(int? courseCategoryCode)
        {
            // A collection initializer calls Add for each pair, so a second entry with the same
            // key would throw ArgumentException while the dictionary is being built.
            var qs = new Dictionary<string, object>()
            {
                { "courseCategoryCode", courseCategoryCode }
            };
            return await _integrationManager.Get<IList<viewModel.CourseModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course/GetList", qs, true, true);
        }

        /// <summary>
        /// Sends four named query values instead of one key; for example id 7, clientCode 2,
        /// branchId 1 and branchName "Main" become the dictionary entries id=7, clientCode=2,
        /// branchId=1 and branchName=Main.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseModel>> GetById(int id, int clientCode, int branchId, string branchName)
        {
            // The key strings are sent as parameter names, so renaming one here changes what the
            // server receives.
            var qs = new Dictionary<string, object>()
            {
                { "id", id },
                { "clientCode", clientCode },
                { "branchId", branchId },
                { "branchName", branchName }
            };
            return await _integrationManager.Get<viewModel.CourseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course/GetById", qs, true, true);
        }

        /// <summary>
        /// Reads the GetAllForList action, a separate server action from both the root read and
        /// GetCourseList.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseModel>>> GetAllCourseForList()
        {
            return await _integrationManager.Get<IList<viewModel.CourseModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"Course/GetAllForList", true, true);
        }

        #endregion

        #region Academic Year
        /// <summary>
        /// Creates an academic year by posting the model to the AcademicYear root.
        /// </summary>
        public async Task<WebApiResponse<viewModel.AcademicYearModel>> AddAcademicYear(viewModel.AcademicYearModel model)
        {
            return await _integrationManager.Post<viewModel.AcademicYearModel, viewModel.AcademicYearModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear",
                model, true, true);
        }

        /// <summary>
        /// Takes the identifier from model.AcademicYearCode, which must name the year being edited.
        /// </summary>
        public async Task<WebApiResponse<viewModel.AcademicYearModel>> EditAcademicYear(viewModel.AcademicYearModel model, object key)
        {
            return await _integrationManager.Put<viewModel.AcademicYearModel, viewModel.AcademicYearModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear", model, model.AcademicYearCode, true, true);
        }

        /// <summary>
        /// Reads all academic years from the resource root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.AcademicYearModel>>> GetAcademicYears()
        {
            return await _integrationManager.Get<IList<viewModel.AcademicYearModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear", true, true);
        }

        /// <summary>
        /// Fetches one academic year by the object key.
        /// </summary>
        public async Task<WebApiResponse<viewModel.AcademicYearModel>> GetAcademicYear(object key)
        {
            return await _integrationManager.Get<viewModel.AcademicYearModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear", key, true, true);
        }

        /// <summary>
        /// Paged quick search over academic years; the search model is the Post body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.AcademicYearModel>>> GetAcademicYear_Read(baseModel.QuickSearchModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.AcademicYearModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear/GetAcademicYearsSearch",
                search, true, true);
        }

        /// <summary>
        /// GetList read for academic years, with no filter sent.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.AcademicYearModel>>> GetAcademicYearList()
        {
            return await _integrationManager.Get<IList<viewModel.AcademicYearModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear/GetList", true, true);
        }

        /// <summary>
        /// Deletes by key; the bool payload comes from the server.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAcademicYear(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"AcademicYear", key, true, true);
        }
        #endregion

        #region CoursePlan

        /// <summary>
        /// Reads all course plans from the CoursePlan root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanModel>>> GetCoursePlans()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan", true, true);
        }

        /// <summary>
        /// Uses the richer SearchCoursePlanModel instead of a quick search and posts it to the
        /// paged search action.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CoursePlanModel>>> CoursePlan_Read(viewModel.SearchCoursePlanModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCoursePlanModel, PagingResult<viewModel.CoursePlanModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/GetPagedCoursePlansSearch",
                search, true, true);
        }

        /// <summary>
        /// Fetches a course plan by the object key under the root path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanModel>> GetCoursePlan(object key)
        {
            return await _integrationManager.Get<viewModel.CoursePlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan", key, true, true);
        }

        /// <summary>
        /// Same four-value query pattern as the course GetById, sent to the CoursePlan/GetById
        /// action.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanModel>> GetCoursePlanById(int id, int clientCode, int branchId, string branchName)
        {
            var qs = new Dictionary<string, object>()
            {
                { "id", id },
                { "clientCode", clientCode },
                { "branchId", branchId },
                { "branchName", branchName }
            };
            return await _integrationManager.Get<viewModel.CoursePlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/GetById", qs, true, true);
        }

        /// <summary>
        /// Creates a course plan by posting the full model.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanModel>> AddCoursePlan(viewModel.CoursePlanModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanModel, viewModel.CoursePlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan",
                model, true, true);
        }

        /// <summary>
        /// The update identifier is model.CoursePlanCode; the model must carry the code of the plan
        /// being changed.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanModel>> EditCoursePlan(viewModel.CoursePlanModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CoursePlanModel, viewModel.CoursePlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan", model, model.CoursePlanCode, true, true);
        }

        /// <summary>
        /// Removes a course plan by key, returning the server's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlan(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan", key, true, true);
        }

        /// <summary>
        /// Takes the same SearchCoursePlanModel as CoursePlan_Read but posts to
        /// GetAllCoursePlansSearch and types the answer as a plain IList instead of a PagingResult,
        /// so the result holds all matches in one list.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanModel>>> GetCoursePlanList(viewModel.SearchCoursePlanModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCoursePlanModel, IList<viewModel.CoursePlanModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/GetAllCoursePlansSearch",
                search, true, true);
        }

        /// <summary>
        /// Sends no data and returns a single int from the server; nothing in this method stores or
        /// reuses the value.
        /// </summary>
        public async Task<WebApiResponse<int>> GetNextCoursePlanNumber()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/GetNextCoursePlanNumber",
                true, true);
        }

        /// <summary>
        /// Status changes post the full model to a dedicated action rather than going through
        /// EditCoursePlan's Put, so the two paths reach different server actions.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanModel>> ChangeCoursePlanStatus(viewModel.CoursePlanModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanModel, viewModel.CoursePlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/ChangeCoursePlanStatus",
                model, true, true);
        }

        /// <summary>
        /// Only the employee code goes into the query, and the answer is a bare int count.
        /// </summary>
        public async Task<WebApiResponse<int>> GetCoursePlanAllowedToRegisterEmployeesCount(int employeeCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlan/GetCoursePlanAllowedToRegisterEmployeesCount", qs, true, true);
        }

        #endregion

        #region CourseMedia

        /// <summary>
        /// Reads all course media from the CourseMedia root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseMediaModel>>> GetCourseMedias()
        {
            return await _integrationManager.Get<IList<viewModel.CourseMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia", true, true);
        }

        /// <summary>
        /// Posts SearchCourseMediaModel to the media search action and gets one page back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CourseMediaModel>>> CourseMedia_Read(viewModel.SearchCourseMediaModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCourseMediaModel, PagingResult<viewModel.CourseMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia/GetCourseMediasSearch",
                search, true, true);
        }

        /// <summary>
        /// Four-value query lookup, the same pattern as the course and plan GetById methods, under
        /// CourseMedia.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseMediaModel>> GetCourseMediaById(int id, int clientCode, int branchId, string branchName)
        {
            var qs = new Dictionary<string, object>()
            {
                { "id", id },
                { "clientCode", clientCode },
                { "branchId", branchId },
                { "branchName", branchName }
            };
            return await _integrationManager.Get<viewModel.CourseMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia/GetById", qs, true, true);
        }

        /// <summary>
        /// Creates a media record by posting the model to the resource root.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseMediaModel>> AddCourseMedia(viewModel.CourseMediaModel model)
        {
            return await _integrationManager.Post<viewModel.CourseMediaModel, viewModel.CourseMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia",
                model, true, true);
        }

        /// <summary>
        /// The identifier comes from model.CourseMediaCode, so it must be set to the record being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CourseMediaModel>> EditCourseMedia(viewModel.CourseMediaModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CourseMediaModel, viewModel.CourseMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia", model, model.CourseMediaCode, true, true);
        }

        /// <summary>
        /// Deletes a media record by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCourseMedia(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia", key, true, true);
        }

        /// <summary>
        /// GetList read for course media, with no filter.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CourseMediaModel>>> GetCourseMediaList()
        {
            return await _integrationManager.Get<IList<viewModel.CourseMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CourseMedia/GetList", true, true);
        }

        #endregion

        #region CoursePlanEmployeeDegree
        /// <summary>
        /// Although it only reads, this posts the search model and types the answer as a full IList
        /// of degree records rather than a page.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanEmployeeDegreeModel>>> CoursePlanEmployeeDegree(viewModel.SearchCoursePlanEmployeeDegreeModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCoursePlanEmployeeDegreeModel, IList<viewModel.CoursePlanEmployeeDegreeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree/GetCoursePlanEmployeeDegreesSearch",
                search, true, true);
        }

        /// <summary>
        /// Takes the identifier from value.CoursePlanEmployeeDegreeCode; the parameter here is
        /// named value, not model.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanEmployeeDegreeModel>> EditCoursePlanEmployeeGrade(viewModel.CoursePlanEmployeeDegreeModel value, object key)
        {
            return await _integrationManager.Put<viewModel.CoursePlanEmployeeDegreeModel, viewModel.CoursePlanEmployeeDegreeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree", value, value.CoursePlanEmployeeDegreeCode, true, true);
        }

        /// <summary>
        /// Posts the whole list as one request body and expects a list back, so a batch of grades
        /// is saved through a single call.
        /// </summary>
        public async Task<WebApiResponse<List<viewModel.CoursePlanEmployeeDegreeModel>>> AddCoursePlanEmployeeGrades(List<viewModel.CoursePlanEmployeeDegreeModel> model)
        {
            return await _integrationManager.Post<List<viewModel.CoursePlanEmployeeDegreeModel>, List<viewModel.CoursePlanEmployeeDegreeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree",
                model, true, true);
        }

        /// <summary>
        /// Reads from a named action under CoursePlanEmployeeDegree instead of the resource root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanEmployeeDegreeModel>>> GetCoursePlanEmployeeDegrees()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanEmployeeDegreeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree/GetCoursePlanEmployeeDegrees", true, true);
        }

        /// <summary>
        /// Takes an int id where the other single reads take object, and passes it as the key after
        /// the path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanEmployeeDegreeModel>> GetCoursePlanEmployeeDegreesById(int id)
        {
            return await _integrationManager.Get<viewModel.CoursePlanEmployeeDegreeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree", id, true, true);
        }

        /// <summary>
        /// Deletes one degree record by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlanEmployeeDegree(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanEmployeeDegree", key, true, true);
        }
        #endregion

        #region Course Plan Session Attendance

        /// <summary>
        /// Reads the attendance GetList action with no filter, despite the method name.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanSessionAttendanceModel>>> CoursePlanEmployeeAttendance()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanSessionAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSessionAttendance/GetList", true, true);
        }

        /// <summary>
        /// Saves a list of attendance rows in one Post and returns the list from the response.
        /// </summary>
        public async Task<WebApiResponse<List<viewModel.CoursePlanSessionAttendanceModel>>> SaveCoursePlanSessionAttendance(List<viewModel.CoursePlanSessionAttendanceModel> value)
        {
            return await _integrationManager.Post<List<viewModel.CoursePlanSessionAttendanceModel>, List<viewModel.CoursePlanSessionAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSessionAttendance",
                value, true, true);
        }

        /// <summary>
        /// Fetches one attendance row by the object key under the root path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanSessionAttendanceModel>> GetCoursePlanSessionAttendanceById(object key)
        {
            return await _integrationManager.Get<viewModel.CoursePlanSessionAttendanceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSessionAttendance", key, true, true);
        }

        /// <summary>
        /// Posts the attendance search model and returns all matches as an IList, not a page.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanSessionAttendanceModel>>> GetCoursePlanSessionAttendancesSearch(viewModel.SearchCoursePlanSessionAttendanceModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCoursePlanSessionAttendanceModel, IList<viewModel.CoursePlanSessionAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSessionAttendance/GetCoursePlanSessionAttendancesSearch",
                search, true, true);
        }

        /// <summary>
        /// Deletes one attendance row by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlanSessionAttendance(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSessionAttendance", key, true, true);
        }

        #endregion

        #region CoursePlanMedia

        /// <summary>
        /// Reads all course plan media from the root path.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanMediaModel>>> GetCoursePlanMedias()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia", true, true);
        }

        /// <summary>
        /// Paged search over plan media using SearchCoursePlanMediaModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CoursePlanMediaModel>>> CoursePlanMedia_Read(viewModel.SearchCoursePlanMediaModel search)
        {
            return await _integrationManager.Post<viewModel.SearchCoursePlanMediaModel, PagingResult<viewModel.CoursePlanMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia/GetCoursePlanMediasSearch",
                search, true, true);
        }

        /// <summary>
        /// Four-value query lookup under CoursePlanMedia/GetById.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanMediaModel>> GetCoursePlanMediaById(int id, int clientCode, int branchId, string branchName)
        {
            var qs = new Dictionary<string, object>()
            {
                { "id", id },
                { "clientCode", clientCode },
                { "branchId", branchId },
                { "branchName", branchName }
            };
            return await _integrationManager.Get<viewModel.CoursePlanMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia/GetById", qs, true, true);
        }

        /// <summary>
        /// Creates a plan media record from the posted model.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanMediaModel>> AddCoursePlanMedia(viewModel.CoursePlanMediaModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanMediaModel, viewModel.CoursePlanMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia",
                model, true, true);
        }

        /// <summary>
        /// The identifier is model.CoursePlanMediaCode, which must name the record being edited.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanMediaModel>> EditCoursePlanMedia(viewModel.CoursePlanMediaModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CoursePlanMediaModel, viewModel.CoursePlanMediaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia", model, model.CoursePlanMediaCode, true, true);
        }

        /// <summary>
        /// Deletes a plan media record by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlanMedia(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia", key, true, true);
        }

        /// <summary>
        /// GetList read for plan media.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanMediaModel>>> GetCoursePlanMediaList()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanMediaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanMedia/GetList", true, true);
        }

        #endregion

        #region CoursePlanRegistration

        /// <summary>
        /// Creates a registration by posting the model to the CoursePlanRegistration root.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationModel>> AddCoursePlanRegistration(viewModel.CoursePlanRegistrationModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanRegistrationModel, viewModel.CoursePlanRegistrationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration",
                model, true, true);
        }

        /// <summary>
        /// The identifier is model.CoursePlanRegistrationCode, so that property decides which
        /// registration is updated.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationModel>> EditCoursePlanRegistration(viewModel.CoursePlanRegistrationModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CoursePlanRegistrationModel, viewModel.CoursePlanRegistrationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration", model, model.CoursePlanRegistrationCode, true, true);
        }

        /// <summary>
        /// Reads all registrations from the resource root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanRegistrationModel>>> GetCoursePlanRegistrations()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanRegistrationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration", true, true);
        }

        /// <summary>
        /// Fetches one registration by the object key.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationModel>> GetCoursePlanRegistration(object key)
        {
            return await _integrationManager.Get<viewModel.CoursePlanRegistrationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration", key, true, true);
        }


        /// <summary>
        /// The search argument is passed where the Post generic expects QuickSearchModel, which
        /// compiles only because SearchCoursePlanRegistrationModel converts implicitly to that
        /// type. The response is typed as a page of CoursePlanModel, not of registrations.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CoursePlanModel>>> GetCoursePlanRegistrationsSearch(viewModel.SearchCoursePlanRegistrationModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.CoursePlanModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetCoursePlanRegistrationsSearch",
                search, true, true);
        }

        /// <summary>
        /// GetList read for registrations.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanRegistrationModel>>> GetCoursePlanRegistrationsList()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanRegistrationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetList", true, true);
        }

        /// <summary>
        /// Removes a registration by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlanRegistration(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration", key, true, true);
        }

        /// <summary>
        /// Looks up one employee's registration in one plan. For example coursePlanCode 12 with
        /// employeeCode 340 puts both codes into the query, and the answer is typed as a single
        /// registration.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationModel>> GetCoursePlanRegistrationByEmployeeCode(int coursePlanCode,
            int employeeCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "coursePlanCode", coursePlanCode },
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<viewModel.CoursePlanRegistrationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetCoursePlanRegistrationByEmployeeCode", qs, true, true);
        }

        /// <summary>
        /// Sends the plan code together with the manager's user code, and the server uses both to
        /// build the employee list that comes back as EmployeeModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.EmployeeModel>>> GetCoursePlanAllowedToRegisterEmployees(int coursePlanCode,
            int managerUserCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "coursePlanCode", coursePlanCode },
                { "managerUserCode", managerUserCode }
            };
            return await _integrationManager.Get<IList<viewModel.EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetCoursePlanAllowedToRegisterEmployees", qs, true, true);
        }

        /// <summary>
        /// Only the plan code is sent, and the answer is a single statistics model rather than a
        /// list.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationStatisticsModel>> GetCoursePlanRegistrationStatistics(int coursePlanCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "coursePlanCode", coursePlanCode }
            };
            return await _integrationManager.Get<viewModel.CoursePlanRegistrationStatisticsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetCoursePlanRegistrationStatistics", qs, true, true);
        }

        /// <summary>
        /// Returns the registrations filtered by the plan code sent in the query.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanRegistrationModel>>> GetByCoursePlan(int coursePlanCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "coursePlanCode", coursePlanCode }
            };
            return await _integrationManager.Get<IList<viewModel.CoursePlanRegistrationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/GetByCoursePlan", qs, true, true);
        }



        /// <summary>
        /// Like the course plan status change, this posts the full registration model to a
        /// dedicated action instead of using the Put in EditCoursePlanRegistration.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanRegistrationModel>> ChangeCoursePlanRegistrationStatus(viewModel.CoursePlanRegistrationModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanRegistrationModel, viewModel.CoursePlanRegistrationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanRegistration/ChangeCoursePlanRegistrationStatus",
                model, true, true);
        }


        #endregion

        #region CoursePlanSession
        /// <summary>
        /// Reads all sessions from the CoursePlanSession root.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanSessionModel>>> GetCoursePlanSessions()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanSessionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession", true, true);
        }

        /// <summary>
        /// As in the registration search, the SearchCoursePlanSessionModel is passed where
        /// QuickSearchModel is the declared body type, which requires an implicit conversion
        /// between them.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<viewModel.CoursePlanSessionModel>>> CoursePlanSession_Read(viewModel.SearchCoursePlanSessionModel search)
        {
            return await _integrationManager.Post<baseModel.QuickSearchModel, PagingResult<viewModel.CoursePlanSessionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession/GetCoursePlanSessionsSearch",
                search, true, true);
        }

        /// <summary>
        /// Takes an int id and sends it as the key after the session path.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanSessionModel>> GetCoursePlanSessionById(int id)
        {
            return await _integrationManager.Get<viewModel.CoursePlanSessionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession", id, true, true);
        }

        /// <summary>
        /// Creates a session from the posted model.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanSessionModel>> AddCoursePlanSession(viewModel.CoursePlanSessionModel model)
        {
            return await _integrationManager.Post<viewModel.CoursePlanSessionModel, viewModel.CoursePlanSessionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession",
                model, true, true);
        }

        /// <summary>
        /// The identifier is model.CoursePlanSessionCode, so that property picks the session to
        /// update.
        /// </summary>
        public async Task<WebApiResponse<viewModel.CoursePlanSessionModel>> EditCoursePlanSession(viewModel.CoursePlanSessionModel model, object key)
        {
            return await _integrationManager.Put<viewModel.CoursePlanSessionModel, viewModel.CoursePlanSessionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession", model, model.CoursePlanSessionCode, true, true);
        }

        /// <summary>
        /// Deletes a session by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCoursePlanSession(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession", key, true, true);
        }

        /// <summary>
        /// GetList read for sessions.
        /// </summary>
        public async Task<WebApiResponse<IList<viewModel.CoursePlanSessionModel>>> GetCoursePlanSessionList()
        {
            return await _integrationManager.Get<IList<viewModel.CoursePlanSessionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"CoursePlanSession/GetList", true, true);
        }
        #endregion

        #region Required Position Courses

        /// <summary>
        /// Posts the position course search and types the answer as a concrete List rather than
        /// IList or a page.
        /// </summary>
        public async Task<WebApiResponse<List<viewModel.PositionCourseRequestsModel>>> GetRequiredPositionCourses_Read(viewModel.RequiredPositionCoursesSearch search)
        {
            return await _integrationManager.Post<viewModel.RequiredPositionCoursesSearch, List<viewModel.PositionCourseRequestsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"RequiredPositionCourses/GetRequiredPositionCourses",
                search, true, true);
        }

        /// <summary>
        /// Sends one course code in the query and returns a single item model with the employee
        /// data for that course.
        /// </summary>
        public async Task<WebApiResponse<viewModel.RequiredPositionCourseItemModel>> GetEmployeeDataByCourseCode(int courseCode)
        {
            var qs = new Dictionary<string, object>()
            {
                { "courseCode", courseCode }
            };
            return await _integrationManager.Get<viewModel.RequiredPositionCourseItemModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Training),
                $"RequiredPositionCourses/GetEmployeeDataByCourseCode", qs, true, true);
        }
        #endregion
    }
}
