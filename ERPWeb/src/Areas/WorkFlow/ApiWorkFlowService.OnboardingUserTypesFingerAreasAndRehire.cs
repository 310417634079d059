/*
 * Forwards workflow operations to a remote Workflow web API. They cover onboarding checklists,
 * user types, notification tracking, finger areas with their projects, regions, units and
 * employees, rehire requests, sync log exceptions and employment status types. Every method
 * resolves the base address at call time from the current user's client via
 * GetApiByKey(ClientApi.Workflow). It then hands a route string and its argument to the shared
 * _integrationManager, and awaits and returns that call's WebApiResponse unchanged. Searches and
 * bulk saves send a model body with Post, single reads send an id or a dictionary of named values
 * with Get, and edits use Put. No method keeps state, checks its inputs or catches exceptions, so
 * validation and failure reporting rest with the integration manager and the API.
 */
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System;
using Models.Payroll;
using Models.Personal;
using Models.Attendance;
using Models.AdminComm;
using Models.Attendance.ApiDto;
using Models.DALTATOWebClients;
using ERPWeb.Helper;


namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region [ OnboardingChecklistType ]

        /// <summary>
        /// Sends the whole model with PUT to the OnboardingChecklistType route, and the identifier
        /// passed with it is read from model.OnboardingChecklistTypeCode, so that property must
        /// hold the target record's code before the call.
        /// </summary>
        public async Task<WebApiResponse<OnboardingChecklistTypeModel>> EditOnboardingChecklistType(OnboardingChecklistTypeModel model, object key)
        {
            return await _integrationManager.Put<OnboardingChecklistTypeModel, OnboardingChecklistTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "OnboardingChecklistType", model, model.OnboardingChecklistTypeCode);
        }

        /// <summary>
        /// The key is typed object and handed through untouched, and the bool in the response is
        /// whatever the API returns for the delete.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveOnboardingChecklistType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "OnboardingChecklistType", key);
        }

        #endregion [ OnboardingChecklistType ]

        #region [ NewHireOnboardingChecklist ]

        /// <summary>
        /// Uses POST rather than GET because the QuickSearchModel travels as a request body, and
        /// the result comes back wrapped in a PagingResult of grid rows rather than as a plain
        /// list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<NewHireOnboardingChecklistGridModel>>> NewHireOnboardingChecklist_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<NewHireOnboardingChecklistGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "NewHireOnboardingChecklist/GetNewHireOnboardingChecklistSearch", search);            
        }
        


        /// <summary>
        /// Reads one checklist by key through the bare NewHireOnboardingChecklist route; the same
        /// route with PUT serves EditNewHireOnboardingChecklist below.
        /// </summary>
        public async Task<WebApiResponse<NewHireOnboardingChecklistModel>> GetNewHireOnboardingChecklist(object key)
        {
            return await _integrationManager.Get<NewHireOnboardingChecklistModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "NewHireOnboardingChecklist", key);
        }

        /// <summary>
        /// As with the checklist type edit, the identifier sent with the PUT comes from
        /// model.NewHireOnboardingChecklistCode, so the model must already carry the code of the
        /// record being changed.
        /// </summary>
        public async Task<WebApiResponse<NewHireOnboardingChecklistModel>> EditNewHireOnboardingChecklist(NewHireOnboardingChecklistModel model, object key)
        {
            return await _integrationManager.Put<NewHireOnboardingChecklistModel, NewHireOnboardingChecklistModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "NewHireOnboardingChecklist", model, model.NewHireOnboardingChecklistCode);
        }
        public async Task<WebApiResponse<List<NewHireOnboardingChecksModel>>> GetChecklistByNewHireRequestCode(int newHireRequestCode)
        {
            // The request code goes into a dictionary under the name newHireRequestCode instead of
            // being passed bare; this class uses the same pattern wherever a GET carries named
            // values, as in the notification and rehire signing lookups below.
            Dictionary<string, object> searchObj = new Dictionary<string, object>
            {
                { "newHireRequestCode", newHireRequestCode }
            };
            return await _integrationManager.Get<List<NewHireOnboardingChecksModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "NewHireOnboardingChecklist/GetChecklistByNewHireRequestCode", searchObj);
        }
		
		#endregion [ NewHireOnboardingChecklist ]

        #region [ UserTypeService ]

        /// <summary>
        /// Two different endpoints return the same list type: this one calls the
        /// UserType/GetAllUserTypes action, while GetAllUserType below calls the bare UserType
        /// route, and which records each includes is decided by the API, not here.
        /// </summary>
        public async Task<WebApiResponse<List<ApiUserTypeModel>>> GetAllUserTypeLst()
        {
            return await _integrationManager.Get<List<ApiUserTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType/GetAllUserTypes");
        }

        public async Task<WebApiResponse<List<ApiUserTypeModel>>> GetAllUserType()
        {
            return await _integrationManager.Get<List<ApiUserTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType");
        }

        public async Task<WebApiResponse<ApiUserTypeModel>> GetUserTypeById(int id)
        {
            return await _integrationManager.Get<ApiUserTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType", id);
        }

        /// <summary>
        /// Creates a user type and returns the API's int result as given; a failed call surfaces
        /// either inside the WebApiResponse or as an exception, as the integration manager decides.
        /// </summary>
        public async Task<WebApiResponse<int>> AddUserType(ApiUserTypeModel model)
        {
            return await _integrationManager.Post<ApiUserTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType", model);
        }

        /// <summary>
        /// Unlike the onboarding edits above, no separate key goes with the PUT, so the record to
        /// update can only be identified from fields inside the model body.
        /// </summary>
        public async Task<WebApiResponse<int>> EditUserType(ApiUserTypeModel model)
        {
            return await _integrationManager.Put<ApiUserTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType", model);
        }

        public async Task<WebApiResponse<int>> DeleteUserType(int id)
        {
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType", id);
        }

        /// <summary>
        /// The user type code is the single GET argument, and the reply is the list of disclaimer
        /// conditions held for that type.
        /// </summary>
        public async Task<WebApiResponse<List<UserTypeDisclaimerConditionModel>>> UserTypeDisclaimerCondition_Read(int userTypeCode)
        {
            return await _integrationManager.Get<List<UserTypeDisclaimerConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType/GetUserTypeDisclaimerCondition", userTypeCode);
        }

        public async Task<WebApiResponse<int>> SaveUserTypeDisclaimerCondition(int userTypeCode, int[] selectedIds)
        {
            // Bundles the user type and the chosen condition ids into one body so the whole
            // selection is posted in a single request; selectedIds is passed as given, so a null
            // or empty array is forwarded without change.
            var model = new SaveUserTypeDisclaimerConditionModel { UserTypeCode = userTypeCode, SelectedIds = selectedIds };
            return await _integrationManager.Post<SaveUserTypeDisclaimerConditionModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UserType/SaveUserTypeDisclaimerCondition", model);
        }


        #endregion [ UserTypeService ]

        #region [ UserTrackNotificationAPI ]

        public async Task<WebApiResponse<List<UserTrackNotificationModel>>> GetUsersTrackNotification(int? userId, int? requestTypeId)
        {
            // Both filters are nullable and are added to the dictionary even when null, so a
            // missing userId or requestTypeId becomes a null entry rather than being left out; how
            // null is read depends on the integration manager and the API.
            Dictionary<string, object> searchObj = new Dictionary<string, object>
            {
                { "userId", userId },
                { "requestTypeId", requestTypeId }
            };
            return await _integrationManager.Get<List<UserTrackNotificationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UsersTrackNotification/GetUsersTrackNotification", searchObj);
        }
        public async Task<WebApiResponse<int>>  SaveUserTrackNotification(List<UserTrackNotificationModel> lstUserTrackNotificationModel)
        {
            // Posts the entire list in one call and returns the API's int result for the batch; an
            // empty list is still sent.
            return await _integrationManager.Post<List<UserTrackNotificationModel>,int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "UsersTrackNotification", lstUserTrackNotificationModel);                                                                        
        }
        #endregion [ UserTrackNotification ]       
        #region [ FingerArea ]

        /// <summary>
        /// Filtering uses FingerAreaProjectsSerchModel, the same search type
        /// GetAllFingerAreaRegionSearch posts, and it goes with POST to FingerArea/GetAll because
        /// the criteria travel as a body.
        /// </summary>
        public async Task<WebApiResponse<List<FingerAreaModel>>> GetAllFingerArea(FingerAreaProjectsSerchModel model)
        {
            
            return await _integrationManager.Post<FingerAreaProjectsSerchModel, List<FingerAreaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetAll", model);
        }

        /// <summary>
        /// FingerArea calls address explicit actions such as GetById, AddFingerArea, EditFingerArea
        /// and DeleteFingerArea, unlike the region and unit groups, which use their bare controller
        /// route, so each route string here names its action in full.
        /// </summary>
        public async Task<WebApiResponse<FingerAreaModel>> GetFingerAreaById(int id)
        {
            return await _integrationManager.Get<FingerAreaModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetById", id);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesIdZInAreaByFingerAreaId(int id)
        {            
            return await _integrationManager.Get<List<EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetEmployeesIdZInAreaByFingerAreaId", id);
        }        

        public async Task<WebApiResponse<int>> AddFingerArea(FingerAreaModel model)
        {
            return await _integrationManager.Post<FingerAreaModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/AddFingerArea", model);
        }

        public async Task<WebApiResponse<int>> EditFingerArea(FingerAreaModel model)
        {
            return await _integrationManager.Put<FingerAreaModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/EditFingerArea", model);
        }

        public async Task<WebApiResponse<int>> DeleteFingerArea(int id)
        {
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/DeleteFingerArea", id);
        }

        /// <summary>
        /// The two active-area lookups differ by result shape: this one returns full
        /// FingerAreaModel items, while GetAllActiveAreaForLists returns
        /// FingerAreaCodeAndShortNameModel items from its own action.
        /// </summary>
        public async Task<WebApiResponse<List<FingerAreaModel>>> GetAllActiveAreaWithCode()
        {
            return await _integrationManager.Get<List<FingerAreaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetAllActiveAreaWithCode");
        }

        public async Task<WebApiResponse<List<FingerAreaCodeAndShortNameModel>>> GetAllActiveAreaForLists()
        {
            return await _integrationManager.Get<List<FingerAreaCodeAndShortNameModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetAllActiveAreaForLists");
        }

        #endregion [ FingerArea ]

        #region [ FingerArea Employee ]

        /// <summary>
        /// The same EmployeeSearchModel drives both employee searches; the edit variant below calls
        /// a different action and returns EmployeeFingerAreaModel rows instead of plain
        /// EmployeeModel rows.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesFilteres(EmployeeSearchModel employeeSearch)
        {
            return await _integrationManager.Post<EmployeeSearchModel, List<EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetEmployeesFilteres", employeeSearch);
        }
        public async Task<WebApiResponse<List<EmployeeFingerAreaModel>>> GetEmployeesFilteresForEdit(EmployeeSearchModel employeeSearch)
        {
            return await _integrationManager.Post<EmployeeSearchModel, List<EmployeeFingerAreaModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetEmployeesFilteresForEdit", employeeSearch);
        }

        /// <summary>
        /// New assignments are posted as FingerAreaEmployeeModel items, while
        /// EditFingerAreaForEmployeeLst sends FingerAreaEmployeesPostModel items with PUT, so the
        /// two calls take different list types and are not interchangeable.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveFingerAreaForEmployeeLst(List<FingerAreaEmployeeModel> fingerAreaEmployeeLst)
        {
            return await _integrationManager.Post<List<FingerAreaEmployeeModel>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/SaveFingerAreaForEmployeeLst", fingerAreaEmployeeLst);
        }

        public async Task<WebApiResponse<int>> EditFingerAreaForEmployeeLst(List<FingerAreaEmployeesPostModel> fingerAreaEmployeeLst)
        {
            return await _integrationManager.Put<List<FingerAreaEmployeesPostModel>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/EditFingerAreaForEmployeeLst", fingerAreaEmployeeLst);
        }
        #endregion [ FingerArea Employee ]

        #region [ FingerAreaProjects ]

        public async Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetAllFingerAreaProject()
        {
            // Lists every project with no filter argument, while GetFingerAreaProject reads a
            // single project by id through the bare FingerAreaProject route.
            return await _integrationManager.Get<List<FingerAreaProjectsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaProject/GetAll");
        }

        public async Task<WebApiResponse<FingerAreaProjectsModel>> GetFingerAreaProject(int id)
        {
            return await _integrationManager.Get<FingerAreaProjectsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaProject", id);
        }

        /// <summary>
        /// Posts a unit model to the project controller's IsFingerAreaUnitsCodeExist action and
        /// returns the bool the API gives for whether that unit code already exists.
        /// </summary>
        public async Task<WebApiResponse<bool>> IsFingerAreaUnitsCodeExist(FingerAreaUnitModel model)
        {
            return await _integrationManager.Post<FingerAreaUnitModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaProject/IsFingerAreaUnitsCodeExist",model);
        }

        /// <summary>
        /// Although grouped with the project calls, this and GetLastSerialNo go to the FingerArea
        /// controller; the whole list is posted in one request and one int comes back.
        /// </summary>
        public async Task<WebApiResponse<int>> AddFingerAreaList(List<FingerAreaModel> model)
        {
            return await _integrationManager.Post<List<FingerAreaModel>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/AddFingerAreaList", model);
        }

        /// <summary>
        /// Returns the serial number the API reports, with no argument; any next number derived
        /// from it is worked out outside this method.
        /// </summary>
        public async Task<WebApiResponse<int>> GetLastSerialNo()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerArea/GetLastSerialNo");
        }
        #endregion [FingerAreaProject]

        #region [ FingerAreaRegion ]
        public async Task<WebApiResponse<List<FingerAreaRegionModel>>> GetAllFingerAreaRegionSearch(FingerAreaProjectsSerchModel model)
        {
            return await _integrationManager.Post<FingerAreaProjectsSerchModel, List<FingerAreaRegionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaRegion/GetAllSearch", model);
        }
        /// <summary>
        /// Region single-record calls share the bare FingerAreaRegion route and differ only by HTTP
        /// verb: GET and DELETE carry an id, while POST and PUT carry the model.
        /// </summary>
        public async Task<WebApiResponse<FingerAreaRegionModel>> GetFingerAreaRegionById(int id)
        {
            return await _integrationManager.Get<FingerAreaRegionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaRegion", id);
        }

        public async Task<WebApiResponse<int>> AddFingerAreaRegion(FingerAreaRegionModel model)
        {
            return await _integrationManager.Post<FingerAreaRegionModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaRegion", model);
        }

        public async Task<WebApiResponse<int>> EditFingerAreaRegion(FingerAreaRegionModel model)
        {
            return await _integrationManager.Put<FingerAreaRegionModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaRegion", model);
        }

        public async Task<WebApiResponse<int>> DeleteFingerAreaRegion(int id)
        {
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaRegion", id);
        }
        #endregion [FingerAreaRegion]

        #region [ FingerAreaUnit ]

        /// <summary>
        /// Units are fetched per project, with the project code as the only argument; add, edit and
        /// delete below follow the same verb pattern on the bare FingerAreaUnit route as the region
        /// calls.
        /// </summary>
        public async Task<WebApiResponse<List<FingerAreaUnitModel>>> GetAllFingerAreaUnitByProjectCode(int fingerAreaProjectCode)
        {
            return await _integrationManager.Get<List<FingerAreaUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaUnit/GetAllByProjectCode", fingerAreaProjectCode);
        }

        public async Task<WebApiResponse<int>> AddFingerAreaUnit(FingerAreaUnitModel model)
        {
            return await _integrationManager.Post<FingerAreaUnitModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaUnit", model);
        }

        public async Task<WebApiResponse<int>> EditFingerAreaUnit(FingerAreaUnitModel model)
        {
            return await _integrationManager.Put<FingerAreaUnitModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaUnit", model);
        }

        public async Task<WebApiResponse<int>> DeleteFingerAreaUnit(int id)
        {
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "FingerAreaUnit", id);
        }

        #endregion [ FingerAreaUnitModel ]

        #region [ Rehire Employee Request ]

        /// <summary>
        /// Posts a RequestSearch body to the SearchRehireEmployeeRequest action and returns grid
        /// rows wrapped in a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RehireEmployeeRequestOutPutGridModel>>> GetRehireEmployeeRequestSearch(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<RehireEmployeeRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest/SearchRehireEmployeeRequest", searchModel);
        }

        /// <summary>
        /// Read, add and edit all use ApiMasterRequestsModel rather than a rehire-specific type, so
        /// a model read here has the same type that AddRehireEmployeeRequest and
        /// EditRehireEmployeeRequest send.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetRehireEmployeeRequestById(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest", id);
        }

        public async Task<WebApiResponse<int>> AddRehireEmployeeRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest", model);
        }
        public async Task<WebApiResponse<int>> EditRehireEmployeeRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest", model);
        }

        /// <summary>
        /// Like RemoveOnboardingChecklistType, this takes an object key and returns bool, whereas
        /// the user type and finger area deletes take an int id and return int.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRehireEmployeeRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest", key);
        }
        /// <summary>
        /// Looks up employee information by employee code, a different key from the request id used
        /// by the other rehire reads.
        /// </summary>
        public async Task<WebApiResponse<EmployeeRehireRequestModel>> GetEmployeeInfoForRehireRequest(int employeeCode)
        {
            return await _integrationManager.Get<EmployeeRehireRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest/EmployeeInfoForRehireRequest", employeeCode);
        }

        public async Task<WebApiResponse<RehireEmployeeRequestCustomDetailsSignModel>> GetRehireEmployeeRequestDetailsForSign(int signId, int requestId)
        {
            // Both the signature id and the request id are needed to pick the details, so they
            // travel together as two named entries in one dictionary.
            Dictionary<string, object> searchObj = new Dictionary<string, object>
            {
                { "signId", signId },
                { "requestId", requestId },
            };
            return await _integrationManager.Get<RehireEmployeeRequestCustomDetailsSignModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest/RehireEmployeeRequestDetailsForSign", searchObj);
        }

        /// <summary>
        /// Fetches request details by request id alone, through a separate action from the signing
        /// variant above.
        /// </summary>
        public async Task<WebApiResponse<RehireEmployeeRequestDetailsModel>> GetRehireEmployeeRequestDetails(int id)
        {
            return await _integrationManager.Get<RehireEmployeeRequestDetailsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "RehireEmployeeRequest/RehireEmployeeRequestDetails", id);
        }
        #endregion [Rehire Employee Request]


        #region [ Sync Log Exception]
        /// <summary>
        /// Sync log exceptions are exposed only through this paged search, whose criteria are
        /// posted as a body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SyncLogExceptionModel>>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel searchModel)
        {
            return await _integrationManager.Post<SyncLogExceptionSearchModel, PagingResult<SyncLogExceptionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "SyncLogException/GetPaginatedSyncLogExceptions", searchModel);
        }
        #endregion [Sync Log Exception]

        #region [Employment Status Types]
        /// <summary>
        /// Uses the same QuickSearchModel as the onboarding checklist grid, sends it to
        /// EmploymentStatusTypes/GetAllSearch and returns the rows wrapped in a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmploymentStatusTypesModel>>> GetEmploymentStatusTypesSearch(QuickSearchModel searchModel)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EmploymentStatusTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "EmploymentStatusTypes/GetAllSearch", searchModel);
        }
        #endregion [Employment Status Types]

    }
}
