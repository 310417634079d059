/*
 * Forwards workflow screen calls to a remote workflow web API. It covers fingerprint logs taken
 * outside projects and assignment, contract renewal, vehicle, maintenance, general and new job
 * requests. Every method gets the workflow API base address from the current user's client through
 * GetApiByKey(ClientApi.WorkFlow) and chooses a route under a controller name. It then passes the
 * address, route and payload to the Get, Post, Put or Delete method of _integrationManager and
 * returns the awaited Dto.WebApiResponse unchanged. Most request kinds share one shape: a POST
 * search that returns a PagingResult grid page, a GET by key, a POST add and a PUT edit that
 * return MasterRequestPostResponseModel, a DELETE that returns bool, and extra GetDetails reads.
 */
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Common;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using Dto = DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow
{

    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Every filter goes into one query dictionary, including the ones the caller left out, so
        /// a null code or date arrives at the manager as a null entry rather than being dropped
        /// here. Whether null entries show up in the request URL is decided inside
        /// _integrationManager.
        /// </summary>
        public async Task<Dto.WebApiResponse<List<EmployeeFingerAreaPointModel>>> GetFingerprintsOutsideProject(int? employeeCode
            , DateTime? srchFromDate
            , DateTime? SrchToDate
            , int? SrchSectionCode
            , int? SrchDepartmentCode
            , int? SrchFingerAreaCode)
        {
            // Dates are turned into text with the class's _dateTimeFormat instead of the
            // culture-dependent DateTime.ToString() default, so the server always gets the same
            // layout. A date the caller did not supply stays a null string.
            string _srchFromDate = null;
            string _SrchToDate = null;
            if (srchFromDate.HasValue)
                _srchFromDate = srchFromDate.Value.ToString(_dateTimeFormat);
            if (SrchToDate.HasValue)
                _SrchToDate = SrchToDate.Value.ToString(_dateTimeFormat);
            // Example: employeeCode 15 with srchFromDate null, SrchToDate set and all three
            // section, department and area codes null gives six entries. srchFromDate and the
            // three codes hold null, and SrchToDate holds the formatted string. Keys are sent
            // exactly as written, mixed casing included.
            var query = new Dictionary<string, dynamic>
                        {
                         {"employeeCode",employeeCode},
                         {"srchFromDate", _srchFromDate},
                         {"SrchToDate",_SrchToDate },
                         {"SrchSectionCode",SrchSectionCode },
                         {"SrchDepartmentCode",SrchDepartmentCode},
                         {"SrchFingerAreaCode",SrchFingerAreaCode},
                        };
            // GET to FingerprintsOutsideProject/GetFingerprintsOutsideProject. The base address is
            // read from CommonHelper.CurrentUser on each call and never cached, so it follows the
            // client of whoever is current when the call runs.
            return await _integrationManager.Get<List<EmployeeFingerAreaPointModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "FingerprintsOutsideProject/GetFingerprintsOutsideProject", query);
        }

        /// <summary>
        /// Posts the whole log model to UpdateFingerAreaLogInProjects. The reply is read back as
        /// the same FingerAreaLogsModel type that was sent.
        /// </summary>
        public async Task<Dto.WebApiResponse<FingerAreaLogsModel>> UpdateFingerAreaLogInProjects(FingerAreaLogsModel model)
        {
            return await _integrationManager.Post<FingerAreaLogsModel, FingerAreaLogsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "FingerprintsOutsideProject/UpdateFingerAreaLogInProjects", model, null);
        }
        /// <summary>
        /// Reads one log by passing the integer id straight to the manager as the key under
        /// FingerprintsOutsideProject/GetById. The search above sends a named query dictionary
        /// instead.
        /// </summary>
        public async Task<Dto.WebApiResponse<FingerAreaLogsModel>> GetFingerAreaLogById(int id)
        {
            return await _integrationManager.Get<FingerAreaLogsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "FingerprintsOutsideProject/GetById", id);
        }
        #region for assignment request 
        /// <summary>
        /// The search goes by POST with the RequestSearch in the body rather than in a query
        /// string. The reply wraps one PagingResult page of assignment grid rows.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<AssignmentRequestOutPutGridModel>>> GetSearchAssignmentRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<AssignmentRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest/SearchAssignmentRequest", searchModel);
        }

        /// <summary>
        /// The key is typed as object, so whatever the caller supplies reaches the manager
        /// unchanged as the resource key on the bare AssignmentRequest route.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetAssignmentRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest", key);
        }

        /// <summary>
        /// Creates a request with a POST of the model to the bare controller route. The server's
        /// reply is read as MasterRequestPostResponseModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddAssignmentRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest", model);
        }

        /// <summary>
        /// The PUT key is model.MasterRequestCode, so the model must already hold the code of the
        /// request being edited. A model that carries some other code sends the update to that
        /// request instead.
        /// </summary>
        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditAssignmentRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// DELETE on the bare AssignmentRequest route with the given key. The reply body is read as
        /// a bool.
        /// </summary>
        public async Task<Dto.WebApiResponse<bool>> RemoveAssignmentRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest", key);
        }

        /// <summary>
        /// Reads by integer id at AssignmentRequest/GetDetails. It returns the same
        /// ApiMasterRequestsModel type as the plain GET; only the route differs.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetAssignmentRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest/GetDetails", id);
        }
        /// <summary>
        /// A third read of the same ApiMasterRequestsModel shape, this time from the
        /// GetWithOutSigById route and with an untyped key.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetAssignmentWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// The contract list is requested with no key or query at all. The result depends only on
        /// the route and the workflow address of the current user's client.
        /// </summary>
        public async Task<Dto.WebApiResponse<List<ContractModel>>> GetAssignmentRequestContracts()
        {
            return await _integrationManager.Get<List<ContractModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "AssignmentRequest/GetAssignmentRequestContracts");
        }
        #endregion for assignment request

        #region for RenewContractRequest

        /// <summary>
        /// Renewal requests follow the assignment pattern: a POST search for a paged grid, then
        /// GET, POST, PUT and DELETE on the RenewContractRequest controller.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<RenewContractRequestOutPutGridModel>>> GetSearchRenewContractRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<RenewContractRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest/SearchRenewContractRequest", searchModel);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetRenewContractRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest", key);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddRenewContractRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest", model);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditRenewContractRequest(ApiMasterRequestsModel model, object ke)
        {
            // As with the assignment edit, the PUT key comes from model.MasterRequestCode, so that
            // code must be set before this call.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest", model, model.MasterRequestCode);
        }

        public async Task<Dto.WebApiResponse<bool>> RemoveRenewContractRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest", key);
        }

        /// <summary>
        /// Integer-id details read at RenewContractRequest/GetDetails. The id goes straight to the
        /// manager rather than into a query dictionary.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetRenewContractRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest/GetDetails", id);
        }
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetRenewContractWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest/GetWithOutSigById", key);
        }
        /// <summary>
        /// Unlike the GetDetails calls, which pass the id directly, this wraps masterRequestCode in
        /// a query dictionary under the name id. Example: a code of 42 is sent as the single entry
        /// id = 42, and the server answers with a bool.
        /// </summary>
        public async Task<Dto.WebApiResponse<bool>> DocumentContract(int masterRequestCode)
        {
            var query = new Dictionary<string, dynamic>
            {
             {"id",masterRequestCode},
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest/DocumentContract", query);
        }
        /// <summary>
        /// The employee lookup for renewal is a POST with the filter model as the body. It returns
        /// a plain List of ApiRenewContractRequestViewModel with no PagingResult wrapper.
        /// </summary>
        public async Task<Dto.WebApiResponse<List<ApiRenewContractRequestViewModel>>> SearchEmployeeRenewContract(GetEmployeesRenewContractModel search)
        {
            return await _integrationManager.Post <GetEmployeesRenewContractModel, List<ApiRenewContractRequestViewModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "RenewContractRequest/GetEmployeesRenewContract",search);
        }

        #endregion for RenewContractRequest


        #region for vehicle request 
        /// <summary>
        /// Vehicle requests repeat the same search, read, add, edit and remove set against the
        /// VehicleRequest controller. The grid rows here are WfVehiclesRequestGridModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<WfVehiclesRequestGridModel>>> GetSearchVehicleRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<WfVehiclesRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest/SearchVehicleRequest", searchModel);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetVehicleRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest", key);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddVehicleRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest", model);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditVehicleRequest(ApiMasterRequestsModel model, object ke)
        {
            // The PUT key comes from model.MasterRequestCode, the same as every other edit in this
            // class.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest", model, model.MasterRequestCode);
        }

        public async Task<Dto.WebApiResponse<bool>> RemoveVehicleRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest", key);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetVehicleRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest/GetDetails", id);
        }
        /// <summary>
        /// The same untyped-key read on the VehicleRequest/GetWithOutSigById route, returning
        /// ApiMasterRequestsModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetVehicleWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "VehicleRequest/GetWithOutSigById", key);
        }
        #endregion for vehicle request
        #region for Maintenance request 
        /// <summary>
        /// Maintenance requests use the same set of calls on the MaintenanceRequest controller.
        /// Their search returns MaintenancesRequestGridModel rows inside a PagingResult.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<MaintenancesRequestGridModel>>> GetSearchMaintenanceRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<MaintenancesRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest/SearchMaintenanceRequest", searchModel);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest", key);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddMaintenanceRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest", model);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditMaintenanceRequest(ApiMasterRequestsModel model, object key)
        {
            // This edit also sends the PUT to model.MasterRequestCode, so the model must carry the
            // code of the stored maintenance request.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest", model, model.MasterRequestCode);
        }
        /// <summary>
        /// Same read pattern as the other GetWithOutSigById calls, here on the MaintenanceRequest
        /// controller.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest/GetWithOutSigById", key);
        }

        public async Task<Dto.WebApiResponse<bool>> RemoveMaintenanceRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest", key);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "MaintenanceRequest/GetDetails", id);
        }
        #endregion for Maintenance request


        /// <summary>
        /// General requests get the same search, CRUD calls and two extra reads on the
        /// GeneralRequest controller. Their paged grid rows are GeneralRequestOutPutGridModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<GeneralRequestOutPutGridModel>>> GetSearchGeneralRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<GeneralRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest/SearchGeneralRequest", searchModel);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetGeneralRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest", key);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddGeneralRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest", model);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditGeneralRequest(ApiMasterRequestsModel model, object ke)
        {
            // The PUT goes to model.MasterRequestCode; a model without that code set cannot target
            // an existing general request.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest", model, model.MasterRequestCode);
        }

        public async Task<Dto.WebApiResponse<bool>> RemoveGeneralRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest", key);
        }

        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetGeneralRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest/GetDetails", id);
        }
        /// <summary>
        /// Untyped-key read on GeneralRequest/GetWithOutSigById, returning the shared
        /// ApiMasterRequestsModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetGeneralWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "GeneralRequest/GetWithOutSigById", key);
        }
        #region for NewJob request 
        /// <summary>
        /// The new job search posts the RequestSearch body to NewJobRequest/SearchNewJobRequest and
        /// gets back a paged page of WfNewJobRequestOutPutGridModel rows.
        /// </summary>
        public async Task<Dto.WebApiResponse<PagingResult<WfNewJobRequestOutPutGridModel>>> GetSearchNewJobRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<WfNewJobRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest/SearchNewJobRequest", searchModel);
        }

        /// <summary>
        /// Integer-id details read for new job requests. Its name puts the verb after the
        /// controller, unlike the Get...Details names above, but the call follows the same
        /// GetDetails route pattern.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> NewJobRequestGetDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest/GetDetails", id);
        }

        /// <summary>
        /// The single read goes to NewJobRequest/GetById, not to the bare controller route that the
        /// plain GET uses for the other request kinds.
        /// </summary>
        public async Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetNewJobRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest/GetById", key);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddNewJobRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest", model);
        }

        public async Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditNewJobRequest(ApiMasterRequestsModel model, object key)
        {
            // The PUT key comes from model.MasterRequestCode, as in every edit in this class.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest", model, model.MasterRequestCode);
        }

        public async Task<Dto.WebApiResponse<bool>> RemoveNewJobRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest", key);
        }

        /// <summary>
        /// masterRequestCode may be null and is still placed in the query dictionary as a null
        /// entry. The conditions come back as an IList of NewJobRequestConditionModel.
        /// </summary>
        public async Task<Dto.WebApiResponse<IList<NewJobRequestConditionModel>>> GetNewJobCondition(int? masterRequestCode)
        {
            var query = new Dictionary<string, dynamic>
            {
                 {"masterRequestCode",masterRequestCode},
            };
            return await _integrationManager.Get<IList<NewJobRequestConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlow), "NewJobRequest/GetNewJobCondition", query);
        }

        #endregion
    }
}
