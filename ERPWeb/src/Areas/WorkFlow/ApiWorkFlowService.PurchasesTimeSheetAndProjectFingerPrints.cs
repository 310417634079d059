/*
 * Forwards workflow and attendance operations to a remote workflow Web API and hands its typed
 * replies back to callers unchanged. It covers reimbursement, purchases, timesheet and
 * consolidated purchases requests, shared workflow lookups, project fingerprint check-ins and
 * check-outs, and finger area points. Every method resolves the base address from the current
 * user's client under ClientApi.DALTATOWfAPIBaseUrl, names a route, and makes one Get, Post, Put
 * or Delete call on the class's _integrationManager. The result arrives wrapped in
 * WebApiResponse<T>. No state is kept between calls and no call order is required here, so each
 * method stands alone.
 */
using Models.Attendance;
using Models.Common;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Posts a new reimbursement request to the "ReimbursementRequest" route and returns the
        /// server's post response model.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddReimbursementRequest(ApiMasterRequestsModel model)
        {
            // The base address is looked up on each call rather than cached, so it follows
            // whichever client the current user belongs to at that moment.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>
                (Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest",
                model,
                true, true, false, null, false);
        }
        /// <summary>
        /// Updates a reimbursement request with a Put on the same route, using
        /// model.MasterRequestCode as the resource key, so that code must already be set on the
        /// model.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditReimbursementRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest",
                model,
                model.MasterRequestCode,
                true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a reimbursement request by the given key; the boolean in the response is the
        /// server's reply.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveReimbursementRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Fetches a reimbursement request from the "GetDetails" sub-route by integer id, which is
        /// a separate endpoint from the plain key lookup routes.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetReimbursementRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest/GetDetails",
                id,
                true, true, false, null, false);
        }
        /// <summary>
        /// Reads a reimbursement request through the "GetWithOutSigById" sub-route, passing the
        /// caller's key as given.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetReimbursementWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest/GetWithOutSigById",
                key,
                true, true, false, null, false);
        }

        /// <summary>
        /// Loads the reimbursement data returned by "GetDetailCustomForSave" for one request,
        /// sending the id as a named parameter.
        /// </summary>
        public async Task<WebApiResponse<ReimbursementReqtCustomDetailsSignModel>> GetReimbursementDetailsForSignByReqId(int requestId)
        {
            // The dictionary key "requestId" must match the parameter name the remote endpoint
            // expects, or the value will not bind.
            var dic = new Dictionary<string, object>() {  { "requestId", requestId } };
            return await _integrationManager.Get<ReimbursementReqtCustomDetailsSignModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ReimbursementRequest/GetDetailCustomForSave",
                dic,
                true, true, false, null, false);
        }
        //PurchasesRequest
        public async Task<WebApiResponse<PagingResult<Models.WorkFlow.PurchasesRequestOutPutGridModel>>> GetSearchPurchasesRequest(RequestSearch searchModel)
        {
            // Runs the purchases request search as a Post, because the RequestSearch criteria go
            // in the body, and gets back one page of grid rows.
            return await _integrationManager.Post<RequestSearch, PagingResult<Models.WorkFlow.PurchasesRequestOutPutGridModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest/SearchPurchasesRequest",
                searchModel,
                true, true, false, null, false);
        }
        /// <summary>
        /// Reads one purchases request by key from the base "PurchasesRequest" route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Creates a purchases request by posting the master request model and returns the server's
        /// post response.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddPurchasesRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>
                (Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest",
                model,
                true, true, false, null, false);
        }
        /// <summary>
        /// Updates a purchases request; as with the other edits here, the Put key is
        /// model.MasterRequestCode.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditPurchasesRequest(ApiMasterRequestsModel model, object key)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest",
                model,
                model.MasterRequestCode,
                true, true, false, null, false);
        }
        /// <summary>
        /// Fetches a purchases request through the "GetWithOutSigById" sub-route by key.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest/GetWithOutSigById",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a purchases request by key and returns the server's boolean result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePurchasesRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Fetches a purchases request from the "GetDetails" sub-route by integer id.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest/GetDetails",
                id,
                true, true, false, null, false);
        }
        /// <summary>
        /// Lists the purchases requests that the "GetNotConslidatedPurchasesRequests" endpoint
        /// returns for an optional consolidated request code.
        /// </summary>
        public async Task<WebApiResponse<IList<PurchasesRequestModel>>> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            // The code is nullable and goes into the dictionary as it is, so a null value is
            // passed on to the integration call without any check here.
            var dic = new Dictionary<string, object>() {  { "conslidatedPurchasesRequestCode", conslidatedPurchasesRequestCode } };
            return await _integrationManager.Get<IList<PurchasesRequestModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest/GetNotConslidatedPurchasesRequests",
                dic,
                true, true, false, null, false);
        }
        /// <summary>
        /// Requests summary detail rows for several purchases requests in a single call.
        /// </summary>
        public async Task<WebApiResponse<IList<PurchasesRequestDetailsModel>>> GetSummaryDetailsOfPurchasesRequests(List<int> purchasesRequestCodes)
        {
            // The codes are joined into one comma-separated value: for the codes 3, 7 and 12 the
            // parameter becomes "3,7,12". A null list throws from Select before any request is
            // sent.
            var dic = new Dictionary<string, object>() { { "purchasesRequestCodes", string.Join(",", purchasesRequestCodes.Select(_ => _.ToString()).ToArray()) } };
            return await _integrationManager.Get<IList<PurchasesRequestDetailsModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "PurchasesRequest/GetSummaryDetailsOfPurchasesRequests",
                dic,
                true, true, false, null, false);
        }



        //Time sheet 
        public async Task<WebApiResponse<PagingResult<Models.WorkFlow.TimeSheetRequestDetailOutPutGridModel>>> GetSearchTimeSheetRequest(RequestSearch searchModel)
        {
            // Searches timesheet requests with a Post of the search criteria and returns one page
            // of timesheet grid rows.
            return await _integrationManager.Post<RequestSearch, PagingResult<Models.WorkFlow.TimeSheetRequestDetailOutPutGridModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "TimeSheetRequest/SearchTimeSheetRequest",
                searchModel,
                true, true, false, null, false);
        }
        /// <summary>
        /// Reads one timesheet request by key from the base "TimeSheetRequest" route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTimeSheetRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "TimeSheetRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Creates a timesheet request by posting the master request model.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddTimeSheetRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>
                (Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                 "TimeSheetRequest",
                 model,
                 true, true, false, null, false);
        }
        /// <summary>
        /// Updates a timesheet request with a Put keyed by model.MasterRequestCode, so the model
        /// must carry the code of the request being edited.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditTimeSheetRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "TimeSheetRequest",
                model,
                model.MasterRequestCode,
                true, true, false, null, false);
        }

        /// <summary>
        /// Deletes a timesheet request by key and returns the server's boolean reply.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTimeSheetRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                    "TimeSheetRequest",
                    key,
                    true, true, false, null, false);
        }
        /// <summary>
        /// Fetches a timesheet request from the "GetDetails" sub-route by integer id.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTimeSheetRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                    "TimeSheetRequest/GetDetails",
                    id,
                    true, true, false, null, false);
        }

        /// <summary>
        /// Reads a timesheet request through the "GetWithOutSigById" sub-route by key.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTimeSheetWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "TimeSheetRequest/GetWithOutSigById",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Loads the data that "TimeSheetRequest/GetRelatedDataForSave" returns for one employee,
        /// sent as the named parameter "employeeCode".
        /// </summary>
        public async Task<WebApiResponse<TimeSheetRequestRelatedDataForSaveModel>> GetTimeSheetReqRelatedDataForSave(int employeeCode)
        {
            var dic = new Dictionary<string, object>() {  { "employeeCode", employeeCode } };
            return await _integrationManager.Get<TimeSheetRequestRelatedDataForSaveModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "TimeSheetRequest/GetRelatedDataForSave",
                dic,
                true, true, false, null, false);
        }

        //ConslidatedPurchasesRequest
        public async Task<WebApiResponse<PagingResult<Models.WorkFlow.ConslidatedPurchasesRequestOutPutGridModel>>> GetSearchConslidatedPurchasesRequest(RequestSearch searchModel)
        {
            // Searches consolidated purchases requests with a Post of the criteria and returns one
            // page of grid rows.
            return await _integrationManager.Post<RequestSearch, PagingResult<Models.WorkFlow.ConslidatedPurchasesRequestOutPutGridModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest/SearchConslidatedPurchasesRequest",
                searchModel,
                true, true, false, null, false);
        }
        /// <summary>
        /// Reads one consolidated purchases request by key from the base route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Creates a consolidated purchases request by posting the master request model.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddConslidatedPurchasesRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>
                (Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest",
                model,
                true, true, false, null, false);
        }
        /// <summary>
        /// Updates a consolidated purchases request with a Put keyed by model.MasterRequestCode.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditConslidatedPurchasesRequest(ApiMasterRequestsModel model, object key)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest",
                model,
                model.MasterRequestCode,
                true, true, false, null, false);
        }
        /// <summary>
        /// Reads a consolidated purchases request through the "GetWithOutSigById" sub-route by key.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest/GetWithOutSigById",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a consolidated purchases request by key and returns the server's boolean reply.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveConslidatedPurchasesRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Fetches a consolidated purchases request from the "GetDetails" sub-route by integer id.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest/GetDetails",
                id,
                true, true, false, null, false);
        }
        /// <summary>
        /// Lists the master requests that the "GetConslidatedPurchasesRequests" endpoint returns
        /// for an optional consolidated request code.
        /// </summary>
        public async Task<WebApiResponse<List<MasterRequestsModel>>> GetConslidatedPurchasesRequests(int? constConslidatedPurchasesRequestCode)
        {
            // The parameter is sent under the name "conslidatedPurchasesRequestCode", not under
            // the method argument's own name, because that is the name the endpoint receives.
            var dic = new Dictionary<string, object>() {  { "conslidatedPurchasesRequestCode", constConslidatedPurchasesRequestCode } };
            return await _integrationManager.Get<List<MasterRequestsModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest/GetConslidatedPurchasesRequests",
                dic,
                true, true, false, null, false);
        }

        /// <summary>
        /// Asks the server whether a consolidated purchases request has a purchases order; the
        /// answer comes back as the boolean in the response.
        /// </summary>
        public async Task<WebApiResponse<bool>> GetHasPurchasesOrderForConslidatedPurchasesRequest(int conslidatedPurchasesRequestCode)
        {
            var dic = new Dictionary<string, object>() {  { "conslidatedPurchasesRequestCode", conslidatedPurchasesRequestCode } };
            return await _integrationManager.Get<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "ConslidatedPurchasesRequest/GetHasPurchasesOrderForConslidatedPurchasesRequest",
                dic,
                true, true, false, null, false);
        }

        /// <summary>
        /// Resolves master request numbers for several request codes in one call to the shared
        /// "WfCommon" controller.
        /// </summary>
        public async Task<WebApiResponse<List<MasterRequestsModel>>> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes)
        {
            // string.Join over the integers gives comma-separated text, so the codes 5 and 9
            // become "5,9"; a null list throws before the call is made.
            var dic = new Dictionary<string, object>() {  { "masterRequestCodes", string.Join(",", masterRequestCodes.Select(_=> _)) } };
            return await _integrationManager.Get<List<MasterRequestsModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "WfCommon/GetMasterRequestNumbersByIdz",
                dic,
                true, true, false, null, false);
        }

        /// <summary>
        /// Looks up one employee on the "WfCommon/GetEmployeeByUserType" endpoint from an employee
        /// type, a user type and an optional user id.
        /// </summary>
        public async Task<WebApiResponse<EmployeeModel>> GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId)
        {
            // All three values are sent as named parameters; employeeTypeId and userId may be null
            // and are passed through without checks.
            var dic = new Dictionary<string, object>() {
                { "employeeTypeId", employeeTypeId },
                { "userType", userType },
                { "userId", userId }
            };
            return await _integrationManager.Get<EmployeeModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "WfCommon/GetEmployeeByUserType",
                dic,
                true, true, false, null, false);
        }

        /// <summary>
        /// Searches project fingerprint in and out records with a Post of the search criteria; rows
        /// come back as EmployeeFingerAreaPointModel pages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetFingerPrintInOutProject(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<EmployeeFingerAreaPointModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerPrintInOutProject/GetFingerPrintInOutProject",
                searchModel,
                true, true, false, null, false);
        }

        /// <summary>
        /// Posts a project check-in record and returns the integer the server sends back.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveFingerPrintInProject(FingerPrintInProjectModel model)
        {
            return await _integrationManager.Post<FingerPrintInProjectModel, int>(
                  Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerPrintInOutProject/SaveFingerPrintInProject",
                model,
                true, true, false, null, false);
        }
        /// <summary>
        /// Posts a project check-out record and returns the server's integer result.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveFingerPrintOutProject(FingerPrintOutProjectModel model)
        {
            return await _integrationManager.Post<FingerPrintOutProjectModel, int>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
               "FingerPrintInOutProject/SaveFingerPrintOutProject",
               model,
               true, true, false, null, false);
        }

        /// <summary>
        /// Sends a check-out model to the "ValidateFingerPrintInOut" route and returns the integer
        /// result; this call saves nothing on this side.
        /// </summary>
        public async Task<WebApiResponse<int>> ValidateFingerPrintInOut(FingerPrintOutProjectModel model)
        {
            return await _integrationManager.Post<FingerPrintOutProjectModel, int>(
                 Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
              "FingerPrintInOutProject/ValidateFingerPrintInOut",
              model,
              true, true, false, null, false);
        }
        /// <summary>
        /// Reads one project fingerprint record by key from the base "FingerPrintInOutProject"
        /// route.
        /// </summary>
        public async Task<WebApiResponse<FingerPrintInProjectModel>> GetFingerPrintInProject(object key)
        {
            return await _integrationManager.Get<FingerPrintInProjectModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerPrintInOutProject",
                key,
                true, true, false, null, false);
        }

        /// <summary>
        /// Triggers the payroll sync with a Get that carries no key or parameters and returns the
        /// integer the server replies with.
        /// </summary>
        public async Task<WebApiResponse<int>> SyncTimeCheckInOutToPayroll()
        {
            return await _integrationManager.Get<int>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
               "FingerPrintInOutProject/SyncTimeCheckInOutToPayroll",
               true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a project fingerprint record by key and returns the server's boolean reply.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFingerPrintInProject(object key)
        {
            return await _integrationManager.Delete<bool>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerPrintInOutProject",
                key,
                true, true, false, null, false);
        }
        /// <summary>
        /// Searches employee finger area points with a Post of the dedicated area search model and
        /// returns one page of results.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearch searchModel)
        {
            return await _integrationManager.Post<EmployeeFingerAreaPointSearch, PagingResult<EmployeeFingerAreaPointModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerArea/GetEmployeeFingerAreaPoint",
                searchModel,
                true, true, false, null, false);
        }

        /// <summary>
        /// Searches fingerprints recorded outside their area with a Post of the generic search
        /// criteria.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetEmployeeFingerPrintOutSideArea(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<EmployeeFingerAreaPointModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerArea/GetEmployeeFingerPrintOutSideArea",
                searchModel,
                true, true, false, null, false);
        }

        /// <summary>
        /// Updates one outside-area fingerprint with a Put keyed by model.EmployeeCode and returns
        /// the updated model from the server.
        /// </summary>
        public async Task<WebApiResponse<EmployeeFingerAreaPointModel>> EditEmployeeFingerPrintOutSideArea(EmployeeFingerAreaPointModel model, object key)
        {
            return await _integrationManager.Put<EmployeeFingerAreaPointModel, EmployeeFingerAreaPointModel>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerArea",
                model,
                model.EmployeeCode,
                true, true, false, null, false);
        }
        /// <summary>
        /// Updates a whole list of area points with one Put on the base "FingerArea" route, passing
        /// null as the key because the list itself is the payload.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeFingerAreaPointModel>>> EditEmployeeFingerPrintOutSideAreaList(List<EmployeeFingerAreaPointModel> model)
        {
            return await _integrationManager.Put<List<EmployeeFingerAreaPointModel>, List<EmployeeFingerAreaPointModel>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerArea",
                model,
                null,
                true, true, false, null, false);
        }

        /// <summary>
        /// Posts the chosen finger area check point log codes for syncing into time attendance and
        /// returns the list of integers the server sends back.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> SyncFingerAreaLogsToTimeAttendance(List<int> fingerAreaCheckPointLogCode)
        {
            return await _integrationManager.Post<List<int>, List<int>>(
                Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl),
                "FingerArea/SyncFingerAreaLogsToTimeAttendance",
                fingerAreaCheckPointLogCode,
                true, true, false, null, false);
        }
    }
}
