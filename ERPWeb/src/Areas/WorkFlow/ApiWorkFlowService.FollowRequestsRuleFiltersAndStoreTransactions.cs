/*
 * Async client methods that forward workflow, attendance, request-follow-up, store-transaction and
 * setup operations to a remote Web API. Every method resolves the WebApiV1 base address from the
 * current user's client and builds a route from an ApiActions constant or a literal controller
 * name, with an optional action suffix. It then makes one Get, Post, Put or Delete call through
 * the shared _integrationManager and returns that WebApiResponse unchanged. The methods hold no
 * state between calls and need no call order, but each one reads CommonHelper.CurrentUser, so it
 * needs a current user whose client can resolve the WebApiV1 key.
 */
using Models.Attendance;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Api;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {

        #region Time Check In Out Pure Data

        /// <summary>
        /// Loads raw check-in/out rows for one employee and section within an optional date range,
        /// using a GET with a name/value dictionary of arguments.
        /// </summary>
        public async Task<WebApiResponse<List<TimeCheckInOutPureDataModel>>> GetSearchChangeInOutAttendance(string sectionCode, int employeeCode, DateTime? srchFromDate, DateTime? srchToDate)
        {
            // Both date strings start as null so that a missing bound is sent as a null entry in
            // the dictionary, not as a formatted DateTime.MinValue or an empty string.
            string strFromDate = null;
            string strToDate = null;

            // Each date is formatted with the shared _dateTimeFormat, so the text sent matches
            // whatever pattern that field holds. For example, with "yyyy-MM-dd" a value of 1 March
            // 2024 becomes "2024-03-01".
            if (srchFromDate.HasValue) strFromDate = srchFromDate.Value.ToString(_dateTimeFormat);

            if (srchToDate.HasValue) strToDate = srchToDate.Value.ToString(_dateTimeFormat);


            // The keys spell the argument names handed to Get, so renaming a key changes what the
            // remote action receives for that value.
            Dictionary<string, object> dict = new Dictionary<string, object>()
            {
                { "employeeCode",employeeCode},
                { "sectionCode",sectionCode},
                { "srchFromDate",strFromDate},
                { "srchToDate",strToDate},
            };

            // Uses a literal controller name, "ChangeInOutAttendance", instead of an ApiActions
            // constant, so renaming that controller means editing this string and the one in the
            // update method.
            return await _integrationManager.Get<List<TimeCheckInOutPureDataModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"ChangeInOutAttendance/GetTimeCheckInOutPureData", dict);
        }
        /// <summary>
        /// Sends the whole edited list in one POST body. The bool result comes from the remote
        /// action and does not say which rows changed.
        /// </summary>
        public async Task<WebApiResponse<bool>> UpdateTimeCheckInOutPureData(List<TimeCheckInOutPureDataModel> listModel)
        {
            return await _integrationManager.Post<List<TimeCheckInOutPureDataModel>, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"ChangeInOutAttendance/UpdateTimeCheckInOutPureData", listModel);
        }
        #endregion

        #region FingerAreaEmployeeRequest

        /// <summary>
        /// Calls GetPrepareForSignatureSave on the FingerAreaEmployeeRequest controller.
        /// GetSalaryAdvanceRequest below uses the same action name on the FollowRequest controller,
        /// so the two are told apart only by the controller segment.
        /// </summary>
        public async Task<WebApiResponse<PrepareForFingerAreaEmployeeSignatureSaveModel>> GetFingerAreaEmployeeRequest(object key)
        {
            return await _integrationManager.Get<PrepareForFingerAreaEmployeeSignatureSaveModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FingerAreaEmployeeRequest}/GetPrepareForSignatureSave", key);
        }
        #endregion

        #region follow request visa
        /// <summary>
        /// The search runs as a POST because the whole EmployeeFollowRequestSearch object travels
        /// as the body. The same search type feeds the visa, air ticket and salary advance
        /// searches, and each one targets a different action.
        /// </summary>
        public async Task<WebApiResponse<List<FollowRequestVisaOutPutGridModel>>> GetSearchEmployeeVisa(EmployeeFollowRequestSearch searchModel)
        {
            return await _integrationManager.Post<EmployeeFollowRequestSearch, List<FollowRequestVisaOutPutGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetFollowRequestVisaSearch", searchModel);
        }

        #endregion
        #region follow request AirTicket
        /// <summary>
        /// Same request shape as the visa search, but the result rows are air ticket grid models
        /// read from GetFollowRequestAirTicketSearch.
        /// </summary>
        public async Task<WebApiResponse<List<FollowRequestAirTicketOutPutGridModel>>> GetSearchEmployeeAirTicket(EmployeeFollowRequestSearch searchModel)
        {
            return await _integrationManager.Post<EmployeeFollowRequestSearch, List<FollowRequestAirTicketOutPutGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetFollowRequestAirTicketSearch", searchModel);
        }
        #endregion

        #region SalaryAdvanceRequest
        /// <summary>
        /// Same request shape as the other follow-request searches, with results deserialised as
        /// salary advance grid rows.
        /// </summary>
        public async Task<WebApiResponse<List<FollowRequestSalaryAdvanceOutPutGridModel>>> GetSearchEmployeeSalaryAdvance(EmployeeFollowRequestSearch searchModel)
        {
            return await _integrationManager.Post<EmployeeFollowRequestSearch, List<FollowRequestSalaryAdvanceOutPutGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetFollowRequestSalaryAdvanceSearch", searchModel);
        }
        #endregion


        #region FollowRequest

        /// <summary>
        /// Unlike the employee-specific searches above, this returns a PagingResult, so the search
        /// model carries the paging values and the response holds one page, not the full list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FollowRequestOutPutGridModel>>> GetSearchFollowRequest(FollowRequestSearch searchModel)
        {
            return await _integrationManager.Post<FollowRequestSearch, PagingResult<FollowRequestOutPutGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetFollowRequestSearch", searchModel);
        }

        /// <summary>
        /// Reads a single follow request from the bare controller route, with the key passed as the
        /// identifier argument to Get.
        /// </summary>
        public async Task<WebApiResponse<FollowRequestModel>> GetFollowRequest(object key)
        {
            return await _integrationManager.Get<FollowRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}", key);
        }

        /// <summary>
        /// Posts to the bare controller route and returns the stored model as the API sends it
        /// back, which may carry values the server assigned.
        /// </summary>
        public async Task<WebApiResponse<FollowRequestModel>> AddFollowRequest(FollowRequestModel model)
        {
            return await _integrationManager.Post<FollowRequestModel, FollowRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.FollowRequest, model);
        }

        /// <summary>
        /// The identifier sent with the PUT is model.FollowRequestCode, not the key argument, so
        /// callers must set FollowRequestCode on the model before calling.
        /// </summary>
        public async Task<WebApiResponse<FollowRequestModel>> EditFollowRequest(FollowRequestModel model, object key)
        {
            return await _integrationManager.Put<FollowRequestModel, FollowRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.FollowRequest, model, model.FollowRequestCode);
        }

        /// <summary>
        /// Deletes by key on the bare controller route. The bool is the API's own success flag, so
        /// a false result comes back as a normal response, not as an exception here.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFollowRequest(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.FollowRequest, key);
        }

        /// <summary>
        /// A separate action from RemoveFollowRequest, and it returns an int from the API, not a
        /// bool. The follow request code is the identifier argument to Delete.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteResignationRequestFromFollowRequest(int followRequestCode)
        {
            return await _integrationManager.Delete<int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/DeleteResignationRequestFromFollowRequest", followRequestCode);
        }
        /// <summary>
        /// Creates the visa child record for a follow request through its own action. The int
        /// returned is whatever the remote action yields, passed through unchanged.
        /// </summary>
        public async Task<WebApiResponse<int>> AddFollowRequestVisa(FollowRequestVisaModel model)
        {
            return await _integrationManager.Post<FollowRequestVisaModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/AddFollowRequestVisa", model);
        }
        /// <summary>
        /// Creates the air ticket child record; apart from the model type and the action suffix, it
        /// works the same way as AddFollowRequestVisa.
        /// </summary>
        public async Task<WebApiResponse<int>> AddFollowRequestAirTicket(FollowRequestAirTicketModel model)
        {
            return await _integrationManager.Post<FollowRequestAirTicketModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/AddFollowRequestAirTicket", model);
        }
        /// <summary>
        /// Creates the salary advance child record; it has the same shape as the visa and air
        /// ticket adds.
        /// </summary>
        public async Task<WebApiResponse<int>> AddFollowRequestSalaryAdvance(FollowRequestSalaryAdvanceModel model)
        {
            return await _integrationManager.Post<FollowRequestSalaryAdvanceModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/AddFollowRequestSalaryAdvance", model);
        }

        /// <summary>
        /// Closing is sent as a POST of a dedicated CloseFollowRequestModel, not as an edit of the
        /// follow request, and the API returns an int result.
        /// </summary>
        public async Task<WebApiResponse<int>> CloseFollowRequest(CloseFollowRequestModel model)
        {
            return await _integrationManager.Post<CloseFollowRequestModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/CloseFollowRequest", model);
        }


        /// <summary>
        /// Despite its name, this hits the FollowRequest controller's GetPrepareForSignatureSave
        /// action and returns the data a signature screen needs before saving.
        /// </summary>
        public async Task<WebApiResponse<PrepareForSalaryAdvanceSignatureSaveModel>> GetSalaryAdvanceRequest(object key)
        {
            return await _integrationManager.Get<PrepareForSalaryAdvanceSignatureSaveModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetPrepareForSignatureSave", key);
        }

        /// <summary>
        /// Returns the signature rows for one master request through the FollowRequest controller,
        /// typed as ApiMasterRequestsSignatureModel.
        /// </summary>
        public async Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetSalaryAdvanceRequestsSignatures(int id)
        {
            return await _integrationManager.Get<List<ApiMasterRequestsSignatureModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.FollowRequest}/GetMasterRequestsSignatures", id);
        }


        #endregion

        #region RequestTypeClosingException

        /// <summary>
        /// Reads one closing-exception record by key from the bare RequestTypeClosingException
        /// route.
        /// </summary>
        public async Task<WebApiResponse<RequestTypeClosingExceptionModel>> GetRequestTypeClosingException(object key)
        {
            return await _integrationManager.Get<RequestTypeClosingExceptionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.RequestTypeClosingException, key);
        }

        /// <summary>
        /// The generic body type is QuickSearchModel, but a RequestSearch is passed. This compiles
        /// only because RequestSearch converts implicitly to QuickSearchModel, so the body is
        /// serialised as declared for that type.
        /// </summary>
        public async Task<WebApiResponse<List<RequestTypeClosingExceptionModel>>> GetRequestTypeClosingException_Read(RequestSearch search)
        {
            return await _integrationManager.Post<Models.Base.QuickSearchModel, List<RequestTypeClosingExceptionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.RequestTypeClosingException}/GetRequestTypeClosingExceptionSearch", search);
        }

        /// <summary>
        /// Adds closing exceptions as one list DTO in a single POST and gets the DTO back from the
        /// API.
        /// </summary>
        public async Task<WebApiResponse<RequestTypeClosingExceptionListModelDto>> AddRequestTypeClosingException(RequestTypeClosingExceptionListModelDto dto)
        {
            return await _integrationManager.Post<RequestTypeClosingExceptionListModelDto, RequestTypeClosingExceptionListModelDto>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.RequestTypeClosingException, dto);
        }

        /// <summary>
        /// Deletes a closing exception by key and passes through the API's bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRequestTypeClosingException(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.RequestTypeClosingException, key);
        }


        #endregion

        #region EmployeeRuleFilter

        /// <summary>
        /// Gets all rule filters from the bare controller route, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRuleFilterModel>>> GetEmployeeRuleFilterList()
        {
            return await _integrationManager.Get<IList<EmployeeRuleFilterModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.EmployeeRuleFilter);
        }

        /// <summary>
        /// Same model type as the full list, but it reads the GetEmployeeRuleFilterDropDown action,
        /// so the rows returned may hold only what a drop-down needs.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRuleFilterModel>>> GetEmployeeRuleFilterDropDown()
        {
            return await _integrationManager.Get<IList<EmployeeRuleFilterModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.EmployeeRuleFilter}/GetEmployeeRuleFilterDropDown");
        }

        /// <summary>
        /// Runs the grid search as a POST with the QuickSearchModel as the body.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeRuleFilterModel>>> EmployeeRuleFilter_Read(Models.Base.QuickSearchModel search)
        {
            return await _integrationManager.Post<Models.Base.QuickSearchModel, List<EmployeeRuleFilterModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.EmployeeRuleFilter}/GetEmployeeRuleFilterSearch", search);
        }

        /// <summary>
        /// Reads one rule filter by key from the bare controller route.
        /// </summary>
        public async Task<WebApiResponse<EmployeeRuleFilterModel>> GetEmployeeRuleFilter(object key)
        {
            return await _integrationManager.Get<EmployeeRuleFilterModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.EmployeeRuleFilter, key);
        }

        /// <summary>
        /// Creates a rule filter and returns the model as stored by the API.
        /// </summary>
        public async Task<WebApiResponse<EmployeeRuleFilterModel>> AddEmployeeRuleFilter(EmployeeRuleFilterModel model)
        {
            return await _integrationManager.Post<EmployeeRuleFilterModel, EmployeeRuleFilterModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.EmployeeRuleFilter, model);
        }

        /// <summary>
        /// The PUT identifier comes from model.EmployeeRuleFilterId, not from key, so the model's
        /// id must be set for the right row to be updated.
        /// </summary>
        public async Task<WebApiResponse<EmployeeRuleFilterModel>> EditEmployeeRuleFilter(EmployeeRuleFilterModel model, object key)
        {
            return await _integrationManager.Put<EmployeeRuleFilterModel, EmployeeRuleFilterModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.EmployeeRuleFilter, model, model.EmployeeRuleFilterId);
        }

        /// <summary>
        /// Deletes a rule filter by key and returns the API's bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEmployeeRuleFilter(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.EmployeeRuleFilter, key);
        }
        #endregion

        #region Change request signatures

        /// <summary>
        /// Takes ten filters as separate arguments and packs them into one
        /// ChangeRequestsSignaturesSearchModel, so they reach the API as a single POST body.
        /// </summary>
        public async Task<WebApiResponse<List<ChangeRequestsSignaturesModel>>> GetRequestSignatures(
            int? srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode,
            int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate)
        {
            // Nullable filters stay null when the caller gives no value, and the API receives null
            // for them. notActiveEmpsCheckBox is a plain bool, so it is always sent as true or
            // false.
            var DTO = new ChangeRequestsSignaturesSearchModel
            {
                srchRequestTypeCode = srchRequestTypeCode,
                srchTurn = srchTurn,
                srchUserCode = srchUserCode,
                srchEmployeeCode = srchEmployeeCode,
                srchDepartmentCode = srchDepartmentCode,
                srchGeneralTypeCode = srchGeneralTypeCode,
                notActiveEmpsCheckBox = notActiveEmpsCheckBox,
                country = country,
                srchFromDate = srchFromDate,
                srchToDate = srchToDate

            };

            return await _integrationManager.Post<ChangeRequestsSignaturesSearchModel, List<ChangeRequestsSignaturesModel>>
                (ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1), $"{ApiActions.ChangeRequestsSignatures}/GetRequestSignatures", DTO);
        }


        /// <summary>
        /// Reuses the search model type as the save payload. Here it carries the edited signature
        /// list plus the type code, delegated user, changer and change date, and the search filters
        /// stay at their defaults.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            // requestTypecode is a different property from the srchRequestTypeCode set in the
            // search, so the save and search paths fill separate fields of the same model.
            var DTO = new ChangeRequestsSignaturesSearchModel
            {
                lstRequestSignatures = lstRequestSignatures,
                requestTypecode = requestTypeCode,
                delegatedUserCode = delegatedUserCode,
                changedBy = changedBy,
                changeDate = changeDate
            };

            return await _integrationManager.Post<ChangeRequestsSignaturesSearchModel, int>
                (ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1), $"{ApiActions.ChangeRequestsSignatures}/SaveRequestSignatures", DTO);
        }

        /// <summary>
        /// Sends only the signature list and the request type code. Every other property of the
        /// model keeps its default value in the body the API receives.
        /// </summary>
        public async Task<WebApiResponse<int>> RefuseResignedEmpRequests(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int requestTypeCode)
        {
            var DTO = new ChangeRequestsSignaturesSearchModel
            {
                lstRequestSignatures = lstRequestSignatures,
                requestTypecode = requestTypeCode,

            };

            return await _integrationManager.Post<ChangeRequestsSignaturesSearchModel, int>
                (ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1), $"{ApiActions.ChangeRequestsSignatures}/RefuseResignedEmpRequests", DTO);
        }

        #endregion

        #region StoreTransactionRequest

        /// <summary>
        /// Pages through store transaction requests with a POST of the RequestSearch, receiving a
        /// PagingResult of master request models.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetStoreTransactionRequestSearch(RequestSearch search)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.StoreTransactionRequest}/GetAllSearch", search);
        }

        /// <summary>
        /// Reads one store transaction request by id from the bare controller route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestById(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.StoreTransactionRequest}", id);
        }
        /// <summary>
        /// Same return type as GetStoreTransactionRequestById, but it calls the GetDetails action.
        /// The two may fill different parts of the model.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.StoreTransactionRequest}/GetDetails", id);
        }

        /// <summary>
        /// Creates a request and returns an int from the API, not the stored model as the
        /// follow-request and rule-filter adds do.
        /// </summary>
        public async Task<WebApiResponse<int>> AddStoreTransactionRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.StoreTransactionRequest, model);
        }

        /// <summary>
        /// Unlike the other edits in this class, Put is called with no separate identifier, so the
        /// API must find the record from the model body itself.
        /// </summary>
        public async Task<WebApiResponse<int>> EditStoreTransactionRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.StoreTransactionRequest, model);
        }

        /// <summary>
        /// Deletes by integer id and returns the API's int result.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteStoreTransactionRequest(int id)
        {
            return await _integrationManager.Delete<int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.StoreTransactionRequest, id);
        }

        /// <summary>
        /// Returns the signature rows for a request as MasterRequestsSignatureModel. The
        /// FollowRequest counterpart uses ApiMasterRequestsSignatureModel instead.
        /// </summary>
        public async Task<WebApiResponse<List<MasterRequestsSignatureModel>>> GetStoreTransactionRequestsSignatures(int id)
        {
            return await _integrationManager.Get<List<MasterRequestsSignatureModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.StoreTransactionRequest}/GetMasterRequestsSignatures", id);
        }

        /// <summary>
        /// Uses GetWithOutSigById to read a request through a separate action from
        /// GetStoreTransactionRequestById.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestWithOutSigById(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.StoreTransactionRequest}/GetWithOutSigById", id);
        }
        /// <summary>
        /// Posts the bare master request code as the whole request body, so the action must read an
        /// int from the body, not from the route.
        /// </summary>
        public async Task<WebApiResponse<int>> CloseStoreTransactionRequest(int MasterRequestCode)
        {
            return await _integrationManager.Post<int, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1), $"{ApiActions.StoreTransactionRequest}/CloseRequest", MasterRequestCode);
        }
        /// <summary>
        /// Post takes one body, so the signature and the edited detail lines are wrapped in one
        /// ApiStoreTransactionRequestsSearchModel and saved together in a single call.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveStoreUserSignature(ApiMasterRequestsSignatureModel signatureModel, List<StoreTransactionRequestsDetailsModel> detailsModel)
        {
            // The property names MasterRequestSigntaureDto and StoreTransactionRequestsDetailsDto
            // are the model's own, and they set the names the values are sent under.
            ApiStoreTransactionRequestsSearchModel apiModel = new ApiStoreTransactionRequestsSearchModel
            {
                MasterRequestSigntaureDto = signatureModel,
                StoreTransactionRequestsDetailsDto = detailsModel
            };
            return await _integrationManager.Post<ApiStoreTransactionRequestsSearchModel, int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
                $"{ApiActions.StoreTransactionRequest}/SaveStoreUserSignature", apiModel);
        }

        #endregion

        #region OnboardingChecklistType

        /// <summary>
        /// Gets every onboarding checklist type as list models from the bare controller route.
        /// </summary>
        public async Task<WebApiResponse<IList<OnboardingChecklistTypeListModel>>> GetOnboardingChecklistTypeList()
        {
            return await _integrationManager.Get<IList<OnboardingChecklistTypeListModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.OnboardingChecklistType);
        }

        /// <summary>
        /// Runs the grid search as a POST of a QuickSearchModel, with results typed as grid models,
        /// not list models.
        /// </summary>
        public async Task<WebApiResponse<List<OnboardingChecklistTypeGridModel>>> OnboardingChecklistType_Read(Models.Base.QuickSearchModel search)
        {
            return await _integrationManager.Post<Models.Base.QuickSearchModel, List<OnboardingChecklistTypeGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            $"{ApiActions.OnboardingChecklistType}/GetOnboardingChecklistTypeSearch", search);
        }

        /// <summary>
        /// Reads one checklist type by key.
        /// </summary>
        public async Task<WebApiResponse<OnboardingChecklistTypeModel>> GetOnboardingChecklistType(object key)
        {
            return await _integrationManager.Get<OnboardingChecklistTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.OnboardingChecklistType, key);
        }

        /// <summary>
        /// Creates a checklist type and returns the model as stored by the API.
        /// </summary>
        public async Task<WebApiResponse<OnboardingChecklistTypeModel>> AddOnboardingChecklistType(OnboardingChecklistTypeModel model)
        {
            return await _integrationManager.Post<OnboardingChecklistTypeModel, OnboardingChecklistTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.WebApiV1),
            ApiActions.OnboardingChecklistType, model);
        }

        #endregion

    }
}
