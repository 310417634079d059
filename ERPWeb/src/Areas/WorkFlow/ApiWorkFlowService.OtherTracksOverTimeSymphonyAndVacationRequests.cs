/*
 * Forwards workflow operations to the StaffApp web API through _integrationManager. The operations
 * cover other-employee and user request tracks, new-hire request signatures, replacement
 * employees, overtime requests and their signatures, and combined vacation requests. Every method
 * resolves the StaffApp base address from CurrentUser.Client at call time, picks a route and
 * issues a Get, Post, Put or Delete. It then returns the resulting WebApiResponse unchanged.
 * Arguments travel either as a single key value or as a dictionary of named parameters whose keys
 * the remote action must recognise. The methods keep no state of their own, need no call order,
 * and share only _integrationManager, CurrentUser and _dateTimeFormat.
 */
namespace ERPWeb.Areas.WorkFlow
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ERPWeb.Helper;
    using static ERPWeb.Helper.CommonHelper;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.WorkFlow;
    using DALTATO.Integration;
    using global::Models.DALTATOWebClients;
    using global::Models.Common;
    using global::Models.Personal;
    using global::Models.WorkFlow.ApiVacationBalanceModel;
    using DALTATOArchitectureBase.Paging;

    /// <summary>
    /// WorkFlow Services
    /// </summary>
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region WfOtherEmployeeTrack
        /// <summary>
        /// Loads the model that fills the save form for an other-employee track. The nullable id is
        /// placed in the dictionary as is, so a null id is added as a null value rather than being
        /// checked or dropped here.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<CustomOtherEmpTrackGetSaveModel>> GetForSaveOtherEmployeeTrack(int? id)
        {
            return await _integrationManager.Get<CustomOtherEmpTrackGetSaveModel>(
           CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
           "WfOtherEmployeeTrack/GetForSave", new Dictionary<string, object>
           {
                { "id",id}
           });
        }

        /// <summary>
        /// Posts the whole save model as the request body. Whatever list of booleans the server
        /// returns is handed back without this method reading how many entries it has or what each
        /// one means.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<bool>>> AddWfOtherEmployeeTrack(CustomSaveOtherEmployeeTrackModel model)
        {
            return await _integrationManager.Post<CustomSaveOtherEmployeeTrackModel, List<bool>>(
           CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
           "WfOtherEmployeeTrack/SaveOtherTrack"
           , model);
        }

        /// <summary>
        /// The key is typed as object and passed straight to the Delete call, so its type and form
        /// must be ones the DeleteTrack action accepts; nothing here converts or validates it.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveOtherEmployeeTrack(Object key)
        {
            return await _integrationManager.Delete<bool>(
                      CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                      "WfOtherEmployeeTrack/DeleteTrack"
                      , key);
        }

        /// <summary>
        /// Fetches an employee's track with extra detail. The requestTypeId argument is sent under
        /// the key requestTypeCode, not requestTypeId. Callers that omit isOverloadBudget send
        /// false, because that is its default.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeTrackWithExtraDetailModel>> GetOtherEmployeeTrackFromOtherEmp(int employeeId, int requestTypeId, int otherCode,bool isOverloadBudget=false)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId", employeeId},
                { "requestTypeCode", requestTypeId},
                { "otherCode", otherCode },
                { "isOverloadBudget", isOverloadBudget },
            };


            return await _integrationManager.Get<ApiEmployeeTrackWithExtraDetailModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "WfOtherEmployeeTrack/GetOtherEmployeeTrack", parameters);
        }



        #endregion

        #region CombinedVacationsRequest

        /// <summary>
        /// Vacation track lookup. employeeId and requestTypeId are always sent, while the nullable
        /// byte vacationCode is added to the dictionary even when it is null.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiOtherEmployeeTrackModel>> GetVacationEmployeeTrack(int employeeId, int requestTypeId, byte? vacationCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId", employeeId},
                { "requestTypeId", requestTypeId },
                { "vacationCode", vacationCode},
            };

            return await _integrationManager.Get<ApiOtherEmployeeTrackModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetVacationEmployeeTrack", parameters);
        }

        #endregion

        #region StaffApp/Areas/WorkFlow/WfOtherEmployeeTrackController
        /// <summary>
        /// Uses Post rather than Get so that the full EmployeeSearch object travels in the request
        /// body. The single boolean in the reply comes from the server.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CheckEmployeesHaveTrack(EmployeeSearch employeeSearch)
        {
            return await _integrationManager.Post<EmployeeSearch, bool>(
             CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
             "WfOtherEmployeeTrack/CheckEmployeesHaveTrack"
             , employeeSearch);
        }
        #endregion


        #region WfUserRequestTrackController

        /// <summary>
        /// Passes userId as a single value rather than through a named dictionary, which selects
        /// the single-value Get overload. A null userId is handed on unchanged.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ApiEmployeeTrackModel>>> GetAllUserTrack(int? userId)
        {
            return await _integrationManager.Get<List<ApiEmployeeTrackModel>>(
            CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
            "UserRequestTrack/GetAllUserTrack"
            , userId);
        }

        /// <summary>
        /// Finds one track for a user by location and request type. All three values go as named
        /// parameters whose keys match the argument names, and a null locationCode is still added.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeTrackModel>> GetUserRequestTrackByLocationCode(int userId, byte? locationCode, int requestTypeId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "userId", userId},
                { "locationCode", locationCode },
                { "requestTypeId", requestTypeId },
            };

            return await _integrationManager.Get<ApiEmployeeTrackModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "UserRequestTrack/GetUserRequestTrackByLocationCode", parameters);
        }

        /// <summary>
        /// Unlike the other-employee GetForSave, this one also sends userId alongside the nullable
        /// id, so both are always present in the dictionary even when id is null.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<CustomUserTrackRequestGetSaveModel>> GetForSaveUserRequestTrack(int? id,int userId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "id", id },
                { "userId", userId },
            };

            return await _integrationManager.Get<CustomUserTrackRequestGetSaveModel>(
           CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
           "UserRequestTrack/GetForSave", parameters);
        }

        /// <summary>
        /// Posts the track model to the SaveTrack route and returns the server's boolean outcome.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> AddUserRequestTrack(ApiEmployeeTrackModel model)
        {
            return await _integrationManager.Post<ApiEmployeeTrackModel, bool>(
           CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
           "UserRequestTrack/SaveTrack"
           , model);
        }

        /// <summary>
        /// Same delete pattern as RemoveOtherEmployeeTrack, but against the UserRequestTrack
        /// controller; the object key is forwarded untouched.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveUserRequestTrack(Object key)
        {
            return await _integrationManager.Delete<bool>(
                      CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                      "UserRequestTrack/DeleteTrack"
                      , key);
        }

        /// <summary>
        /// Security groups for a user are read from the UserRequestTrack route, with userId passed
        /// as a single value.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<SecurityGroupModel>>> GetAllSecGroups(int userId)
        {
            return await _integrationManager.Get<List<SecurityGroupModel>>(
           CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
           "UserRequestTrack/GetAllSecGroup"
           , userId);
        }

        #endregion

        #region NewHireRequestController

        /// <summary>
        /// Search uses Post so that the RequestSearch criteria travel in the body. The reply is a
        /// PagingResult, so paging data comes back from the server together with the rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ApiNewHireRequestModel>>> GetNewHireRequestSignaturesByUser(global::Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<global::Models.WorkFlow.RequestSearch, PagingResult<ApiNewHireRequestModel>>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "NewHireRequestSignature/GetRequestSignaturesByUser"
                 , searchModel);
        }

        /// <summary>
        /// Posts a signature model and returns the int the server sends back after saving.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveNewHireRequestSignature(ApiNewHireRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiNewHireRequestSignatureModel, int>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "NewHireRequestSignature/SaveSignature"
                 , Model);
        }

        /// <summary>
        /// Reads a single signature by an int id passed as a single value.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiNewHireRequestSignatureModel>> GetNewHireRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiNewHireRequestSignatureModel>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "NewHireRequestSignature/GetSignatureById"
                 , id);
        }

        /// <summary>
        /// Takes a long id, unlike GetNewHireRequestSignaturesById which takes an int. It returns
        /// the list of signatures for that request rather than one signature.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ApiNewHireRequestSignatureModel>>> GetNewHireRequestsSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiNewHireRequestSignatureModel>>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "NewHireRequestSignature/GetNewHireRequestSignatures"
                 , id);
        }

        #endregion

        #region ReplacementEmployeeController

        /// <summary>
        /// Posts the search model so that the section criteria travel in the body, and receives the
        /// matching replacement employees as a list.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ReplacementEmployeeModel>>> GetReplacementEmployeesBySections(CustomReplacementEmployeeSearchModel search)
        {
            return await _integrationManager.Post<CustomReplacementEmployeeSearchModel, List<ReplacementEmployeeModel>>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "ReplacementEmployee/GetReplacementEmployeesBySections"
                 , search);
        }

        /// <summary>
        /// Sends the whole list in one Post. An empty list is still posted, since no count check is
        /// made here.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SaveReplacementEmployee(List<ReplacementEmployeeModel> replacementEmployeeList)
        {
            return await _integrationManager.Post<List<ReplacementEmployeeModel>, bool>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "ReplacementEmployee/SaveReplacementEmployee"
                 , replacementEmployeeList);
        }

        /// <summary>
        /// employeeCode is nullable and is passed as a single value. The reply is a list of section
        /// strings.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<string>>> GetReplacementSections(int? employeeCode)
        {
            return await _integrationManager.Get<List<string>>(
                 CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                 "ReplacementEmployee/GetReplacementSections"
                 , employeeCode);
        }

        #endregion

        #region OverTimeSymphonyRequestController

        /// <summary>
        /// Overtime request search follows the same Post-with-body pattern as the other searches
        /// and returns a paged grid result.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<OverTimeSymphonyQueryGridModel>>> GetSearchOverTimeSymphonyRequest(global::Models.WorkFlow.RequestSearch searchModel)
        {
           return await _integrationManager.Post<global::Models.WorkFlow.RequestSearch, PagingResult<OverTimeSymphonyQueryGridModel>>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/SearchOverTimeSymphonyRequest"
                  , searchModel);
        }

        /// <summary>
        /// Reads the detail model for one overtime request, with the long id passed as a single
        /// value.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyQueryDetailModel>> GetOverTimeSymphonyRequestDetails(long id)
        {
            return await _integrationManager.Get<OverTimeSymphonyQueryDetailModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/GetDetails"
                  , id);
        }

        /// <summary>
        /// Wraps the nullable long id in a dictionary keyed id for the GetForSave route. A null id
        /// is still included.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> GetForSaveOverTimeSymphony(long? id)
        {
            var parameters = new Dictionary<string, object>
            {
                { "id",id}
            };
            return await _integrationManager.Get<OverTimeSymphonyRequestModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/GetForSave", parameters);
        }

        /// <summary>
        /// Adds a request by posting to the controller's base route. The server answers with an
        /// OverTimeSymphonyRequestModel rather than an id or a flag.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> AddOverTimeSymphonyRequest(OverTimeSymphonyRequestModel model)
        {
            return await _integrationManager.Post<OverTimeSymphonyRequestModel, OverTimeSymphonyRequestModel>(
                   CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                   "OverTimeSymphonyRequest"
                   , model);
        }

        /// <summary>
        /// The resource key given to Put is read from model.OverTimeRequestId. That property must
        /// therefore be set on the model for the update to address the intended request.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> EditOverTimeSymphonyRequest(OverTimeSymphonyRequestModel model,Object key)
        {
            return await _integrationManager.Put<OverTimeSymphonyRequestModel, OverTimeSymphonyRequestModel>(
                        CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                        "OverTimeSymphonyRequest"
                        , model, model.OverTimeRequestId);
        }

        /// <summary>
        /// Takes no arguments and calls the Get overload with only the base address and route,
        /// fetching the model used when adding a new request.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeRequestAddingModel>> GetForAddOverTimeSymphony()
        {
            return await _integrationManager.Get<OverTimeRequestAddingModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/GetForAdd"
                  );
        }

        /// <summary>
        /// Returns the signature detail rows for one overtime request, with the long id passed as a
        /// single value.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<OverTimeSymphonyRequestSignatureDetailModel>>> GetAllSigByOverTimeSymphonyRequest(long id)
        {
            return await _integrationManager.Get<List<OverTimeSymphonyRequestSignatureDetailModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                "OverTimeSymphonyRequest/GetAllByOverTimeSymphonyRequestId"
                , id);
        }

        /// <summary>
        /// Budget details for a section are fetched by sending sectionCode as a named parameter. A
        /// null sectionCode is still added to the dictionary.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<BudgetModel>> GetBudgetDetailsBysectionCode(string sectionCode)
        {
            var parameters = new Dictionary<string, object>
            {
               {"sectionCode",sectionCode }
            };

            return await _integrationManager.Get<BudgetModel>(
                     CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                     "OverTimeSymphonyRequest/GetBudgetDetailsBysectionCode", parameters);
        }

        /// <summary>
        /// Cancels through a Post with a null body, so the id travels only in the parameter
        /// dictionary. The body type argument is OverTimeSymphonyRequestModel even though no body
        /// is sent, and the server replies with a list of EmployeeModel.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeeModel>>> CancelOverTimeSymphonyRequest(long id)
        {
            var parameters = new Dictionary<string, object>
            {
               {"id",id }
            };
            return await _integrationManager.Post<OverTimeSymphonyRequestModel, List<EmployeeModel>>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/CancelRequest", null, parameters);
        }

        /// <summary>
        /// Deletes against the controller's base route, forwarding the object key as is.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveOverTimeSymphonyRequest(Object key)
        {
            return await _integrationManager.Delete<bool>(
                     CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                     "OverTimeSymphonyRequest"
                     , key);
        }

        /// <summary>
        /// The basic salary comes back as a double for the employeeCode, which is passed as a
        /// single value.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<double>> GetEmployeeBasicSalary(int employeeCode)
        {
            return await _integrationManager.Get<double>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequest/GetEmployeeBasicSalary"
                  , employeeCode);
        }

        #endregion

        #region OverTimeSymphonyRequestSignatureController

        /// <summary>
        /// Unlike the new-hire signature search, this returns a plain List rather than a
        /// PagingResult, so no paging data comes back with the rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<OverTimeSymphonyRequestSignatureGridModel>>> GetOverTimeSymphonyRequestSignaturesByUser(global::Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<global::Models.WorkFlow.RequestSearch, List<OverTimeSymphonyRequestSignatureGridModel>>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequestSignature/GetRequestSignaturesByUser"
                  , searchModel);
        }

        /// <summary>
        /// Reads the custom detail model for one signature by long id.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestSigDetailsCustomModel>> GetDetailsOverTimeSymphonyRequestSignature(long id)
        {
            return await _integrationManager.Get<OverTimeSymphonyRequestSigDetailsCustomModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequestSignature/GetDetails"
                  , id);
        }

        /// <summary>
        /// Both id and requestId are nullable ints and are always sent together; either may be null
        /// in the dictionary.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonySigGetForSaveModel>> GetForSaveOverTimeSymphonySignature(int? id,int? requestId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "id",id},
                { "requestId",requestId}
            };
            return await _integrationManager.Get<OverTimeSymphonySigGetForSaveModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "OverTimeSymphonyRequestSignature/GetForSaveSignature", parameters);
        }

        /// <summary>
        /// Posts the signature model and returns the int the server sends back.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveOverTimeSymphonyRequestSignature(OverTimeSymphonyRequestSignatureModel Model)
        {
            return await _integrationManager.Post<OverTimeSymphonyRequestSignatureModel, int>(
                   CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                   "OverTimeSymphonyRequestSignature/SaveSignature"
                   , Model);
        }

        #endregion


        #region CombinedVacationsRequestController

        /// <summary>
        /// Combined vacation search follows the same Post-with-body pattern and returns paged rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetSearchCombinedVacationRequest(global::Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<global::Models.WorkFlow.RequestSearch, PagingResult<ApiCombinedVacationsRequestModel>>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/SearchCombinedVacationRequest"
                  , searchModel);
        }

        /// <summary>
        /// Reads a request by key from the base route. GetCombinedVacationRequestWithOutSigById
        /// returns the same model type but from a separate route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiCombinedVacationsRequestModel>> GetCombinedVacationRequest(Object key)
        {
            return await _integrationManager.Get<ApiCombinedVacationsRequestModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest"
                  , key);
        }

        /// <summary>
        /// Posting to the base route returns a long, which reaches the caller inside the response.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<long>> AddCombinedVacationRequest(ApiCombinedVacationsRequestModel model)
        {
            return await _integrationManager.Post<ApiCombinedVacationsRequestModel, long>(
                   CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                   "CombinedVacationsRequest"
                   , model);
        }

        /// <summary>
        /// Unlike EditOverTimeSymphonyRequest, the key argument itself is what Put receives, so it
        /// must identify the request being edited. The server replies with a long.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<long>> EditCombinedVacationRequest(ApiCombinedVacationsRequestModel model, object key)
        {
            return await _integrationManager.Put<ApiCombinedVacationsRequestModel, long>(
                        CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                        "CombinedVacationsRequest",
                        model, key);
        }

        /// <summary>
        /// Same model type as GetCombinedVacationRequest, but read through the GetWithOutSigById
        /// route with the key forwarded unchanged.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiCombinedVacationsRequestModel>> GetCombinedVacationRequestWithOutSigById(Object key)
        {
            return await _integrationManager.Get<ApiCombinedVacationsRequestModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetWithOutSigById"
                  , key);
        }

        /// <summary>
        /// Deletes a combined vacation request by key on the base route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveCombinedVacationRequest(Object key)
        {
            return await _integrationManager.Delete<bool>(
                    CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                    "CombinedVacationsRequest"
                    , key);
        }

        /// <summary>
        /// Reads request details by long id through the GetDetails route, returning the same model
        /// type as the plain get.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiCombinedVacationsRequestModel>> GetCombinedVacationRequestDetails(long id)
        {
            return await _integrationManager.Get<ApiCombinedVacationsRequestModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetDetails"
                  , id);
        }

        /// <summary>
        /// The id argument is sent under the key unitNumber, not id. All three flags are always
        /// sent, and a null id is still placed in the dictionary.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PrepareVacationRequestModel>> PrepareVacationRequest(long? id, bool showVacationTime, bool addEmployees, bool fromSig)
        {
            var parameters = new Dictionary<string, object>
            {
                { "unitNumber", id},
                { "showVacationTime", showVacationTime },
                {"addEmployees",addEmployees },
                {"fromSig",fromSig }
            };

            return await _integrationManager.Get<PrepareVacationRequestModel>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/PrepareVacationRequest", parameters);
        }

        /// <summary>
        /// Follows the same cancel pattern as the overtime request: a Post with a null body, here
        /// typed as object, with the id in the parameter dictionary. The reply is a boolean rather
        /// than a list of employees.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CancelCombinedVacationRequest(long id)
        {
            var parameters = new Dictionary<string, object>
            {
               {"id",id }
            };
            return await _integrationManager.Post<object, bool>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/CancelRequest", null, parameters);
        }

        /// <summary>
        /// Both dates are turned into strings with _dateTimeFormat before sending, so the server
        /// receives them in that single format. The int result comes from the server.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> GetVacationDayOffAndHoliday(int employeeId, DateTime fromDate, DateTime toDate)
        {
            var toDateString = toDate.ToString(_dateTimeFormat);
            var fromDateString = fromDate.ToString(_dateTimeFormat);
            var parameters = new Dictionary<string, object>
            {
                { "employeeId", employeeId},
                { "fromDate", fromDateString },
                {"toDate",toDateString }
            };

            return await _integrationManager.Get<int>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetVacationDayOffAndHoliday", parameters);
        }

        /// <summary>
        /// year is nullable and is still sent when null; employeeId is always present.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<VacationConsumptionDto>> GetVacationConsumption(int employeeId,int? year)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId", employeeId},
                { "year", year }
            };

            return await _integrationManager.Get<VacationConsumptionDto>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetVacationConsumption", parameters);
        }

        /// <summary>
        /// Unlike GetVacationDayOffAndHoliday, the three DateTime values go into the dictionary as
        /// DateTime objects rather than being formatted with _dateTimeFormat, so their text form is
        /// left to _integrationManager.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeVacationBalanceByType>> GetEmployeeVacationBalanceByType(int employeeCode, DateTime requestDate, DateTime minFromDate, DateTime maxToDate, int vacationCode)
        {
            var parameters = new Dictionary<string, object>
               {
                    {"employeeCode", employeeCode},
                    {"requestDate", requestDate},
                    {"minFromDate", minFromDate},
                    {"maxToDate", maxToDate},
                    {"vacationCode", vacationCode}
               };

            return await _integrationManager.Get<ApiEmployeeVacationBalanceByType>(
                  CurrentUser.Client.GetApiByKey(ClientApi.StaffApp),
                  "CombinedVacationsRequest/GetEmployeeVacationBalanceByType", parameters);
        }

        #endregion
    }
}
