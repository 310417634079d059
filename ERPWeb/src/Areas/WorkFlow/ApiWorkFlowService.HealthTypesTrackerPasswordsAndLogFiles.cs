/*
 * Forwards helpdesk, health certificate, request tracker, blocked password and exception log
 * operations to the workflow web API. Each method gets the current user's client workflow API base
 * address through CommonHelper.CurrentUser.Client.GetApiByKey. It passes that address, a relative
 * route and any argument to the shared _integrationManager, then awaits and returns its
 * WebApiResponse as is. The methods keep no state of their own, so the integration manager and the
 * current-user context must be ready whenever any method runs. Create, read, update and delete
 * groups share one bare route and differ only by HTTP verb, while searches and custom actions use
 * a sub-route.
 */
#region

using ERPWeb.Helper;
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.ComponentModel.Design;
using System.Net.Http;

#endregion
namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region HelpdeskRequest

        /// <summary>
        /// Returns the helpdesk type lookup from HelpdeskRequest/GetHelpdeskTypes, making a fresh
        /// request on every call.
        /// </summary>
        public async Task<WebApiResponse<List<LookUpModel>>> GetHelpdeskTypes()
        {
            return await _integrationManager.Get<List<LookUpModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HelpdeskRequest/GetHelpdeskTypes");
        }

        /// <summary>
        /// Posts the id as the request body and returns the integer the workflow API answers with.
        /// </summary>
        public async Task<WebApiResponse<int>> CreateWorkItem(int id)
        {
            return await _integrationManager.Post<int,int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HelpdeskRequest/CreateWorkItem", id);
        }

        #endregion

        #region HealthCertificateRequest

        /// <summary>
        /// Uses the fully qualified Models.Personal.PositionModel because none of the usings above
        /// import the Models.Personal namespace.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Personal.PositionModel>>> GetPositionsHealthCertificate()
        {
            return await _integrationManager.Get<List<Models.Personal.PositionModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateRequest/GetPositionsHealthCertificate");
        }

        #endregion

        #region HealthCertificateType
        /// <summary>
        /// Returns the whole type list without paging, unlike HealthCertificateType_Read, which
        /// goes through the search route and returns a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<IList<HealthCertificateTypeListModel>>> GetHealthCertificateTypeList()
        {
            return await _integrationManager.Get<IList<HealthCertificateTypeListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType/GetHealthCertificateTypeList");
        }

        /// <summary>
        /// The QuickSearchModel is sent as the POST body to the GetHealthCertificateTypeSearch
        /// route, so the method name and the route it calls differ.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HealthCertificateTypeModel>>> HealthCertificateType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<HealthCertificateTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType/GetHealthCertificateTypeSearch",search);
        }

        /// <summary>
        /// Get, Add, Edit and Remove all target the same HealthCertificateType route and differ
        /// only by HTTP verb; here the key object is passed to the integration manager along with
        /// that route.
        /// </summary>
        public async Task<WebApiResponse<HealthCertificateTypeModel>> GetHealthCertificateType(object key)
        {
            return await _integrationManager.Get<HealthCertificateTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType", key);
        }

        public async Task<WebApiResponse<HealthCertificateTypeModel>> AddHealthCertificateType(HealthCertificateTypeModel model)
        {
            return await _integrationManager.Post<HealthCertificateTypeModel, HealthCertificateTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType", model);
        }

        /// <summary>
        /// The key sent with the PUT is read from model.HealthCertificateTypeCode, so the model
        /// must carry the code of the record being edited.
        /// </summary>
        public async Task<WebApiResponse<HealthCertificateTypeModel>> EditHealthCertificateType(HealthCertificateTypeModel model, object key)
        {
            return await _integrationManager.Put<HealthCertificateTypeModel, HealthCertificateTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType", model, model.HealthCertificateTypeCode);
        }

        /// <summary>
        /// The bool comes from the API inside the WebApiResponse, so callers should check
        /// IsSucceded as well as the returned value.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveHealthCertificateType(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "HealthCertificateType", key);
        }
        #endregion

        #region Request Tracker

        /// <summary>
        /// Sends the whole search model as the POST body, so filters and paging go in one request
        /// and a PagingResult of grid rows comes back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RequestTrackerOutPutGridModel>>> GetRequestTrackerByUser(
            RequestTrackerSearchModel searchModel)
        {
            return await
                _integrationManager
                    .Post<RequestTrackerSearchModel, PagingResult<RequestTrackerOutPutGridModel>>(
                        CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                        "RequestTracker/GetRequestTrackerByUser", searchModel);
        }

        /// <summary>
        /// Sends the whole update-list model in the PUT body with no separate key, unlike the
        /// health certificate edit.
        /// </summary>
        public async Task<WebApiResponse<RequestTrackerUpdateListModel>> EditRequestTracker(
            RequestTrackerUpdateListModel model)
        {
            return await _integrationManager.Put<RequestTrackerUpdateListModel, RequestTrackerUpdateListModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "RequestTracker/EditRequestTracker", model);
        }

        public async Task<WebApiResponse<List<LookupModel>>> GetFollowStatusRequestTracker()
        {
            return await _integrationManager.Get<List<LookupModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "RequestTracker/GetFollowStatusRequestTracker");
        }


        /// <summary>
        /// Blocked passwords use the same layout: a search goes by POST to GetAllSearch, then Get,
        /// Post, Put and Delete work on the bare BlockedPasswords route.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BlockedPasswordsModel>>> GetBlockedPasswordsSearch(QuickSearchModel searchModel)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BlockedPasswordsModel>>
                (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                    "BlockedPasswords/GetAllSearch", searchModel);
        }

        public async Task<WebApiResponse<BlockedPasswordsModel>> GetBlockedPasswordsById(int id)
        {
            return await _integrationManager.Get<BlockedPasswordsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "BlockedPasswords", id);
        }

        public async Task<WebApiResponse<int>> AddBlockedPasswords(BlockedPasswordsModel model)
        {
            return await _integrationManager.Post<BlockedPasswordsModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "BlockedPasswords", model);
        }

        /// <summary>
        /// No key goes with this PUT, so the record is identified only by what the model carries.
        /// </summary>
        public async Task<WebApiResponse<int>> EditBlockedPasswords(BlockedPasswordsModel model)
        {
            return await _integrationManager.Put<BlockedPasswordsModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "BlockedPasswords", model);
        }
        public async Task<WebApiResponse<int>> DeleteBlockedPasswords(int id)
        {
            return await _integrationManager.Delete<int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "BlockedPasswords", id);
        }

        /// <summary>
        /// The password goes in the POST body, and the bool returned is the API's answer on whether
        /// it contains a blocked word.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsPasswordContainsBlockedWord(string password)
        {
            return await _integrationManager.Post<string, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "BlockedPasswords/CheckIsPasswordContainsBlockedWord", password);
        }

        #endregion
      
        #region LogExceptionFile
        /// <summary>
        /// LogExceptionFileSearcModel is used exactly as the search type is named in the model
        /// project.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<LogExceptionFileGridModel>>> GetLogExceptionFileSearch(LogExceptionFileSearcModel searchModel)
        {
            return await _integrationManager.Post<LogExceptionFileSearcModel, PagingResult<LogExceptionFileGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "LogExceptionFile/GetAllSearch", searchModel);
        }

        public async Task<WebApiResponse<LogExceptionFileModel>> GetLogExceptionFileById(int id)
        {
            return await _integrationManager.Get<LogExceptionFileModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "LogExceptionFile", id);
        }

        /// <summary>
        /// Uses the GetDetailById sub-route and a separate detail model, while
        /// GetLogExceptionFileById uses the bare route.
        /// </summary>
        public async Task<WebApiResponse<LogExceptionFileDetailModel>> GetLogExceptionFileDetailById(int id)
        {
            return await _integrationManager.Get<LogExceptionFileDetailModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "LogExceptionFile/GetDetailById", id);
        }
        /// <summary>
        /// Posts the list of ids as one body, so several log files are synchronized in a single
        /// call. The integer result comes from the API.
        /// </summary>
        public async Task<WebApiResponse<int>> SyncLogExceptionFile(List<int> id)
        {
            return await _integrationManager.Post<List<int>, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "LogExceptionFile/SyncLogExceptionFile", id);
        }

        public async Task<WebApiResponse<int>> DeleteLogExceptionFile(int id)
        {
            return await _integrationManager.Delete<int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiWorkFlow),
                "LogExceptionFile", id);
        }


        #endregion


    }
}
