/*
 * Passes workflow data between this web layer and a remote ERP web service. It covers employment
 * status types, category tasks, tasks, client countries and country configurations, and the
 * training course, health certificate and helpdesk request types. Every method reads
 * CommonHelper.CurrentUser.Client on each call to resolve the ClientApi.ERPWebServiceApiEP
 * endpoint, so the target follows whichever user is current when the call runs. It then hands a
 * route string plus an id, key, model, search model or query dictionary to one Get, Post, Put or
 * Delete call on the shared _integrationManager field, and returns that call's WebApiResponse as
 * it comes back. Searches are sent as Post payloads and return paged results, filtered lookups
 * pack their arguments into a dictionary for Get, and no method keeps state or needs another to
 * run first.
 */
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region Employment Status Types
        /// <summary>
        /// Fetches one employment status type by id. The id goes to Get as its key argument
        /// alongside the bare EmploymentStatusTypes route, and the reply is read as
        /// EmploymentStatusTypesSaveModel, the same shape that Add and Edit send.
        /// </summary>
        public async Task<WebApiResponse<EmploymentStatusTypesSaveModel>> GetEmploymentStatusTypesById(int id)
        {
            // Like every call in this file, it passes useTokenAuth and ensureLogEntry as true, so
            // changing either flag here would make this call behave differently from all of its
            // siblings.
            return await _integrationManager.Get<EmploymentStatusTypesSaveModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"EmploymentStatusTypes",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Creates an employment status type by posting the whole model to the bare route. The int
        /// in the response comes from the service, and nothing here writes an id back onto the
        /// model.
        /// </summary>
        public async Task<WebApiResponse<int>> AddEmploymentStatusTypes(EmploymentStatusTypesSaveModel model)
        {
            return await _integrationManager.Post<EmploymentStatusTypesSaveModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                "EmploymentStatusTypes",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Updates by Put to the same route as Add, with the model as payload and no separate key,
        /// so any id for the record can only reach the service inside the model itself.
        /// </summary>
        public async Task<WebApiResponse<int>> EditEmploymentStatusTypes(EmploymentStatusTypesSaveModel model)
        {
            return await _integrationManager.Put<EmploymentStatusTypesSaveModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"EmploymentStatusTypes",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Deletes by id through the same route. Delete is typed to read an int result, matching
        /// Add and Edit for this type.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteEmploymentStatusTypes(int id)
        {
            return await _integrationManager.Delete<int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"EmploymentStatusTypes",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Lists every employment status type. It differs from GetEmploymentStatusTypesById only in
        /// passing no key and reading the reply as a list.
        /// </summary>
        public async Task<WebApiResponse<List<EmploymentStatusTypesSaveModel>>> GetAllEmploymentStatusTypes()
        {
            return await _integrationManager.Get<List<EmploymentStatusTypesSaveModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"EmploymentStatusTypes",
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Employment Status Types

        #region Category Task
        /// <summary>
        /// Searches category tasks by posting the QuickSearchModel to CategoryTask/GetAllSearch, so
        /// the filter and paging fields travel as the Post payload. The result comes back as one
        /// PagingResult page of CategoryTaskModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CategoryTaskModel>>> GetCategoryTaskSearch(QuickSearchModel searchModel)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CategoryTaskModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                "CategoryTask/GetAllSearch",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Loads a single category task by id from the CategoryTask route.
        /// </summary>
        public async Task<WebApiResponse<CategoryTaskModel>> GetCategoryTaskById(int id)
        {
            return await _integrationManager.Get<CategoryTaskModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CategoryTask",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Adds a category task by posting the model, and reads back an int from the service.
        /// </summary>
        public async Task<WebApiResponse<int>> AddCategoryTask(CategoryTaskModel model)
        {
            return await _integrationManager.Post<CategoryTaskModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                "CategoryTask",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Edits via Put with only the model, so the category task's identifier must already be set
        /// on the model passed in.
        /// </summary>
        public async Task<WebApiResponse<int>> EditCategoryTask(CategoryTaskModel model)
        {
            return await _integrationManager.Put<CategoryTaskModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CategoryTask",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Removes a category task by id and reads an int from the reply.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteCategoryTask(int id)
        {
            return await _integrationManager.Delete<int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CategoryTask",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Returns all category tasks without filters. For tasks tied to one employee and a date
        /// window, use GetCategoryTaskForProfile instead.
        /// </summary>
        public async Task<WebApiResponse<List<CategoryTaskModel>>> GetAllCategoryTask()
        {
            return await _integrationManager.Get<List<CategoryTaskModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CategoryTask",
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Fetches the category tasks for one employee's profile over a date range. The three
        /// arguments are not passed as a key; they go to Get as named query values.
        /// </summary>
        public async Task<WebApiResponse<List<CategoryTaskModel>>> GetCategoryTaskForProfile(int employeeCode, DateTime dtTaskFromDate, DateTime dtTaskToDate)
        {
            // The string keys are literals, independent of the C# parameter names, so renaming a
            // parameter leaves the names sent unchanged. The DateTime values are stored as
            // DateTime objects, and their formatting is left to Get.
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
                {"dtTaskFromDate", dtTaskFromDate},
                {"dtTaskToDate", dtTaskToDate},
            };

            // The route adds a GetCategoryTaskForProfile action segment under CategoryTask. The
            // dictionary overload of Get takes the place of the key argument used by the by-id
            // lookups.
            return await _integrationManager.Get<List<CategoryTaskModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CategoryTask/GetCategoryTaskForProfile",
                queryParams,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Category Task

        #region Task
        /// <summary>
        /// Task search posts a TaskSearchModel rather than the QuickSearchModel used for category
        /// tasks, so task-specific filters can ride in the payload. The reply is a PagingResult of
        /// TaskModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<TaskModel>>> GetTaskSearch(TaskSearchModel searchModel)
        {
            return await _integrationManager.Post<TaskSearchModel, PagingResult<TaskModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                "Task/GetAllSearch",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Loads one task by id from the Task route.
        /// </summary>
        public async Task<WebApiResponse<TaskModel>> GetTaskById(int id)
        {
            return await _integrationManager.Get<TaskModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"Task",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Creates a task by posting TaskModel and returns the service's int result.
        /// </summary>
        public async Task<WebApiResponse<int>> AddTask(TaskModel model)
        {
            return await _integrationManager.Post<TaskModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                "Task",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Updates a task by Put with the model alone, so the task's identifier has to be carried
        /// on the model.
        /// </summary>
        public async Task<WebApiResponse<int>> EditTask(TaskModel model)
        {
            return await _integrationManager.Put<TaskModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"Task",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Deletes a task by id and reads an int result.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteTask(int id)
        {
            return await _integrationManager.Delete<int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"Task",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Lists one employee's tasks between two dates, optionally narrowed to a category and
        /// ordered by sortType. All five arguments become query values.
        /// </summary>
        public async Task<WebApiResponse<List<TaskModel>>> GetEmployeeTask(DateTime dtTaskFromDate, DateTime dtTaskToDate, int employeeCode, int? categoryTaskCode, byte sortType)
        {
            // categoryTaskCode is nullable, so when no category is chosen the dictionary still
            // holds that key with a null value. For example, employeeCode 42, categoryTaskCode
            // null and sortType 1 give five entries, one of them null. sortType is a byte, so only
            // 0 to 255 can be sent.
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                {"dtTaskFromDate", dtTaskFromDate},
                {"dtTaskToDate", dtTaskToDate},
                {"employeeCode", employeeCode},
                {"categoryTaskCode", categoryTaskCode},
                {"sortType", sortType},
            };

            // Uses the same Get-with-dictionary pattern as GetCategoryTaskForProfile, but against
            // the Task/GetEmployeeTask action.
            return await _integrationManager.Get<List<TaskModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"Task/GetEmployeeTask",
                queryParams,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Task

        #region Country
        /// <summary>
        /// Searches client countries by posting the QuickSearchModel to
        /// ClientCountry/GetClientCountrySearch, and reads back one page of ClientCountryModel.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ClientCountryModel>>> GetClientCountrySearch(QuickSearchModel searchModel)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ClientCountryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"ClientCountry/GetClientCountrySearch",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Gets the unpaged list of client countries from the dedicated GetClientCountryList
        /// action. The result is typed as IList rather than List.
        /// </summary>
        public async Task<WebApiResponse<IList<ClientCountryModel>>> GetAllListClientCountry()
        {
            return await _integrationManager.Get<IList<ClientCountryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"ClientCountry/GetClientCountryList",
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Reads the list of CountryConfigrationKeyModel entries from the GetCountryConfigrations
        /// action. This list is separate from the configuration records returned by
        /// GetAllCountryConfigration.
        /// </summary>
        public async Task<WebApiResponse<List<CountryConfigrationKeyModel>>> GetCountryConfigrationKeys()
        {
            return await _integrationManager.Get<List<CountryConfigrationKeyModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration/GetCountryConfigrations",
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Runs a paged search over country configurations, posted like the other QuickSearchModel
        /// searches.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CountryConfigrationModel>>> GetCountryConfigrationSearch(QuickSearchModel searchModel)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<CountryConfigrationModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration/GetCountryConfigrationSearch",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Gets all country configurations from the bare CountryConfigration route, passing no key.
        /// </summary>
        public async Task<WebApiResponse<IList<CountryConfigrationModel>>> GetAllCountryConfigration()
        {
            return await _integrationManager.Get<IList<CountryConfigrationModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration",
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Fetches one configuration. The key is typed object, so callers may pass whatever key
        /// type the record uses, and this method forwards it to Get without conversion; value types
        /// are boxed on the way in.
        /// </summary>
        public async Task<WebApiResponse<CountryConfigrationModel>> GetCountryConfigration(object key)
        {
            return await _integrationManager.Get<CountryConfigrationModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Adds a configuration. Unlike the task types, the service's answer is read as a bool
        /// rather than an int.
        /// </summary>
        public async Task<WebApiResponse<bool>> AddCountryConfigration(CountryConfigrationModel model)
        {
            return await _integrationManager.Post<CountryConfigrationModel, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Edits a configuration by Put, sending the model as payload plus a key.
        /// </summary>
        public async Task<WebApiResponse<bool>> EditCountryConfigration(CountryConfigrationModel model, object key)
        {
            // The key handed to Put is read from model.CountryConfigrationId, so that property
            // must hold the id of the record being changed when this method is called.
            return await _integrationManager.Put<CountryConfigrationModel, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration",
                model,
                key: model.CountryConfigrationId,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Removes a configuration by key and reads a bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCountryConfigration(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"CountryConfigration",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Country

        #region TrainingCourseRequest
        /// <summary>
        /// Searches training course requests by posting a RequestSearch, the search model shared
        /// with the health certificate and helpdesk request searches, and receives a page of grid
        /// rows.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<TrainingCourseRequestGridModel>>> GetSearchTrainingCourseRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<TrainingCourseRequestGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest/SearchTrainingCourseRequest",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Loads one training course request as an ApiMasterRequestsModel, the general request
        /// model that also serves the health certificate and helpdesk sections.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTrainingCourseRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Submits a new training course request. The reply is a MasterRequestPostResponseModel
        /// rather than a plain id or flag.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddTrainingCourseRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Updates a training course request with Put.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditTrainingCourseRequest(ApiMasterRequestsModel model, object ke)
        {
            // The key sent to Put comes from model.MasterRequestCode, so the model must carry the
            // code of the request being edited.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest",
                model,
                key: model.MasterRequestCode,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Deletes a training course request by key and reads a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTrainingCourseRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Reads a request through the GetDetails action by int id, whereas
        /// GetTrainingCourseRequest takes an object key on the bare route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTrainingCourseRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest/GetDetails",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Reads a request through the GetWithOutSigById action by key. It returns the same
        /// ApiMasterRequestsModel type as the plain lookup, and which fields are filled is up to
        /// the service.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTrainingCourseRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest/GetWithOutSigById",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Lists courses for an employee through TrainingCourseRequest/GetCourses.
        /// </summary>
        public async Task<WebApiResponse<List<CourseListModel>>> GetCourses(int? employeeCode)
        {
            // employeeCode is nullable, so a null argument still produces an employeeCode entry
            // whose value is null. How that entry is sent is decided by Get.
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
            };

            return await _integrationManager.Get<List<CourseListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"TrainingCourseRequest/GetCourses",
                queryParams,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion TrainingCourseRequest

        #region Health Certificate Request
        /// <summary>
        /// Health certificate requests follow the same shape as training course requests: a
        /// RequestSearch posted to the search action returns a page of grid rows.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<HealthCertificateRequestGridModel>>> GetSearchHealthCertificateRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<HealthCertificateRequestGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest/SearchHealthCertificateRequest",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Loads one health certificate request by key.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHealthCertificateRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Submits a health certificate request and reads back a MasterRequestPostResponseModel.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddHealthCertificateRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Updates a health certificate request by Put.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditHealthCertificateRequest(ApiMasterRequestsModel model, object ke)
        {
            // As with training requests, the key comes from model.MasterRequestCode, which must
            // therefore hold the request's code before the call.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest",
                model,
                key: model.MasterRequestCode,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Deletes a health certificate request by key and reads a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveHealthCertificateRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Looks up request details by int id through the GetDetails action.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHealthCertificateRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest/GetDetails",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Looks up a request by key through the GetWithOutSigById action.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHealthCertificateRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest/GetWithOutSigById",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Posts a HealthCardEmployeesSerachModel to the GetHealthCardEmployees action and reads a
        /// plain List rather than a paged result, so all returned rows arrive in one reply.
        /// </summary>
        public async Task<WebApiResponse<List<HealthCertificateRequestSaveGridViewModel>>> GetHealthCardEmployees_Read(HealthCardEmployeesSerachModel searchModel)
        {
            return await _integrationManager.Post<HealthCardEmployeesSerachModel, List<HealthCertificateRequestSaveGridViewModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest/GetHealthCardEmployees",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Lists employees for one health certificate type code. No user or position is passed from
        /// here; only the type code goes in the query.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeLookupModel>>> GethealthCertificateEmployeesByUserPosition(int healthCertificateTypeCode)
        {
            // This is a single-entry dictionary. healthCertificateTypeCode is a non-nullable int,
            // so the entry always holds a number.
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                {"healthCertificateTypeCode", healthCertificateTypeCode},
            };

            return await _integrationManager.Get<List<EmployeeLookupModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HealthCertificateRequest/GethealthCertificateEmployeesByUserPosition",
                queryParams,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Health Certificate Request

        #region Helpdesk Request
        /// <summary>
        /// Helpdesk requests repeat the request pattern: a RequestSearch posted to
        /// SearchHelpdeskRequest returns a page of grid rows.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<HelpdeskRequestGridModel>>> GetSearchHelpdeskRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<HelpdeskRequestGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest/SearchHelpdeskRequest",
                searchModel,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Loads one helpdesk request by key as the general ApiMasterRequestsModel.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHelpdeskRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Submits a helpdesk request and reads a MasterRequestPostResponseModel.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddHelpdeskRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest",
                model,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Updates via Put, with the key taken from model.MasterRequestCode, so that code must be
        /// set on the model first.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditHelpdeskRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest",
                model,
                key: model.MasterRequestCode,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Deletes a helpdesk request by key and reads a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveHelpdeskRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Looks up helpdesk request details by int id through GetDetails.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHelpdeskRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest/GetDetails",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Unlike the other helpdesk reads, GetHelpdesk returns a HelpdeskRequestModel rather than
        /// the general ApiMasterRequestsModel. Use it when the helpdesk-specific shape is needed.
        /// </summary>
        public async Task<WebApiResponse<HelpdeskRequestModel>> GetHelpdesk(int id)
        {
            return await _integrationManager.Get<HelpdeskRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest/GetHelpdesk",
                id,
                useTokenAuth: true,
                ensureLogEntry: true);
        }

        /// <summary>
        /// Looks up a helpdesk request by key through GetWithOutSigById, mirroring the training and
        /// health certificate sections.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHelpdeskRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWebServiceApiEP),
                $"HelpdeskRequest/GetWithOutSigById",
                key,
                useTokenAuth: true,
                ensureLogEntry: true);
        }
        #endregion Helpdesk Request
    }
}
