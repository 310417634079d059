/*
 * Forwards workflow operations to a remote web API and hands back its typed WebApiResponse
 * unchanged. The operations cover client master requests and their signatures, task-force
 * requests, new-employee request signatures, change-day-off requests, employee delegation requests
 * and financial payment requests. Every method looks up the WebSite API entry on the current
 * user's client at call time, then awaits one GET, POST, PUT or DELETE through _integrationManager
 * against a "Controller/Action" route string. No method keeps state or looks inside the response,
 * so callers must check the wrapper for success or failure themselves. Arguments travel as a
 * request body, a single key, or a dictionary of named values, and those names must match what the
 * API expects.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ERPWeb.WebModels;
using DALTATO.Integration;
using System.Threading.Tasks;
using Models.WorkFlow;
using Models.Personal;
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using Models.BasicData;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using Models.WorkFlow.ClientRequestsDto;
using ClientRequestsDto = Models.WorkFlow.ClientRequestsDto;

namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// Service to handle signatures sent by api
    /// </summary>
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region Client Request
        /// <summary>
        /// Cancels by posting the whole master-request model instead of an id. The reply is typed
        /// as a list of EmployeeModel, so a caller reads employees back from a cancel call.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeeModel>>> CancelClientRequest(ClientRequestsDto.ApiClientMasterRequestsModel model)
        {
            return await _integrationManager.Post<ClientRequestsDto.ApiClientMasterRequestsModel, List<EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ClientMasterRequestsSignatures/CancelRequest", model);
        }
        /// <summary>
        /// Posts the search criteria as the body and gets back a plain list of signatures. No
        /// PagingResult wrapper is used here, unlike the new-employee and day-off searches below.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>> GetClientRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ClientMasterRequestsSignatures/GetRequestSignaturesByUser", searchModel);
        }

        /// <summary>
        /// The int in the response comes straight from the API's SaveSignature action. Nothing here
        /// interprets it, so its meaning rests with the caller and the API.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveClientMasterRequestSignature(ClientRequestsDto.ApiClientMasterRequestsSignatureModel Model)
        {
            return await _integrationManager.Post<ClientRequestsDto.ApiClientMasterRequestsSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientMasterRequestsSignatures/SaveSignature", Model);
        }

        /// <summary>
        /// Passes the id as a single key and expects exactly one signature model back.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>> GetClientMasterRequestsSignaturesById(int id)
        {
            return await _integrationManager.Get<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientMasterRequestsSignatures/GetSignatureById", id);
        }

        /// <summary>
        /// Has the same single-key GET shape as the call above, but the action returns a list. The
        /// id here therefore picks out a set of signatures rather than one.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>> GetClientMasterRequestsSignatures(int id)
        {
            return await _integrationManager.Get<List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientMasterRequestsSignatures/GetMasterRequestsSignatures", id);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CheckClientHaveAnySignatureDone(int masterRequestCode)
        {
            // The literal "masterRequestCode" is sent as the value's name. It must match the API's
            // parameter name, so renaming it here breaks the lookup without any compile error.
            var DICT = new Dictionary<string, object>
            {
                { "masterRequestCode", masterRequestCode}
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientMasterRequestsSignatures/CheckHaveAnySignatureDone", DICT);
        }




        /// <summary>
        /// This search returns an unpaged list of full master-request models, not grid rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsModel>>> GetSearchClientTaskForceRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<ClientRequestsDto.ApiClientMasterRequestsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ClientTaskForceRequest/SearchClientTaskForceRequest", searchModel);
        }

        /// <summary>
        /// The key is typed as object and passed to Get untouched, so the caller decides whether an
        /// int, a long or another value is sent to the bare controller route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsModel>> GetClientTaskForceRequest(object key)
        {
            return await _integrationManager.Get<ClientRequestsDto.ApiClientMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest", key);
        }

        /// <summary>
        /// Creates a task-force request from the posted model. The reply is a
        /// MasterRequestPostResponseModel rather than the saved model itself.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddClientTaskForceRequest(ClientRequestsDto.ApiClientMasterRequestsModel model)
        {
            return await _integrationManager.Post<ClientRequestsDto.ApiClientMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest", model);
        }
        /// <summary>
        /// The key sent with the PUT is read from model.MasterRequestCode. The model must therefore
        /// carry the code of the record being edited before this is called.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditClientTaskForceRequest(ClientRequestsDto.ApiClientMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ClientRequestsDto.ApiClientMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// The API's bool reply is returned inside the wrapper. Transport failures and a false
        /// result reach the caller as separate things.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveClientTaskForceRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest", key);
        }

        /// <summary>
        /// Uses the GetDetails action with an int id, while the WithOutSigById call below takes an
        /// object key on a different action.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsModel>> GetClientTaskForceRequestDetails(int id)
        {
            return await _integrationManager.Get<ClientRequestsDto.ApiClientMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest/GetDetails", id);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsModel>> GetClientTaskForceRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ClientRequestsDto.ApiClientMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientTaskForceRequest/GetWithOutSigById", key);
        }
        #endregion

        #region NewEmployeesRequestSignature

        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> CancelNewEmployeesRequest(int id)
        {
            // nameof(id) yields the string "id". Renaming the parameter would change the name sent
            // to the API.
            var Dicts = new Dictionary<string, object>
            {
                { nameof(id), id }
            };

            // Posts with a null body and object as the body type, so the only data sent is the
            // named id in the dictionary.
            return await _integrationManager.Post<object, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "NewEmployeesRequest/CancelRequest", null, Dicts);
        }

        /// <summary>
        /// Returns a PagingResult of grid rows instead of a plain list, so callers page through the
        /// result rather than getting every signature at once.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<NewEmployeesRequestSignatureGridModel>>> GetNewEmployeesRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<NewEmployeesRequestSignatureGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"NewEmplyeesRequestSignature/GetRequestSignaturesByUser", searchModel);
        }

        /// <summary>
        /// The int reply is passed through unchanged from the SaveSignature action.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveNewEmployeesRequestSignature(NewEmployeesRequestSignatureModel Model)
        {
            return await _integrationManager.Post<NewEmployeesRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "NewEmplyeesRequestSignature/SaveSignature", Model);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<NewEmployeesRequestSignatureModel>> GetNewEmployeesRequestsSignaturesById(int id)
        {
            return await _integrationManager.Get<NewEmployeesRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "NewEmplyeesRequestSignature/GetSignatureById", id);
        }

        /// <summary>
        /// Returns a list for the given id through a different action than GetSignatureById above,
        /// which returns one model.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<NewEmployeesRequestSignatureModel>>> GetNewEmployeesRequestsSignatures(int id)
        {
            return await _integrationManager.Get<List<NewEmployeesRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "NewEmplyeesRequestSignature/GetNewEmployeesRequestSignatures", id);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CheckNewEmployeesHaveAnySignatureDone(int masterRequestCode)
        {
            // The value is sent under the literal name "masterRequestCode", in the same way as the
            // client check above.
            var DICT = new Dictionary<string, object>
            {
                { "masterRequestCode", masterRequestCode}
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ClientMasterRequestsSignatures/CheckHaveAnySignatureDone", DICT);
        }

        #endregion


        #region ChangeDayOffRequest

        /// <summary>
        /// Paged search over day-off change requests that returns grid models. The criteria travel
        /// in the POST body.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ChangeDayOffRequestGridModel>>> GetSearchChangeDayoffRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ChangeDayOffRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ChangeDayOffRequest/SearchChangeDayOffRequest", searchModel);
        }

        /// <summary>
        /// Day-off change request ids are long here, while the signature lookup by id further down
        /// takes an int.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> ChangeDayoffRequestGetDetails(long id)
        {
            return await _integrationManager.Get<ChangeDayoffRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest/GetDetails", id);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> GetChangeDayoffRequest(object key)
        {
            // Bare controller GET with a caller-chosen key, like the other Get* methods taking
            // object.
            return await _integrationManager.Get<ChangeDayoffRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest", key);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> AddChangeDayoffRequest(ChangeDayoffRequestModel model)
        {
            // Unlike the other Add methods, the reply is typed as ChangeDayoffRequestModel rather
            // than MasterRequestPostResponseModel.
            return await _integrationManager.Post<ChangeDayoffRequestModel, ChangeDayoffRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest", model);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> EditChangeDayoffRequest(ChangeDayoffRequestModel model, object key)
        {
            // The PUT key is taken from model.ChangeDayoffRequestId, so the model must hold the id
            // of the request being changed.
            return await _integrationManager.Put<ChangeDayoffRequestModel, ChangeDayoffRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest", model, model.ChangeDayoffRequestId);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveChangeDayoffRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest", key);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> GetChangeDayoffRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ChangeDayoffRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest/GetWithOutSigById", key);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CancelChangeDayOffRequest(long id)
        {
            // The long id is boxed into the dictionary under "id". This cancel goes out as a GET
            // with named values, not as a POST body.
            var DICT = new Dictionary<string, object>
            {
                { "id", id}
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequest/CancelRequest", DICT);
        }

        /// <summary>
        /// Returns an unpaged list of signature grid rows for the search posted in the body.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ChangeDayoffRequestSignatureGridModel>>> GetChangeDayOffRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<ChangeDayoffRequestSignatureGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ChangeDayOffRequestSignature/GetRequestSignaturesByUser", searchModel);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveChangeDayOffRequestSignature(ChangeDayoffRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ChangeDayoffRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequestSignature/SaveSignature", Model);
        }

        /// <summary>
        /// Signature ids are int here, while the request id in the next method is long.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestSignatureModel>> GetChangeDayOffRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ChangeDayoffRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequestSignature/GetSignatureById", id);
        }

        /// <summary>
        /// Takes a long request id and returns every signature model the API sends for it.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ChangeDayoffRequestSignatureModel>>> GetChangeDayOffRequestsSignatures(long id)
        {
            return await _integrationManager.Get<List<ChangeDayoffRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "ChangeDayOffRequestSignature/GetChangeDayOffRequestSignature", id);
        }

        /// <summary>
        /// Posts the same RequestSearch type used by the searches to fetch history rows, returned
        /// as an IList.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetChangeDayOffRequestHistory(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"ChangeDayOffRequestSignature/GetRequestHistory", searchModel);
        }
        #endregion


        #region EmployeeDelegationRequest

        /// <summary>
        /// Delegation requests travel as the general ApiMasterRequestsModel instead of a dedicated
        /// delegation type.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetEmployeeDelegationRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "EmployeeDelegationRequest", key);
        }
        /// <summary>
        /// Fetches a master request through the GetMasterRequestByDelegationId action, passing the
        /// caller's key unchanged.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMasterRequestByDelegationId(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "EmployeeDelegationRequest/GetMasterRequestByDelegationId", key);
        }

        /// <summary>
        /// Posts the master-request model for a new delegation. The reply has the same
        /// post-response shape used by task-force and financial payment adds.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddEmployeeDelegationRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "EmployeeDelegationRequest", model);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetMasterRequestsSigsByDelegationId(int delegationId)
        {
            // nameof(delegationId) makes the sent name "delegationId", so the parameter name and
            // the API's expected name are tied together.
            var dic = new Dictionary<string, object>
            {
                {nameof(delegationId), delegationId }
            };

            return await _integrationManager.Get<List<ApiMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "EmployeeDelegationRequest/GetMasterRequestsSigsByDelegationId", dic);
        }

        /// <summary>
        /// for remove delegation master request
        /// </summary>
        /// <param name="key"></param>
        /// <returns>bool</returns>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveDelegationRequest(object key)
        {
            // Sends the key as a DELETE to the DeleteRequestByDelegationId action and returns the
            // API's bool.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "EmployeeDelegationRequest/DeleteRequestByDelegationId", key);
        }
        #endregion


        #region FinancialPaymentRequest

        /// <summary>
        /// Paged search over financial payment requests that returns output grid rows. The criteria
        /// travel in the POST body.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<WfFinancialPaymentRequestOutPutGridModel>>> GetSearchFinancialPaymentRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<WfFinancialPaymentRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"FinancialPaymentRequest/SearchFinancialPaymentRequest", searchModel);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest", key);
        }

        /// <summary>
        /// Creates a financial payment request from the posted model and returns the post-response
        /// model.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddFinancialPaymentRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest", model);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditFinancialPaymentRequest(ApiMasterRequestsModel model, object ke)
        {
            // The PUT key comes from model.MasterRequestCode, so the model must carry the code of
            // the record being edited.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest", model, model.MasterRequestCode);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveFinancialPaymentRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest", key);
        }

        /// <summary>
        /// GetDetails takes an int id, while the WithOutSigById call below takes an object key on
        /// its own action.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest/GetDetails", id);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest/GetWithOutSigById", key);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<EmployeeModel>> GetEmployeeInfoWithTheFoundation(int employeeCode)
        {
            // Employee lookup goes through the FinancialPaymentRequest controller's
            // GetEmployeeInfo action with employeeCode as the single key.
            return await _integrationManager.Get<EmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), $"FinancialPaymentRequest/GetEmployeeInfo", employeeCode);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<FinancialPaymentReqtCustomDetailsSignModel>> GetFinancialPaymentRequestDetailsForSign(int signId, int requestId)
        {
            // Both values are sent by name, and nameof ties each name to its parameter. An example
            // is signId 5 and requestId 12, sent as signId=5 and requestId=12. Both entries are
            // always present in the dictionary.
            var Dicts = new Dictionary<string, object>
            {
                { nameof(signId), signId },
                { nameof(requestId), requestId }
            };

            return await _integrationManager.Get<FinancialPaymentReqtCustomDetailsSignModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest/FinancialPaymentRequestDetailsForSign", Dicts);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<FinancialPaymentReqtCustomDetailsSignModel>> GetFinancialPaymentRequestDetailsForSignByReqId(int requestId)
        {
            // This variant sends only requestId to a separate action, yet returns the same
            // FinancialPaymentReqtCustomDetailsSignModel type as the two-value call above.
            var Dicts = new Dictionary<string, object>
            {
                { nameof(requestId), requestId }
            };

            return await _integrationManager.Get<FinancialPaymentReqtCustomDetailsSignModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebSite), "FinancialPaymentRequest/FinancialPaymentRequestDetailsForSignByReqId", Dicts);
        }

        #endregion
    }
}
