/*
 * Forwards workflow calls for resignation, disclaimer signatures, loans, missions and time
 * permissions to ERP web API routes through _integrationManager, as one part of the partial
 * ApiWorkFlowService. Every method resolves the ERP base address from the current user's client at
 * the moment of the call, picks a fixed route string, and hands over a request model, a single
 * key, or a dictionary of named values. Reads pass a key or values to Get, searches and saves post
 * a body, edits pass the model with an identifier read from that model to Put, and removals pass
 * the key to Delete. The WebApiResponse from the manager is returned as is, with no checks or
 * changes here. No state is kept between calls apart from the shared _dateTimeFormat field read
 * when a date is sent.
 */
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATO.Integration;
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
        #region Resgination
        #region ResignationRequest

        #region Bepart Request
        /// <summary>
        /// Sends the edited resignation request through Put on the bare ResignationRequest route.
        /// The identifier handed to Put is read from model.ResignationRequestCode, so the model
        /// must already hold the code of the record being changed. The response is typed as the
        /// same model class.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestModel>> EditResignationRequest(ApiResignationRequestModel model, object key)
        {
            return await _integrationManager.Put<ApiResignationRequestModel, ApiResignationRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest", model, model.ResignationRequestCode, true);
        }

        /// <summary>
        /// Reads a resignation request from the GetWithOutSigById route. The key goes on exactly as
        /// given, so its type and value must match what that route expects.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestModel>> GetResignationRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiResignationRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest/GetWithOutSigById", key, true);
        }

        /// <summary>
        /// Removes by key through Delete. The bool in the response is the route's answer and is not
        /// tested here, so callers must check it themselves.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveResignationRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest", key, true);
        }

        /// <summary>
        /// GetDetails and GetFullDetails take the same long id but differ in the response type.
        /// This one yields ApiResignationRequestModel and the next yields
        /// ApiResignationRequestDetails, so choose by the shape the caller needs.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestModel>> GetResignationRequestDetails(long id)
        {
            return await _integrationManager.Get<ApiResignationRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest/GetDetails", id, true);
        }

        public async Task<WebApiResponse<ApiResignationRequestDetails>> GetResignationRequestFullDetails(long id)
        {
            return await _integrationManager.Get<ApiResignationRequestDetails>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest/GetFullDetails", id, true);
        }

        /// <summary>
        /// Cancels by id using Post with a null body and object as the body type. The id travels
        /// only in the values dictionary, under the name id, which must match the name the
        /// CancelRequest route reads.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelResignationRequest(long id)
        {
            // A fresh dictionary is built on each call, so concurrent cancellations never share
            // values. Dictionary.Add would throw on a repeated name, but this one holds a single
            // entry.
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("id", id);
                
            return await _integrationManager.Post<object, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequest/CancelRequest", null, values,true);
        }

        #endregion

        #region ResignationRequestSignature

        /// <summary>
        /// Posts the RequestSearch filter as the body instead of using Get, and receives one page
        /// of signature grid rows wrapped in PagingResult. The same Post-a-filter pattern is used
        /// by each Search and ByUser method in this class.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ResignationRequestSignatureGridModel>>> GetResignationRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ResignationRequestSignatureGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequestSignature/GetRequestSignaturesByUser", searchModel, true);
        }

        /// <summary>
        /// Saving a signature returns an int from the route, not the model, so callers get back
        /// only that number.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveResignationRequestSignature(ApiResignationRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiResignationRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequestSignature/SaveSignature", Model, true);
        }

        /// <summary>
        /// Looks up a single signature by an int id. GetResignationRequestSignatures below instead
        /// takes a long request id and returns a list of signatures for that request.
        /// </summary>
        public async Task<WebApiResponse<ApiResignationRequestSignatureModel>> GetResignationRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiResignationRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequestSignature/GetSignatureById", id, true);
        }

        public async Task<WebApiResponse<List<ApiResignationRequestSignatureModel>>> GetResignationRequestSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiResignationRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "ResignationRequestSignature/GetResignationRequestsSignatures", id, true);
        }

        #endregion
        #endregion

        #region DisclaimerRequest

        #region DisclaimerRequestSignature
        /// <summary>
        /// Same paged search shape as the resignation signatures. Here, though, the page rows are
        /// ApiDisclaimerRequestSignatureModel objects rather than a separate grid model.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiDisclaimerRequestSignatureModel>>> GetDisclaimerRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiDisclaimerRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "DisclaimerRequestSignature/GetDisclaimerRequestSignaturesByUser", searchModel, true);
        }

        /// <summary>
        /// Disclaimer signatures are saved through their own SaveDisclaimerSignature route and,
        /// like the resignation save, yield an int.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveDisclaimerRequestSignature(ApiDisclaimerRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiDisclaimerRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "DisclaimerRequestSignature/SaveDisclaimerSignature", Model, true);
        }

        public async Task<WebApiResponse<ApiDisclaimerRequestSignatureModel>> GetDisclaimerRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiDisclaimerRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "DisclaimerRequestSignature/GetDisclaimerSignatureById", id, true);
        }

        /// <summary>
        /// Takes the long id of a request and expects a list of its disclaimer signatures from the
        /// GetDisclaimerRequestsSignatures route.
        /// </summary>
        public async Task<WebApiResponse<List<ApiDisclaimerRequestSignatureModel>>> GetDisclaimerRequestSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiDisclaimerRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "DisclaimerRequestSignature/GetDisclaimerRequestsSignatures", id, true);
        }
        #endregion
        #endregion
        #endregion


        #region Loan
        #region LoanRequest
        /// <summary>
        /// Posts a RequestSearch to the loan search route and returns rows typed as
        /// LoanRequestGridModel. The next method posts the same filter type to a different route
        /// and returns LoanRequestsHome rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<LoanRequestGridModel>>> GetSearchLoanRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<LoanRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/SearchLoanRequest", searchModel, true);
        }

        public async Task<WebApiResponse<PagingResult<LoanRequestsHome>>> GetLoansForEmployeeAndTeam(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<LoanRequestsHome>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetLoansForEmployeeAndTeam", searchModel, true);
        }

        /// <summary>
        /// Reads through the bare LoanRequest route with the key. Add posts to, Edit puts to and
        /// Remove deletes from that same route, and only the verb tells the operations apart.
        /// </summary>
        public async Task<WebApiResponse<LoanRequestApiModel>> GetLoanRequest(object key)
        {
            return await _integrationManager.Get<LoanRequestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest", key, true);
        }

        public async Task<WebApiResponse<LoanRequestApiModel>> AddLoanRequest(LoanRequestApiModel model)
        {
            return await _integrationManager.Post<LoanRequestApiModel, LoanRequestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest", model, true);
        }

        /// <summary>
        /// The identifier given to Put is model.LoanRequestId, so it must be set on the model
        /// before calling.
        /// </summary>
        public async Task<WebApiResponse<LoanRequestApiModel>> EditLoanRequest(LoanRequestApiModel model, object key)
        {
            return await _integrationManager.Put<LoanRequestApiModel, LoanRequestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest", model, model.LoanRequestId, true);
        }

        public async Task<WebApiResponse<LoanRequestApiModel>> GetLoanRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<LoanRequestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetWithOutSigById", key, true);
        }

        public async Task<WebApiResponse<bool>> RemoveLoanRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest", key, true);
        }

        public async Task<WebApiResponse<LoanRequestApiModel>> GetLoanRequestDetails(long id)
        {
            return await _integrationManager.Get<LoanRequestApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetDetails", id, true);
        }

        /// <summary>
        /// Follows the same pattern as CancelResignationRequest. The body is null and the id is
        /// supplied only through the values dictionary.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelLoanRequest(long id)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("id", id);

            return await _integrationManager.Post<object, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/CancelRequest", null, values, true);
        }

        /// <summary>
        /// Sends the loan type and an optional loan request id as named values. loanRequestId is
        /// added even when it has no value, so both entries are always present. For example,
        /// loanTypeCode 3 with loanRequestId null gives two entries, one of them holding null.
        /// </summary>
        public async Task<WebApiResponse<List<LoanRequestSplitDetailModel>>> GetLoanTypeSplit(int loanTypeCode, int? loanRequestId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("loanTypeCode", loanTypeCode);
            values.Add("loanRequestId", loanRequestId);

            return await _integrationManager.Get<List<LoanRequestSplitDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetLoanTypeSplit", values, true);
        }

        /// <summary>
        /// Both ints go as named values. The response value is a non-nullable double, so unlike
        /// GetMaxAllowLoanAmount it has no null case of its own.
        /// </summary>
        public async Task<WebApiResponse<double>> GetTotalSalaryForEmployee(int loanTypeCode, int employeeId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("loanTypeCode", loanTypeCode);
            values.Add("employeeId", employeeId);

            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetTotalSalaryForEmployee", values, true);
        }

        /// <summary>
        /// Asks the route for the highest loan amount allowed. The result is double?, so the
        /// response can carry no amount, and callers must handle that before comparing amounts.
        /// </summary>
        public async Task<WebApiResponse<double?>> GetMaxAllowLoanAmount(int employeeId, DateTime requestDate, int loanTypeCode, long? loanRequestId)
        {
            // The date is turned into a string with the class's _dateTimeFormat before it is
            // added. The route therefore receives text in that one format rather than a DateTime
            // left to be formatted further down.
            string requestDateStr = requestDate.ToString(_dateTimeFormat);

            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("employeeId", employeeId);
            values.Add("requestDate", requestDateStr);
            values.Add("loanTypeCode", loanTypeCode);
            // loanRequestId is long? here but int? in GetLoanTypeSplit. A null is still added as
            // an entry, as it is there.
            values.Add("loanRequestId", loanRequestId);


            return await _integrationManager.Get<double?>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/GetMaxAllowLoanAmount", values, true);
        }

        /// <summary>
        /// Posts the whole loan model rather than an id, so the budget check works from the values
        /// in the model as sent. The bool reply is returned unchanged.
        /// </summary>
        public async Task<WebApiResponse<bool>> LoanRequestIsOverloadBudget(LoanRequestApiModel model)
        {
            return await _integrationManager.Post<LoanRequestApiModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequest/LoanRequestIsOverloadBudget", model, true);
        }
        #endregion
        #region LoanRequestSignature

        /// <summary>
        /// Paged signature search for loans. It posts the RequestSearch body to the
        /// LoanRequestSignature controller's GetRequestSignaturesByUser route.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<LoanRequestSignatureGridModel>>> GetLoanRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<LoanRequestSignatureGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/GetRequestSignaturesByUser", searchModel, true);
        }

        /// <summary>
        /// Like the other signature saves, it returns an int rather than the saved model.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveLoanRequestSignature(LoanRequestSignatureApiModel Model)
        {
            return await _integrationManager.Post<LoanRequestSignatureApiModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/SaveSignature", Model, true);
        }

        public async Task<WebApiResponse<LoanRequestSignatureApiModel>> GetLoanRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<LoanRequestSignatureApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/GetSignatureById", id, true);
        }

        public async Task<WebApiResponse<List<LoanRequestSignatureApiModel>>> GetLoanRequestSignatures(long id)
        {
            // This route string ends in Signature, not Signatures as the resignation and
            // disclaimer list routes do. It must stay exactly as written to reach its route.
            return await _integrationManager.Get<List<LoanRequestSignatureApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/GetLoanRequestsSignature", id, true);
        }

        /// <summary>
        /// Sends the signature id and the request id together as named values in one Get. It
        /// receives a LoanRequestSignaturePrepareModel for that pair.
        /// </summary>
        public async Task<WebApiResponse<LoanRequestSignaturePrepareModel>> PrepareLoanRequestsSignatures(long signId, long requestId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("signId", signId);
            values.Add("requestId", requestId);

            return await _integrationManager.Get<LoanRequestSignaturePrepareModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/PrepareLoanRequestsSignatures", values, true);
        }

        #region History

        /// <summary>
        /// History is read from the LoanRequestSignature controller, not LoanRequest. It comes back
        /// as a plain IList with no PagingResult, even though it takes the same RequestSearch used
        /// for paged searches.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetLoanRequestHistory(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LoanRequestSignature/GetRequestHistory", searchModel, true);
        }

        #endregion
        #endregion
        #endregion

        #region Mission

        /// <summary>
        /// Mission search posts the filter and returns rows typed as MissionRequestGridDto inside
        /// PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<MissionRequestGridDto>>> GetSearchMissionRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<MissionRequestGridDto>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MissionRequest/SearchMissionRequest", searchModel, true);
        }

        /// <summary>
        /// Unlike the key-based reads, a mission request is found by two ints sent as named values,
        /// the mission request id and requestTypeId.
        /// </summary>
        public async Task<WebApiResponse<MissionRequestModel>> GetMissionRequest(int missionRequestId, int requestTypeId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("missionRequestId", missionRequestId);
            values.Add("requestTypeId", requestTypeId);

            return await _integrationManager.Get<MissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MissionRequest/GetMissionRequest", values, true);
        }

        /// <summary>
        /// Saving posts the model to the bare MissionRequest route and returns the model type. No
        /// identifier is passed separately, so any id must travel inside the model.
        /// </summary>
        public async Task<WebApiResponse<MissionRequestModel>> SaveMissionRequest(MissionRequestModel model)
        {
            return await _integrationManager.Post<MissionRequestModel, MissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MissionRequest", model, true);
        }

        #endregion
        #region Permission

        #region PermissionRequest
        /// <summary>
        /// Posts the filter to the permission search route and returns PermissionRequestGridModel
        /// rows inside PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PermissionRequestGridModel>>> GetSearchPermissionRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<PermissionRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/SearchPermissionRequest", searchModel, true);
        }

        public async Task<WebApiResponse<ApiPermissionRequestModel>> GetPermissionRequest(object key)
        {
            return await _integrationManager.Get<ApiPermissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest", key, true);
        }

        public async Task<WebApiResponse<ApiPermissionRequestModel>> AddPermissionRequest(ApiPermissionRequestModel model)
        {
            return await _integrationManager.Post<ApiPermissionRequestModel, ApiPermissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest", model, true);
        }

        /// <summary>
        /// Same shape as LoanRequestIsOverloadBudget: the full permission model is posted and a
        /// bool comes back.
        /// </summary>
        public async Task<WebApiResponse<bool>> PermissionRequestIsOverloadBudget(ApiPermissionRequestModel model)
        {
            return await _integrationManager.Post<ApiPermissionRequestModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/PermissionRequestIsOverloadBudget", model, true);
        }

        /// <summary>
        /// Sends the whole list in one Post to PostListPermissionRequest and receives a list back,
        /// instead of calling AddPermissionRequest once per item.
        /// </summary>
        public async Task<WebApiResponse<List<ApiPermissionRequestModel>>> AddListPermissionRequest(List<ApiPermissionRequestModel> model)
        {
            return await _integrationManager.Post<List<ApiPermissionRequestModel>, List<ApiPermissionRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/PostListPermissionRequest", model, true);
        }

        public async Task<WebApiResponse<ApiPermissionRequestModel>> EditPermissionRequest(ApiPermissionRequestModel model, object key)
        {
            // Put receives model.PermissionRequestId as its identifier, so that id must be set on
            // the model.
            return await _integrationManager.Put<ApiPermissionRequestModel, ApiPermissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest", model, model.PermissionRequestId, true);

        }

        /// <summary>
        /// The only call here with neither a key nor values. Get receives just the address, the
        /// route and the flag, and returns the list of time permission types.
        /// </summary>
        public async Task<WebApiResponse<List<TimePermissionsTypeModel>>> GetTimePermissionsTypeEffectInAppraisal()
        {
            return await _integrationManager.Get<List<TimePermissionsTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/GetTimePermissionsTypeEffectInAppraisal", true);
        }

        public async Task<WebApiResponse<ApiPermissionRequestModel>> GetPermissionRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiPermissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/GetWithOutSigById", key, true);
        }

        public async Task<WebApiResponse<bool>> RemovePermissionRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest", key, true);
        }

        /// <summary>
        /// The three detail reads that follow take the same long id and differ only by route and
        /// result type. This one returns ApiPermissionRequestModel, the next returns
        /// PermissionReqDetailEmpInfoDto, and the last returns PermissionCustomDetailDto from
        /// GetDetailsForSaveNavigation.
        /// </summary>
        public async Task<WebApiResponse<ApiPermissionRequestModel>> GetPermissionRequestDetails(long id)
        {
            return await _integrationManager.Get<ApiPermissionRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/GetDetails", id, true);
        }

        public async Task<WebApiResponse<PermissionReqDetailEmpInfoDto>> GetPermissionRequestDetailWithEmpInfo(long id)
        {
            return await _integrationManager.Get<PermissionReqDetailEmpInfoDto>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/GetDetailsWithEmployeeINfoNavigation", id, true);
        }

        public async Task<WebApiResponse<PermissionCustomDetailDto>> GetPermissionRequestForSaveDetails(long id)
        {
            return await _integrationManager.Get<PermissionCustomDetailDto>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/GetDetailsForSaveNavigation", id, true);
        }

        /// <summary>
        /// Cancels through a null-body Post with the id carried in the values dictionary, as the
        /// resignation and loan cancellations do.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelPermissionRequest(long id)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("id", id);

            return await _integrationManager.Post<object, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "PermissionRequest/CancelRequest", null, values, true);
        }

        #endregion
        #endregion
    }

}
