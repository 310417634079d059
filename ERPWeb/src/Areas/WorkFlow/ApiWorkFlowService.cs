/*
 * A thin client that forwards workflow, employee lookup, inventory and section/department request
 * operations to remote web APIs. Each call reads the current user's client from
 * CommonHelper.CurrentUser, resolves a base address with GetApiByKey using either
 * ClientApi.Integration or ClientApi.Inventory, and hands it to the injected IIntegrationManager
 * together with a relative route and any arguments. The manager's WebApiResponse is awaited and
 * returned as is, with no retries, mapping or caching, so success flags and errors come entirely
 * from the manager and the remote endpoint. The class holds no state beyond the manager, and the
 * current user must be available whenever a method runs, because the base address is resolved
 * again on every call.
 */
using Azure;
using ERPWeb.Helper;
using Kendo.Mvc;
using Models.Common;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ProcessDALTATO;
using NodaTime.TimeZones;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Policy;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Every remote call goes through this property. Because it is publicly settable, a
        /// different manager assigned after construction is used by all later calls.
        /// </summary>
        public IIntegrationManager _integrationManager { get; set; }

        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Only the integration manager is kept; the header data argument is not stored. A null
        /// manager is not checked here, so it would only fail when the first remote call is made.
        /// </summary>
        public ApiWorkFlowService(IIntegrationManager integrationManager, HeaderData headerDat)
        {
            _integrationManager = integrationManager;

        }
        /// <summary>
        /// Posts the model to the Integration API and expects the same model type back. Any result
        /// the server fills in therefore arrives as a new object inside the response, not in the
        /// argument.
        /// </summary>
        public async Task<WebApiResponse<DALTATOServicesModel>> DALTATOServicesExec(DALTATOServicesModel model)
        {
            return await _integrationManager.Post<DALTATOServicesModel, DALTATOServicesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"DALTATOServicesCall/DALTATOServicesExec", model);
        }

        #region FrameWork
        /// <summary>
        /// The employee lookups in this region send no arguments, so the returned list is shaped
        /// only by the route and by whatever the server takes from the request itself.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesNotActiveOrVacation()
        {
            return await _integrationManager.Get<IList<EmployeeLookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetEmployeesNotActiveOrVacation");
        }

        public async Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesNotActive()
        {
            return await _integrationManager.Get<IList<EmployeeLookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetEmployeesNotActive");
        }
        public async Task<WebApiResponse<IList<EmployeeLookupModel>>> GetResignationWithActiveEmployees()
        {
            return await _integrationManager.Get<IList<EmployeeLookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetResignationWithActiveEmployees");
        }

        /// <summary>
        /// No user identifier is passed, so the privilege filtering implied by the route can only
        /// come from what the server derives from the request.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesByUserPrivilege()
        {
            return await _integrationManager.Get<IList<EmployeeLookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetEmployeesByUserPrivilege");
        }

        public async Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesByRequestType(int requestTypeId)
        {
            // The dictionary keys are sent as named parameters, so their spelling has to match the
            // endpoint's parameter names; renaming the C# argument alone changes nothing remotely.
            var parms = new Dictionary<string, object> {
                { "requestTypeId",requestTypeId }
            };
            return await _integrationManager.Get<IList<EmployeeLookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetEmployeesByRequestType", parms);
        }

        /// <summary>
        /// Uses POST rather than GET so the list of ids travels in the body instead of the query.
        /// An empty list is still sent and the server decides what to return.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesByIDs(List<int> listEmployeeId)
        {
            return await _integrationManager.Post<List<int>,List<EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetEmployeesByIDs", listEmployeeId);
        }


        public async Task<WebApiResponse<WorkFlowNotificationModel>> GetWorkFlowNotifications(int? requestTypeId)
        {
            // requestTypeId is nullable and is stored in the dictionary even when null; how a null
            // value is sent is left to the integration manager.
            var parms = new Dictionary<string, object> {
                { "requestTypeId",requestTypeId }
            };
            return await _integrationManager.Get<WorkFlowNotificationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetWorkFlowNotifications", parms);
        }

        /// <summary>
        /// This paged search posts the whole search model, so paging and filter fields come from
        /// it. The result type is fully qualified to name the PagingResult from
        /// DALTATOArchitectureBase.Paging.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<RequestSigAutoApprovedModel>>> GetRequestSigAutoApproved(EmpRequestSearch searchModel)
        {
            return await _integrationManager.Post<EmpRequestSearch, DALTATOArchitectureBase.Paging.PagingResult<RequestSigAutoApprovedModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"WfCommon/GetRequestSigAutoApproved", searchModel);
        }
        #endregion
        #region Inventory
        /// <summary>
        /// From here on, calls in this region resolve the Inventory API instead of the Integration
        /// API.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.ERP.INV.ItemCardModel>>> GetItemCard()
        {
            return await _integrationManager.Get<IList<Models.ERP.INV.ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemCard");
        }

        public async Task<WebApiResponse<IList<Models.ERP.INV.ItemCardModel>>> GetItemCarForRequest(int? srchNatureItemCode, int? srchItemCategoryCode, int? srchItemGroupCode, int? srchItemTypeCode)
        {
            // All four filters are always added, including nulls, so the endpoint receives every
            // key whether or not a filter was chosen.
            var parms = new Dictionary<string, object> {
                { "srchNatureItemCode",srchNatureItemCode },
                { "srchItemCategoryCode",srchItemCategoryCode },
                { "srchItemGroupCode",srchItemGroupCode },
                { "srchItemTypeCode",srchItemTypeCode }
            };
            return await _integrationManager.Get<IList<Models.ERP.INV.ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemCard/GetItemCarForRequest", parms);
        }

        public async Task<WebApiResponse<IList<Models.ERP.INV.ItemUnitModel>>> GetItemUnit()
        {
            return await _integrationManager.Get<IList<Models.ERP.INV.ItemUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemUnit");
        }

        /// <summary>
        /// Shares the ItemUnit route with the parameterless overload; only the extra key argument
        /// makes it a single-item request, and how the key is put into the address is up to the
        /// manager.
        /// </summary>
        public async Task<WebApiResponse<Models.ERP.INV.ItemUnitModel>> GetItemUnit(object key)
        {
            return await _integrationManager.Get<Models.ERP.INV.ItemUnitModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemUnit", key);
        }

        /// <summary>
        /// Same pattern as the keyed ItemUnit call: the ItemCard route with a key returns one card,
        /// while the parameterless overload returns the whole list.
        /// </summary>
        public async Task<WebApiResponse<Models.ERP.INV.ItemCardModel>> GetItemCard(object key)
        {
            return await _integrationManager.Get<Models.ERP.INV.ItemCardModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemCard", key);
        }

        /// <summary>
        /// Unit lookup by card goes through the ItemCard controller route, not the ItemUnit one.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.ERP.INV.ItemUnitModel>>> GetItemUnitByCard(int itemCardCode)
        {
            var parms = new Dictionary<string, object> {
                { "itemCardCode",itemCardCode }
            };
            return await _integrationManager.Get<IList<Models.ERP.INV.ItemUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"ItemCard/GetItemUnitByCard", parms);
        }

        public async Task<WebApiResponse<IList<Models.ERP.INV.StoreModel>>> GetStore()
        {
            return await _integrationManager.Get<IList<Models.ERP.INV.StoreModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"Store");
        }

        public async Task<WebApiResponse<Models.ERP.INV.StoreModel>> GetStore(object key)
        {
            return await _integrationManager.Get<Models.ERP.INV.StoreModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"Store", key);
        }

        /// <summary>
        /// Returns the ids of the stores linked to a user; GetStoreUserIdz below is the reverse
        /// lookup and returns user ids for one store.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> GetStoreIdz(int userCode)
        {
            var parms = new Dictionary<string, object> {
                { "userCode",userCode }
            };
            return await _integrationManager.Get<List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreUserPrivilege/GetStoreIdz", parms);
        }

        public async Task<WebApiResponse<List<int>>> GetStoreUserIdz(int storeCode)
        {
            var parms = new Dictionary<string, object> {
                { "storeCode",storeCode }
            };
            return await _integrationManager.Get<List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreUserPrivilege/GetStoreUserIdz", parms);
        }

        public async Task<WebApiResponse<Models.ERP.INV.TransactionTypeModel>> GetTransactionType(object key)
        {
            return await _integrationManager.Get<Models.ERP.INV.TransactionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"TransactionType", key);
        }

        public async Task<WebApiResponse<Models.ERP.INV.TransactionTypeUserPrivilegeModel>> GetTransactionTypeUserPrivilege(int transactionTypeCode, int userCode)
        {
            // Both codes go into one dictionary, and the key order here differs from the method's
            // parameter order.
            var parms = new Dictionary<string, object> {
                { "userCode",userCode },
                { "transactionTypeCode",transactionTypeCode }
            };
            return await _integrationManager.Get<Models.ERP.INV.TransactionTypeUserPrivilegeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"TransactionTypeUserPrivilege/GetTransactionTypeUserPrivilege", parms);
        }

        /// <summary>
        /// The route is StoreTransaction/GetSerialNo, not a name matching this method, and the
        /// value comes back as a plain int inside the response.
        /// </summary>
        public async Task<WebApiResponse<int>> GetTransactionSerialNo(int storeCode, int transactionTypeCode)
        {
            var parms = new Dictionary<string, object> {
                { "storeCode",storeCode },
                { "transactionTypeCode",transactionTypeCode }
            };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction/GetSerialNo", parms);
        }

        /// <summary>
        /// Creates a store transaction by POST to the base StoreTransaction route; the saved
        /// master, as returned by the server, comes back in the response.
        /// </summary>
        public async Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> AddStoreTransaction(Models.ERP.INV.StoreTransactionMasterModel model)
        {
            return await _integrationManager.Post<Models.ERP.INV.StoreTransactionMasterModel, Models.ERP.INV.StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction", model);
        }

        public async Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> EditStoreTransaction(Models.ERP.INV.StoreTransactionMasterModel model, object key)
        {
            // The key sent with the PUT is model.StoreTransactionMasterCode; the key argument of
            // this method is not used, so the model must carry the code of the record being
            // updated.
            return await _integrationManager.Put<Models.ERP.INV.StoreTransactionMasterModel, Models.ERP.INV.StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction", model, model.StoreTransactionMasterCode);
        }

        /// <summary>
        /// The keyed overload fetches one transaction; the overload taking a search model posts to
        /// a list route instead.
        /// </summary>
        public async Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> GetStoreTransaction(object key)
        {
            return await _integrationManager.Get<Models.ERP.INV.StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction", key);
        }

        /// <summary>
        /// Paged and unpaged searches take the same search model but go to different routes:
        /// SearchStoreTransaction returns a PagingResult and SearchStoreTransactionList below
        /// returns a plain list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<Models.ERP.INV.StoreTransactionMasterModel>>> GetStoreTransactionPaged(Models.ERP.INV.SearchStoreTransactionModel searchModel)
        {
            return await _integrationManager.Post<Models.ERP.INV.SearchStoreTransactionModel, DALTATOArchitectureBase.Paging.PagingResult<Models.ERP.INV.StoreTransactionMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction/SearchStoreTransaction", searchModel);
        }

        public async Task<WebApiResponse<IList<Models.ERP.INV.StoreTransactionMasterModel>>> GetStoreTransaction(Models.ERP.INV.SearchStoreTransactionModel searchModel)
        {
            return await _integrationManager.Post<Models.ERP.INV.SearchStoreTransactionModel, IList<Models.ERP.INV.StoreTransactionMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction/SearchStoreTransactionList", searchModel);
        }

        /// <summary>
        /// Posts a signature model but receives the master transaction back, so the caller gets the
        /// transaction as the server has it after the signature is saved.
        /// </summary>
        public async Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> SaveStoreTransactionSignature(Models.ERP.INV.StoreTransactionSignatureModel model)
        {
            return await _integrationManager.Post< Models.ERP.INV.StoreTransactionSignatureModel,  Models.ERP.INV.StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Inventory), $"StoreTransaction/SaveStoreTransactionSignature", model);
        }
        #endregion
        #region SECTION & Department
        /// <summary>
        /// Section and department requests use the Integration API. Each of the two request
        /// families in this region has the same set of search, get, add, edit, remove, details and
        /// without-signature calls.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<NewSectionDepartRequestPutPutGridModel>>> GetSearchNewSectionDepartRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<NewSectionDepartRequestPutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest/SearchNewSectionDepartRequest", searchModel);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartRequest(object key)
        {
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest", key);
        }

        /// <summary>
        /// The add call returns a MasterRequestPostResponseModel, not the request model that was
        /// sent.
        /// </summary>
        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddNewSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel, global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest", model);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditNewSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke)
        {
            // As with store transactions, the PUT key comes from model.MasterRequestCode and the
            // ke argument is not used.
            return await _integrationManager.Put<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel, global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// The delete result is a bool inside the response; what true or false means is decided by
        /// the server.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveNewSectionDepartRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest", key);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartRequestDetails(int id)
        {
            // The id is passed as the key after the GetDetails route segment, not as a named
            // parameter.
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest/GetDetails", id);

        }
        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartWithOutSigById(object key)
        {
            // Uses a separate route, GetWithOutSigById, from the plain keyed get above; its result
            // has the same model type.
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"NewSectionDepartRequest/GetWithOutSigById", key);

        }

        /// <summary>
        /// Same pattern as the new-request calls above, but against the ChangeSectionDepartRequest
        /// routes and returning its own grid model for search results.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ChangeSectionDepartRequestOutPutGridModel>>> GetSearchChangeSectionDepartRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<ChangeSectionDepartRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest/SearchChangeSectionDepartRequest", searchModel);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartRequest(object key)
        {
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest", key);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddChangeSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel, global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest", model);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditChangeSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke)
        {
            // The PUT key again comes from model.MasterRequestCode; the ke argument is not used.
            return await _integrationManager.Put<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel, global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveChangeSectionDepartRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest", key);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartRequestDetails(int id)
        {
            // Details by numeric id, passed as the key after the GetDetails segment, as in the
            // new-request version.
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest/GetDetails", id);

        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartWithOutSigById(object key)
        {
            return await _integrationManager.Get<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"ChangeSectionDepartRequest/GetWithOutSigById", key);

        }
        #endregion
        #region Branch Request Signatures
        /// <summary>
        /// The branch version posts the same RequestSearch but returns a plain list, while the
        /// MasterRequestsSignatures search below returns a paged result.
        /// </summary>
        public async Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetBranchRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<ApiMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"BranchMasterRequestsSignatures/GetRequestSignaturesByUser", searchModel);
        }

        public async Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetRequestWithBusinessDetails(int requestId, int branchId)
        {
            // The request and branch ids are both needed to pick the business details, and both go
            // out as named parameters.
            var parms = new Dictionary<string, object> {
                { "requestId",requestId },
                { "branchId",branchId }
            };

            // ApiMasterRequestsModel here is the same type as the globally qualified name in the
            // signature, reached through the Models.WorkFlow.ApiDto using.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"BranchMasterRequestsSignatures/GetRequestWithBusiness", parms);

        }
        #endregion
        #region Master Request Signatures
        public async Task<WebApiResponse<List<EmployeeModel>>> CancelRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            // Cancelling posts the whole request model and returns a list of employees, not the
            // cancelled request.
            return await _integrationManager.Post<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel, List<EmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"MasterRequestsSignatures/CancelRequest", model);
        }

        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>>> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            // Returns one page of signature records for the search model, wrapped in the
            // DALTATOArchitectureBase PagingResult.
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.ApiDto.ApiMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration), $"MasterRequestsSignatures/GetRequestSignaturesByUser", searchModel);
        }

        #endregion
    }
}
