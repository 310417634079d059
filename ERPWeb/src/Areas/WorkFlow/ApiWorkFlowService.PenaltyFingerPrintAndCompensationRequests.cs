/*
 * Forwards workflow operations for penalty, fingerprint, compensation-for-a-day-of-rest and
 * resignation requests to a remote web API, one method per endpoint. Each method resolves the
 * WFWebApi base address from CommonHelper.CurrentUser's client, makes a single GET, POST, PUT or
 * DELETE call through the shared _integrationManager, and returns that WebApiResponse unchanged.
 * No method validates, retries or post-processes anything locally. Scalar inputs go either as one
 * key argument or as a query dictionary whose key strings are what is sent. Searches and saves
 * post their model as the request body. Because the address is looked up from the current user on
 * every call, each method needs that user and client to be set when it runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region ApiPenaltyRequestService

        /// <summary>
        /// Reads the skippable main track for an employee and request type from the PenaltyRequest
        /// endpoint and hands back the ApiTrackModel the server produces.
        /// </summary>
        public async Task<WebApiResponse<ApiTrackModel>>
            GetSkippableMainTrack(int employeeCode, int requestTypeId)
        {
            // The query sends requestTypeId under the key "requestTypeCode". The key strings, not
            // the C# parameter names, are what go out, so renaming a parameter is harmless but
            // editing a key changes the request.
            var query = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
                {"requestTypeCode", requestTypeId},
            };
            // The address is resolved inline here, on each call, instead of being cached, so a
            // change of current user or client between calls takes effect immediately.
            return await _integrationManager
                .Get<ApiTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "PenaltyRequest/GetSkippableMainTrack", query);
        }

        /// <summary>
        /// Returns a PenaltyAmount computed remotely from the discount inputs; this method does no
        /// arithmetic, so changing how days and values combine cannot be done here.
        /// </summary>
        public async Task<WebApiResponse<PenaltyAmount>> CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue,
            short? PenaltyCode, int? PenaltyRepeatType)
        {
            // All four inputs are nullable and are put in the dictionary even when null. How a
            // null entry appears in the request is left to the integration manager.
            var query = new Dictionary<string, object>
            {
                {"DiscountByDay", DiscountByDay},
                {"DiscountByValue", DiscountByValue},
                {"PenaltyCode", PenaltyCode},
                {"PenaltyRepeatType", PenaltyRepeatType},
            };
            return await _integrationManager
                .Get<PenaltyAmount>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "PenaltyRequest/CheckDiscount",
                    query);
        }

        /// <summary>
        /// Returns the int the PenaltyRepeat endpoint reports for this request, penalty code,
        /// employee and date. The result is passed through untouched.
        /// </summary>
        public async Task<WebApiResponse<int>> PenaltyRepeat(int PenaltyRequestCode, DateTime PenaltyDate, short PenaltyCode,
            int EmployeeCode)
        {
            // The date is turned into text with the class's _dateTimeFormat before it goes into
            // the query, so the server receives exactly that pattern. Whatever the pattern omits,
            // such as the time of day, is not sent.
            var date = PenaltyDate.ToString(_dateTimeFormat);
            var query = new Dictionary<string, object>
            {
                {"PenaltyRequestCode", PenaltyRequestCode},
                {"PenaltyDate", date},
                {"PenaltyCode", PenaltyCode},
                {"EmployeeCode", EmployeeCode},
            };
            return await _integrationManager
                .Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "PenaltyRequest/PenaltyRepeat",
                    query);
        }

        /// <summary>
        /// Posts the whole search model as the body. Paging and filters travel inside searchModel,
        /// and the reply is one page of penalty signature grid rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PenaltyRequestSignatureGridModel>>>
            GetPenaltyRequestSignaturesByUser(RequestSearch searchModel)
        {
            // The base address is held in a local only for readability; like the inline form
            // elsewhere, it is evaluated once per call.
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<RequestSearch, PagingResult<PenaltyRequestSignatureGridModel>>(api,
                    "PenaltyRequestSignature/GetRequestSignaturesByUser",
                    searchModel);
        }

        /// <summary>
        /// Sends the signature model as the POST body and returns the int the SaveSignature
        /// endpoint answers with.
        /// </summary>
        public async Task<WebApiResponse<int>> SavePenaltyRequestSignature(ApiPenaltyRequestSignatureModel Model)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<ApiPenaltyRequestSignatureModel, int>(api,
                    "PenaltyRequestSignature/SaveSignature",
                    Model);
        }

        /// <summary>
        /// Fetches one penalty signature. The int id goes as the single key argument rather than
        /// through a query dictionary.
        /// </summary>
        public async Task<WebApiResponse<ApiPenaltyRequestSignatureModel>> GetPenaltyRequestSignaturesById(int id)
        {
            return await _integrationManager
                .Get<ApiPenaltyRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "PenaltyRequestSignature/GetSignatureById", id);
        }

        /// <summary>
        /// Lists the signatures of one penalty request. The id is an int here, while the
        /// fingerprint and compensation counterparts take a long.
        /// </summary>
        public async Task<WebApiResponse<List<ApiPenaltyRequestSignatureModel>>> GetPenaltyRequestSignatures(int id)
        {
            return await _integrationManager.Get<List<ApiPenaltyRequestSignatureModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "PenaltyRequestSignature/GetPenaltyRequestSignature", id);
        }

        /// <summary>
        /// Reads history with POST because the search model has to go in the body. The result is an
        /// unpaged IList, so the caller gets every row the server returns.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetPenaltyRequestHistory(
            RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "PenaltyRequestSignature/GetRequestHistory",
                searchModel);
        }

        /// <summary>
        /// period and year are nullable and are sent as-is, together with employeeCode. Any
        /// defaulting for a missing period or year is not done in this method.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeePenaltyHistoryModel>>> GetEmployeePenaltyHistory(
            int employeeCode, byte? period, short? year)
        {
            var query = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
                {"period", period},
                {"year", year},
            };
            // A plain GET with the query dictionary. The list type returned is List, unlike the
            // IList used by the history searches above.
            return await _integrationManager.Get<List<EmployeePenaltyHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "PenaltyRequest/GetEmployeePenaltyHistory",
                query);
        }

        #endregion ApiPenaltyRequestService

        #region ApiFingerPrintRequestService

        /// <summary>
        /// Paged fingerprint request search, built the same way as the penalty searches: the
        /// RequestSearch model is posted as the body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FingerPrintRequestGridModel>>> GetSearchFingerPrintRequest(
            RequestSearch searchModel)
        {
            return await _integrationManager
                .Post<RequestSearch, PagingResult<FingerPrintRequestGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequest/SearchFingerPrintRequest",
                    searchModel);
        }

        /// <summary>
        /// Gets one fingerprint request from the resource root "FingerPrintRequest". key is typed
        /// object, so any id type is forwarded without conversion.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestModel>> GetFingerPrintRequest(object key)
        {
            return await _integrationManager
                .Get<ApiFingerPrintRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequest",
                    key);
        }

        /// <summary>
        /// Creates a fingerprint request by posting the model to the resource root. The model the
        /// server sends back is returned, not the one passed in.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestModel>> AddFingerPrintRequest(ApiFingerPrintRequestModel model)
        {
            return await _integrationManager.Post<ApiFingerPrintRequestModel, ApiFingerPrintRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "FingerPrintRequest", model);
        }

        /// <summary>
        /// Updates with PUT to the resource root. The identifier handed to Put is
        /// model.FingerPrintRequestId, so that property must hold the target id before this is
        /// called.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestModel>> EditFingerPrintRequest(
            ApiFingerPrintRequestModel model,
            object key)
        {
            return await _integrationManager.Put<ApiFingerPrintRequestModel, ApiFingerPrintRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "FingerPrintRequest", model,
                model.FingerPrintRequestId);
        }

        /// <summary>
        /// Returns the same model type as GetFingerPrintRequest but reads it from the separate
        /// GetWithOutSigById endpoint, forwarding key unchanged.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestModel>> GetFingerPrintRequestWithOutSigById(
            object key)
        {
            return await _integrationManager
                .Get<ApiFingerPrintRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequest/GetWithOutSigById",
                    key);
        }

        /// <summary>
        /// Deletes by key on the resource root. The bool in the response is whatever the server
        /// reports.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFingerPrintRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "FingerPrintRequest", key);
        }

        /// <summary>
        /// Reads a fingerprint request from GetDetails using a long id.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestModel>> GetFingerPrintRequestDetails(long id)
        {
            return await _integrationManager.Get<ApiFingerPrintRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "FingerPrintRequest/GetDetails", id);
        }

        /// <summary>
        /// Calls GetTotalDetailsWithNav, which yields a different type,
        /// FingerPrintTotalDetailsModelForFront, rather than ApiFingerPrintRequestModel.
        /// </summary>
        public async Task<WebApiResponse<FingerPrintTotalDetailsModelForFront>>
            GetFingerPrintRequestTotalDetailsWithNav(long id)
        {
            return await _integrationManager
                .Get<FingerPrintTotalDetailsModelForFront>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequest/GetTotalDetailsWithNav",
                    id);
        }

        /// <summary>
        /// Cancels a request through POST with no body; the id goes only in the query, under the
        /// key "id".
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelFingerPrintRequest(long id)
        {
            var query = new Dictionary<string, object>
            {
                {"id", id},
            };
            // The body type is object and the body is null, so the request carries only the query
            // value. The same pattern is used for the compensation cancel and final-signature
            // calls.
            return await _integrationManager.Post<object, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "FingerPrintRequest/CancelRequest", null, query);
        }

        /// <summary>
        /// Sits among the fingerprint calls but targets the WfCommon controller. The employee code
        /// is forwarded as the key argument and the bool answer is returned.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsUserAttendanceByProject(int employeCode)
        {
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "WfCommon/CheckIsUserAttendanceByProject",
                employeCode);
        }

        /// <summary>
        /// Paged fingerprint signature search; it mirrors the penalty version and differs only in
        /// controller name and row type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FingerPrintRequestSignatureGridModel>>>
            GetFingerPrintRequestSignaturesByUser(RequestSearch searchModel)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<RequestSearch, PagingResult<FingerPrintRequestSignatureGridModel>>(api,
                    "FingerPrintRequestSignature/GetRequestSignaturesByUser",
                    searchModel);
        }

        /// <summary>
        /// Saves a fingerprint signature by posting the model and returns the server's int reply.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveFingerPrintRequestSignature(
            ApiFingerPrintRequestSignatureModel Model)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<ApiFingerPrintRequestSignatureModel, int>(api,
                    "FingerPrintRequestSignature/SaveSignature",
                    Model);
        }

        /// <summary>
        /// Fetches one fingerprint signature by an int id passed as the key argument.
        /// </summary>
        public async Task<WebApiResponse<ApiFingerPrintRequestSignatureModel>>
            GetFingerPrintRequestSignaturesById(int id)
        {
            return await _integrationManager
                .Get<ApiFingerPrintRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequestSignature/GetSignatureById", id);
        }

        /// <summary>
        /// Lists the signatures of one fingerprint request by a long id, using the
        /// GetFingerPrintRequestSignature endpoint.
        /// </summary>
        public async Task<WebApiResponse<List<ApiFingerPrintRequestSignatureModel>>> GetFingerPrintRequestSignatures(
            long id)
        {
            return await _integrationManager
                .Get<List<ApiFingerPrintRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequestSignature/GetFingerPrintRequestSignature", id);
        }

        /// <summary>
        /// Same history shape as the penalty version: a POST with the search model, returning an
        /// unpaged IList of EmployeeRequestHistoryModel.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetFingerPrintRequestHistory(
            RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "FingerPrintRequestSignature/GetRequestHistory",
                searchModel);
        }

        /// <summary>
        /// Gets a monthly request number for an employee. year, month and employeeId are plain ints
        /// with no range check, so a month outside 1 to 12 reaches the server as given.
        /// </summary>
        public async Task<WebApiResponse<int>> GetEmployeeFingerPrintRequestNumPerMonth(int year, int month,
            int employeeId)
        {
            var query = new Dictionary<string, object>
            {
                {"year", year},
                {"month", month},
                {"employeeId", employeeId}
            };
            return await _integrationManager
                .Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "FingerPrintRequest/GetEmployeeRequestNumPerMonth",
                    query);
        }

        #endregion ApiFingerPrintRequestService

        #region ApiCompensationRequestForADayOfRestService

        /// <summary>
        /// Paged compensation-for-a-day-of-rest search; the RequestSearch model is posted as the
        /// body, as in the other search methods.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompensationRequestForADayOfRestGridModel>>>
            GetSearchCompensationRequestForADayOfRest(
                RequestSearch searchModel)
        {
            return await _integrationManager
                .Post<RequestSearch, PagingResult<CompensationRequestForADayOfRestGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationRequestForADayOfRest/SearchCompensationRequestForADayOfRest",
                    searchModel);
        }

        /// <summary>
        /// Gets one compensation request from the resource root "CompensationRequestForADayOfRest",
        /// forwarding key untouched.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>> GetCompensationRequestForADayOfRest(
            object key)
        {
            return await _integrationManager
                .Get<CompensationRequestForADayOfRestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationRequestForADayOfRest",
                    key);
        }

        /// <summary>
        /// Creates a compensation request by posting the model. The server's returned model is
        /// passed back.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>>
            AddCompensationRequestForADayOfRest(CompensationRequestForADayOfRestApiModel model)
        {
            return await _integrationManager
                .Post<CompensationRequestForADayOfRestApiModel, CompensationRequestForADayOfRestApiModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "CompensationRequestForADayOfRest", model);
        }

        /// <summary>
        /// Updates with PUT to the resource root. The identifier comes from
        /// model.CompensationRequestForADayOfRestId, which must be filled in before the call.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>>
            EditCompensationRequestForADayOfRest(
                CompensationRequestForADayOfRestApiModel model,
                object key)
        {
            return await _integrationManager
                .Put<CompensationRequestForADayOfRestApiModel, CompensationRequestForADayOfRestApiModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "CompensationRequestForADayOfRest", model,
                    model.CompensationRequestForADayOfRestId);
        }

        /// <summary>
        /// Reads the same model type from the GetWithOutSigById endpoint of the compensation
        /// controller.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>>
            GetCompensationRequestForADayOfRestWithOutSigById(
                object key)
        {
            return await _integrationManager
                .Get<CompensationRequestForADayOfRestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationRequestForADayOfRest/GetWithOutSigById",
                    key);
        }

        /// <summary>
        /// Deletes a compensation request by key and returns the server's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompensationRequestForADayOfRest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "CompensationRequestForADayOfRest", key);
        }

        /// <summary>
        /// Takes no arguments and sends no query. It returns the lookup list that the
        /// GetCompensationReqForADayOfRestDependOn endpoint provides.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetCompensationReqForADayOfRestDependOn()
        {
            return await _integrationManager.Get<List<LookupModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "CompensationRequestForADayOfRest/GetCompensationReqForADayOfRestDependOn");
        }

        /// <summary>
        /// Reads a compensation request from its GetDetails endpoint by a long id.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>>
            GetCompensationRequestForADayOfRestDetails(long id)
        {
            return await _integrationManager.Get<CompensationRequestForADayOfRestApiModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "CompensationRequestForADayOfRest/GetDetails", id);
        }

        /// <summary>
        /// Cancels a compensation request with the null-body POST pattern, sending the id only as
        /// the "id" query value.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelCompensationRequestForADayOfRest(long id)
        {
            var query = new Dictionary<string, object>
            {
                {"id", id},
            };
            return await _integrationManager.Post<object, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "CompensationRequestForADayOfRest/CancelRequest", null, query);
        }

        /// <summary>
        /// Posts to TrySaveFinalSignature on the day-of-rest signature controller, with no body and
        /// the id as the "id" query value. Whether a final signature is actually saved is reported
        /// only through the returned bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> TrySaveFinalSignature(long id)
        {
            var query = new Dictionary<string, object>
            {
                {"id", id},
            };
            return await _integrationManager.Post<object, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "CompensationDayOfRestRequestSignature/TrySaveFinalSignature", null, query);
        }

        /// <summary>
        /// Paged search over day-of-rest request signatures. The search model is the POST body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompensationRequestForADayOfRestSignatureGridModel>>>
            GetCompensationDayOfRequestSignaturesByUser(RequestSearch searchModel)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<RequestSearch, PagingResult<CompensationRequestForADayOfRestSignatureGridModel>>(api,
                    "CompensationDayOfRestRequestSignature/GetRequestSignaturesByUser",
                    searchModel);
        }

        /// <summary>
        /// Saves a day-of-rest signature and returns the int reply from SaveSignature.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveCompensationDayOfRequestSignature(
            CompensationRequestForADayOfRestSignatureApiModel Model)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<CompensationRequestForADayOfRestSignatureApiModel, int>(api,
                    "CompensationDayOfRestRequestSignature/SaveSignature",
                    Model);
        }

        /// <summary>
        /// Lists the signatures of one compensation request by a long id, from
        /// GetCompensationRequestsSignatures.
        /// </summary>
        public async Task<WebApiResponse<List<CompensationRequestForADayOfRestSignatureApiModel>>>
            GetCompensationDayOfRequestSignatures(
                long id)
        {
            return await _integrationManager
                .Get<List<CompensationRequestForADayOfRestSignatureApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationDayOfRestRequestSignature/GetCompensationRequestsSignatures",
                    id);
        }

        /// <summary>
        /// History for compensation requests, posted like the other history calls and returned as
        /// an unpaged IList.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>>
            GetCompensationDayOfRequestHistory(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                "CompensationDayOfRestRequestSignature/GetRequestHistory",
                searchModel);
        }

        /// <summary>
        /// Targets a separate controller, CompensationRequestFinalDayRestSignature, and returns a
        /// page of final-signature grid rows for the posted search model.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompensationRequestFinalDayRestSignatureGridModel>>>
            GetCompensationRequestFinalDayRestSignatureByUser(RequestSearch searchModel)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<RequestSearch, PagingResult<CompensationRequestFinalDayRestSignatureGridModel>>(api,
                    "CompensationRequestFinalDayRestSignature/GetRequestFinalSignaturesByUser",
                    searchModel);
        }

        /// <summary>
        /// Saves a final signature through SaveFinalSignature and returns the server's int.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveCompensationRequestFinalDayRestSignature(
            CompensationRequestFinalDayRestSignatureApiModel Model)
        {
            var api = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi);
            return await _integrationManager
                .Post<CompensationRequestFinalDayRestSignatureApiModel, int>(api,
                    "CompensationRequestFinalDayRestSignature/SaveFinalSignature",
                    Model);
        }

        /// <summary>
        /// Fetches a single final-signature model by a long id from
        /// GetCompensationRequestFinalSigWithDetails.
        /// </summary>
        public async Task<WebApiResponse<CompensationRequestFinalDayRestSignatureApiModel>>
            GetCompensationRequestFinalSigWithDetails(long id)
        {
            return await _integrationManager
                .Get<CompensationRequestFinalDayRestSignatureApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationRequestFinalDayRestSignature/GetCompensationRequestFinalSigWithDetails",
                    id);
        }

        /// <summary>
        /// Lists final signatures for a long id. The list element type is the same model that
        /// GetCompensationRequestFinalSigWithDetails returns singly.
        /// </summary>
        public async Task<WebApiResponse<List<CompensationRequestFinalDayRestSignatureApiModel>>>
            GetCompensationRequestFinalDayRestSignature(
                long id)
        {
            return await _integrationManager
                .Get<List<CompensationRequestFinalDayRestSignatureApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "CompensationRequestFinalDayRestSignature/GetCompensationRequestsFinalSignatures",
                    id);
        }

        #endregion

        #region ResignationRequestService

        /// <summary>
        /// Paged resignation request search; the RequestSearch model is posted to
        /// SearchResignationRequest.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ResignationRequestGridModel>>> GetSearchResignationRequest(RequestSearch searchModel)
        {
            return await _integrationManager
                .Post<RequestSearch, PagingResult<ResignationRequestGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "ResignationRequest/SearchResignationRequest",
                    searchModel);
        }

        /// <summary>
        /// Gets one resignation request from the resource root "ResignationRequest", forwarding key
        /// as given.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestModel>> GetResignationRequest(object key)
        {
            return await _integrationManager
                .Get<ApiResignationRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi),
                    "ResignationRequest", key);
        }

        /// <summary>
        /// Creates a resignation request by posting the model to the resource root and returns the
        /// model the server sends back.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestModel>> AddResignationRequest(ApiResignationRequestModel model)
        {
            return await _integrationManager.Post<ApiResignationRequestModel, ApiResignationRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WFWebApi), "ResignationRequest", model);
        }

        #endregion
    }
}
