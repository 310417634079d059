/*
 * Wraps the workflow web API for five request kinds: change of employee data, new employees,
 * housing, transfer from department and client transfer. Every method resolves the WorkFlow base
 * address from the current user's client at call time, appends a fixed route and forwards through
 * _integrationManager, returning its WebApiResponse unchanged. Searches are POSTs with a
 * RequestSearch body, reads are GETs by id, key or a named parameter dictionary, adds are POSTs,
 * edits are PUTs and removals are DELETEs. No state is kept here beyond the injected manager and
 * the current user, so calls are independent and can run in any order.
 */
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ClientRequestsDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;
using static ERPWeb.Helper.CommonHelper;
using Models.Personal;
using Models.Common;
using PromotionReasonModel = Models.Common.PromotionReasonModel;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Search is sent as a POST so the whole RequestSearch object travels in the body; the
        /// reply is one page of grid rows wrapped in PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ChangeEmployeeDataRequestOutPutGridModel>>> GetSearchChangeEmployeeDataRequest(RequestSearch searchModel)
        {
            // The base address is looked up again on every call, so a change of the current user's
            // client between calls changes which WorkFlow API is reached.
            return await _integrationManager.Post<RequestSearch, PagingResult<ChangeEmployeeDataRequestOutPutGridModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest/SearchChangeEmployeeDataRequest", searchModel);
        }

        /// <summary>
        /// Takes an int id and calls the GetDetails route, while GetChangeEmployeeDataRequest below
        /// takes an untyped key and calls the bare resource route; both return the same model type.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> ChangeEmployeeDataRequestGetDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetChangeEmployeeDataRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest", key);
        }

        /// <summary>
        /// Returns an EmployeeModel from the workflow API rather than a request model, which gives
        /// a caller the employee's current values to set beside the requested changes.
        /// </summary>
        public async Task<WebApiResponse<EmployeeModel>> GetEmployeeOldData(object key)
        {
            return await _integrationManager.Get<EmployeeModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest/GetEmployeeOldData", key);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddChangeEmployeeDataRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest", model);
        }

        /// <summary>
        /// The id sent with the PUT is model.MasterRequestCode; the key argument is not read, so
        /// the caller must set MasterRequestCode on the model for the right request to be updated.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditChangeEmployeeDataRequest(ApiMasterRequestsModel model, object key)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// The bool result is whatever the API returns for the delete; it is passed through without
        /// checking.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveChangeEmployeeDataRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest", key);
        }

        /// <summary>
        /// Takes no arguments, so the list of employee data types comes from the API alone and is
        /// fetched again on every call.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeDataTypeModel>>> GetEmployeeDataType()
        {
            return await _integrationManager.Get<List<EmployeeDataTypeModel>>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest/GetEmployeeDataType");
        }
        /// <summary>
        /// Uses the GetWithOutSigById route; the housing and client transfer sections below call a
        /// route of the same name under their own resources.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetChangeEmployeeDataWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ChangeEmployeeDataRequest/GetWithOutSigById", key);
        }





        /// <summary>
        /// New employees requests follow the same search, details, get, add, edit and remove
        /// pattern as above, but with NewEmployeesRequestModel in place of the master request
        /// model.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<NewEmployeesRequestGridModel>>> GetSearchNewEmployeesRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<NewEmployeesRequestGridModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/SearchNewEmployeesRequest", searchModel);
        }

        public async Task<WebApiResponse<NewEmployeesRequestModel>> GetNewEmployeesRequestDetails(int id)
        {
            return await _integrationManager.Get<NewEmployeesRequestModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<NewEmployeesRequestModel>> GetNewEmployeesRequest(object key)
        {
            return await _integrationManager.Get<NewEmployeesRequestModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest", key);
        }

        /// <summary>
        /// The same for the session's location code (no location is location 0).
        /// </summary>
        public Task<WebApiResponse<List<ApiSecurityUserModel>>> FindUsersByGroup(byte? LocationCode, int UserCode, int? goupCode)
        {
            // GetValueOrDefault turns a null location into 0, and the (int) cast widens the byte
            // so this call goes to the int overload below rather than back to this one; for
            // example LocationCode 5 is sent as 5 and null is sent as 0.
            return FindUsersByGroup((int)LocationCode.GetValueOrDefault(), UserCode, goupCode);
        }

        public async Task<WebApiResponse<List<ApiSecurityUserModel>>> FindUsersByGroup(int LocationCode, int UserCode, int? goupCode)
        {
            // The dictionary keys are the parameter names the endpoint receives, so the goupCode
            // argument is sent as "groupCode"; goupCode is put in the dictionary even when it is
            // null.
            var parameters = new Dictionary<string, object> { { "locationCode", LocationCode }, { "userCode", UserCode }, { "groupCode", goupCode } };
            return await _integrationManager.Get<List<ApiSecurityUserModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/FindUsersByGroup", parameters);
        }

        /// <summary>
        /// This lookup and the branch one below use the shared WfCommon route rather than a
        /// request-specific resource.
        /// </summary>
        public async Task<WebApiResponse<BudgetModel>> GetPostionBudgetDetails(string positionCode, string sectionCode)
        {
            var parameters = new Dictionary<string, object> { { "positionCode", positionCode }, { "sectionCode", sectionCode } };
            return await _integrationManager.Get<BudgetModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "WfCommon/GetPostionBudgetDetails", parameters);
        }

        /// <summary>
        /// Unlike GetPostionBudgetDetails, this one picks the budget by branch id together with
        /// central section and position codes, which are sent under their own parameter names.
        /// </summary>
        public async Task<WebApiResponse<BudgetModel>> GetBranchPostionBudgetDetails(int branchId, string sectionCentralCode, string positionCentralCode)
        {
            var parameters = new Dictionary<string, object> { { "branchId", branchId }, { "sectionCentralCode", sectionCentralCode }, { "positionCentralCode", positionCentralCode } };
            return await _integrationManager.Get<BudgetModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "WfCommon/GetBranchPostionBudgetDetails", parameters);
        }

        /// <summary>
        /// Sent as a POST so the search model travels in the body, even though the call only reads
        /// replacement data.
        /// </summary>
        public async Task<WebApiResponse<BranchStaffReplacementDataModel>> GetBranchStaffReplacementData(BranchStaffReplacementDataSearchModel searchModel)
        {
            return await _integrationManager.Post<BranchStaffReplacementDataSearchModel, BranchStaffReplacementDataModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/GetBranchStaffReplacementData", searchModel);
        }

        /// <summary>
        /// Returns a bare int from the API, where the master-request adds in this class return a
        /// MasterRequestPostResponseModel.
        /// </summary>
        public async Task<WebApiResponse<int>> AddNewEmployeesRequest(NewEmployeesRequestModel model)
        {
            return await _integrationManager.Post<NewEmployeesRequestModel, int>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest", model);
        }

        /// <summary>
        /// As with the other edits, the PUT id comes from model.NewEmployeesRequestCode and the key
        /// argument is not read.
        /// </summary>
        public async Task<WebApiResponse<int>> EditNewEmployeesRequest(NewEmployeesRequestModel model, object key)
        {
            return await _integrationManager.Put<NewEmployeesRequestModel, int>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest", model, model.NewEmployeesRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveNewEmployeesRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest", key);
        }

        /// <summary>
        /// Posts the whole status model to the ChangeEmployemntStatus route and returns the int the
        /// API sends back; the route name keeps the method's spelling, so renaming one without the
        /// other breaks the call.
        /// </summary>
        public async Task<WebApiResponse<int>> ChangeEmployemntStatus(NewEmployeesRequestStatusModel model)
        {
            return await _integrationManager.Post<NewEmployeesRequestStatusModel, int>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/ChangeEmployemntStatus", model);
        }

        /// <summary>
        /// The int id is sent to the status history route, whose result is a list of history
        /// entries for that request.
        /// </summary>
        public async Task<WebApiResponse<List<NewEmployeesRequestEmploymentStatusHistoryModel>>> EmploymentStatusHistory(int id)
        {
            return await _integrationManager.Get<List<NewEmployeesRequestEmploymentStatusHistoryModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/GetNewEmployeesRequestEmploymentStatusHistory", id);
        }

        /// <summary>
        /// Both the request id and its current status are sent as named parameters, so the status
        /// model returned depends on the pair and not on the id alone.
        /// </summary>
        public async Task<WebApiResponse<NewEmployeesRequestStatusModel>> GetNewEmployeesRequestStatus(int requestId, int currentStatus)
        {
            var parameters = new Dictionary<string, object> { { "requestId", requestId }, { "currentStatus", currentStatus } };
            return await _integrationManager.Get<NewEmployeesRequestStatusModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewEmployeesRequest/GetNewEmployeesRequestStatus", parameters);
        }

        /// <summary>
        /// Housing employee requests reuse ApiMasterRequestsModel and
        /// MasterRequestPostResponseModel, so they share the change-of-data section's shapes but
        /// use HousingEmployeeRequest routes.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HousingEmployeeRequestOutPutGridModel>>> GetSearchHousingEmployeeRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<HousingEmployeeRequestOutPutGridModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest/SearchHousingEmployeeRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> HousingEmployeeRequestGetDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHousingEmployeeRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest", key);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddHousingEmployeeRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest", model);
        }

        /// <summary>
        /// The id for the PUT is taken from model.MasterRequestCode; the key argument is not read.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditHousingEmployeeRequest(ApiMasterRequestsModel model, object key)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveHousingEmployeeRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHousingEmployeeRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// The code is wrapped in a one-entry dictionary so it reaches the endpoint under the name
        /// "masterRequestCode", while GetRequestsConditionById below passes its code directly as
        /// the key.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckHaveAnySignatureDoneAndNotCanceled(int masterRequestCode)
        {
            var parameters = new Dictionary<string, object> { { "masterRequestCode", masterRequestCode } };
            return await _integrationManager.Get<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "HousingEmployeeRequest/CheckHaveAnySignatureDoneAndNotCanceled", parameters);
        }


        /// <summary>
        /// Transfer requests from a department search into TransferRequestOutPutGridModel pages and
        /// otherwise use the master request models.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<TransferRequestOutPutGridModel>>> GetSearchTransferRequestFromDepartment(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<TransferRequestOutPutGridModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/SearchTransferRequestFromDepartment", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTransferRequestFromDepartment(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment", key);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddTransferRequestFromDepartment(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment", model);
        }

        /// <summary>
        /// As in the other edits, model.MasterRequestCode supplies the PUT id and the key argument
        /// is not read.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditTransferRequestFromDepartment(ApiMasterRequestsModel model, object key)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment", model, model.MasterRequestCode);
        }

        /// <summary>
        /// This route is named GetTransferRequestFromDepartmentWithOutSigById, not
        /// GetWithOutSigById as in the other sections, so copying a route between sections needs
        /// care.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTransferRequestFromDepartmentWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetTransferRequestFromDepartmentWithOutSigById", key);
        }

        public async Task<WebApiResponse<bool>> RemoveTransferRequestFromDepartment(object key)
        {
            return await _integrationManager.Delete<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment", key);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTransferRequestFromDepartmentDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetDetails", id);
        }

        /// <summary>
        /// Returns an IList of condition rows for one master request, requested by passing the code
        /// directly as the key.
        /// </summary>
        public async Task<WebApiResponse<IList<MasterRequestsConditionModel>>> GetRequestsConditionById(int masterRequestCode)
        {
            return await _integrationManager.Get<IList<MasterRequestsConditionModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetRequestsConditionById", masterRequestCode);
        }

        /// <summary>
        /// masterRequestCode is nullable and is put in the dictionary even when null, so a call can
        /// ask for a position's conditions with no request attached.
        /// </summary>
        public async Task<WebApiResponse<IList<MasterRequestsConditionModel>>> GetPositionConditionRead(string positionCode, int? masterRequestCode)
        {
            var parameters = new Dictionary<string, object> { { "positionCode", positionCode }, { "masterRequestCode", masterRequestCode } };
            return await _integrationManager.Get<IList<MasterRequestsConditionModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetPositionConditionRead", parameters);
        }

        /// <summary>
        /// Sends the employee code with the request type id, so one employee can get different
        /// request data for different request types.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetRequestDataEmpInfoAndTrack(int employeeCode, int requestTypeId)
        {
            var parameters = new Dictionary<string, object> { { "employeeCode", employeeCode }, { "requestTypeId", requestTypeId } };
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetRequestDataEmpInfoAndTrack", parameters);
        }

        /// <summary>
        /// The transfer reasons are typed as PromotionReasonModel through the alias at the top,
        /// which binds the name to Models.Common so it does not clash with any other type of that
        /// name among the usings.
        /// </summary>
        public async Task<WebApiResponse<List<PromotionReasonModel>>> GetTransferReasons()
        {
            return await _integrationManager.Get<List<PromotionReasonModel>>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "TransferRequestFromDepartment/GetTransferReasons");
        }


        /// <summary>
        /// Unlike the other searches here, the reply is a plain List rather than a PagingResult, so
        /// no paging data comes back with the rows.
        /// </summary>
        public async Task<WebApiResponse<List<ApiClientMasterRequestsModel>>> GetSearchClientTransferRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<ApiClientMasterRequestsModel>>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest/SearchClientTransferRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiClientMasterRequestsModel>> GetClientTransferRequest(object key)
        {
            return await _integrationManager.Get<ApiClientMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest", key);
        }

        /// <summary>
        /// Client transfer requests use ApiClientMasterRequestsModel for both input and output,
        /// while add and edit still return MasterRequestPostResponseModel.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddClientTransferRequest(ApiClientMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiClientMasterRequestsModel, MasterRequestPostResponseModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest", model);
        }

        /// <summary>
        /// The argument named ke is not read; the PUT id comes from model.MasterRequestCode.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditClientTransferRequest(ApiClientMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiClientMasterRequestsModel, MasterRequestPostResponseModel>(
               CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveClientTransferRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest", key);
        }

        /// <summary>
        /// Fetches by int id through the GetDetails route, the same pattern as the other sections'
        /// details methods.
        /// </summary>
        public async Task<WebApiResponse<ApiClientMasterRequestsModel>> GetClientTransferRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiClientMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest/GetDetails", id);
        }

        /// <summary>
        /// Calls the GetWithOutSigById route under the ClientTransferRequest resource and returns
        /// the client model.
        /// </summary>
        public async Task<WebApiResponse<ApiClientMasterRequestsModel>> GetClientTransferRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiClientMasterRequestsModel>(
                CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "ClientTransferRequest/GetWithOutSigById", key);
        }
    }
}
