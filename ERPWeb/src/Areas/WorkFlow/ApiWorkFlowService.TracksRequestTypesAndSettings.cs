/*
 * Thin async client methods for workflow tracks and their max-day rules, request types and their
 * settings, notification email setup, sub-contract groups, document types and contract
 * configuration. Each method resolves the base address with `ClientApi.Personal` from the current
 * user's client, passes a relative path and its input to one call on `_integrationManager`, and
 * returns the `WebApiResponse` unchanged. Nothing is cached or stored between calls, and the
 * methods do not depend on each other. A method's input is sent in one of three ways: as a single
 * key, as a dictionary of named values, or as a request body.
 */
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DALTATOArchitectureBase.Paging;
using Models.DALTATOWebClients;
using Models.Common;
using BLL.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {

        /// <summary>
        /// Passes the caller's key object unchanged to `Delete` on `WfTrack/DeleteTrack`. The bool
        /// in the response is whatever the endpoint reports, and this method does not check it.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTrack(object key)
        {
            var result = await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/DeleteTrack",
                key, true, true);
            return result;
        }

        /// <summary>
        /// Sends four named values to `WfTrack/AddtionalTrack`. `trackMaxDaysId` may be null and is
        /// added as it stands, so the entry exists even when it has no value.
        /// </summary>
        public async Task<WebApiResponse<CustomTrackMaxDaysAndUserTypeModel>> GetAdditionalTrack(int trackId, int? trackMaxDaysId, int actionBy, DateTime? ClientDateTime)
        {
            // The client time is sent as text, not as a `DateTime`. When `ClientDateTime` is null
            // the variable stays null, and the `ClientDateTime` entry carries a null value instead
            // of being left out.
            string clientDateTimeg = null;
            // `DateTime.ToString(format)` uses the current culture for culture-sensitive
            // specifiers, so the text sent can differ between threads with different cultures.
            if (ClientDateTime.HasValue) clientDateTimeg = ClientDateTime.Value.ToString(_dateTimeFormat);

            // The dictionary keys are passed along with the values, so renaming a key or changing
            // its case changes what the call sends.
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "trackId", trackId },
                { "trackMaxDaysId", trackMaxDaysId },
                { "actionBy", actionBy },
                { "ClientDateTime", clientDateTimeg }
            };

            // The path string is the only link to the endpoint, so it must stay spelled exactly as
            // written.
            var result = await _integrationManager.Get<CustomTrackMaxDaysAndUserTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/AddtionalTrack",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// `trackId` is typed `object` and is passed as the key argument of `Get` with no
        /// conversion. The endpoint receives whatever type the caller supplies.
        /// </summary>
        public async Task<WebApiResponse<List<TrackMaxDaysModel>>> TrackMaxDays_Read(object trackId)
        {
            var result = await _integrationManager.Get<List<TrackMaxDaysModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/TrackMaxDays_Read",
                trackId, true, true);

            return result;
        }

        /// <summary>
        /// In `Post&lt;TrackMaxDaysModel, TrackMaxDaysModel&gt;`, the first type matches the body
        /// passed in and the second matches the type wrapped in the returned response.
        /// </summary>
        public async Task<WebApiResponse<TrackMaxDaysModel>> AddTrackMaxdays(TrackMaxDaysModel model)
        {
            var result = await _integrationManager.Post<TrackMaxDaysModel, TrackMaxDaysModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/AddTrackMaxDay"
                , model, true, true);

            return result;
        }

        /// <summary>
        /// The id sent with the `Put` comes from `model.TrackMaxDaysId`, not from any separate
        /// argument. `GetValueOrDefault` turns a null id into 0, so a model with no id is sent with
        /// id 0.
        /// </summary>
        public async Task<WebApiResponse<TrackMaxDaysModel>> EditTrackMaxdays(TrackMaxDaysModel model, object key)
        {
            var result = await _integrationManager.Put<TrackMaxDaysModel, TrackMaxDaysModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/EditTrackMaxDay"
                , model, model.TrackMaxDaysId.GetValueOrDefault(), true, true);

            return result;
        }

        /// <summary>
        /// Deletes through `WfTrack/RemoveTrackMaxDays`, a different path from the one
        /// `RemoveTrack` uses. The key is forwarded as given.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTrackMaxDays(object key)
        {
            var result = await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/RemoveTrackMaxDays",
                key, true, true);
            return result;
        }



        /// <summary>
        /// Sends the request type id and the overload-budget flag as two named values and expects a
        /// list of tracks back.
        /// </summary>
        public async Task<WebApiResponse<List<ApiTrackModel>>> GetTracksByRequestTypeisOverload(int requestTypeId, bool isOverloadBudget)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "requestTypeId", requestTypeId },
                { "isOverloadBudget", isOverloadBudget }
            };

            var result = await _integrationManager.Get<List<ApiTrackModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/GetTracksByRequestTypeisOverload",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// Like `GetTracksByRequestTypeisOverload` but adds `financialPaymentTypeCode` as a third
        /// named value. The response wraps a single `ApiTrackModel` rather than a list.
        /// </summary>
        public async Task<WebApiResponse<ApiTrackModel>> GetTrackByRequestTypeAndFinancialPaymentTypeCode(int requestTypeId, bool isOverloadBudget, int financialPaymentTypeCode)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "requestTypeId", requestTypeId },
                { "isOverloadBudget", isOverloadBudget },
                { "financialPaymentTypeCode", financialPaymentTypeCode }
            };

            var result = await _integrationManager.Get<ApiTrackModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/GetTrackByRequestTypeAndFinancialPaymentTypeCode",
                queryParams, true, true);

            return result;
        }


        /// <summary>
        /// Uses the `Get` overload that takes no key or values, against the bare `WfTrack` path.
        /// </summary>
        public async Task<WebApiResponse<List<ApiTrackModel>>> GetTracks()
        {

            var result = await _integrationManager.Get<List<ApiTrackModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack",
                true, true);

            return result;
        }

        /// <summary>
        /// The endpoint called is `WfTrack/GetAppraisalTracksByRequestType`, which does not share
        /// this method's name. Trace it by that path.
        /// </summary>
        public async Task<WebApiResponse<List<ApiTrackModel>>> GetAppraisalTracksForBonusRequest(int requestTypeId)
        {
            // A single named value. The blank line inside the initializer has no effect on what is
            // sent.
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "requestTypeId", requestTypeId }
          
            };

            var result = await _integrationManager.Get<List<ApiTrackModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/GetAppraisalTracksByRequestType",
                queryParams, true, true);

            return result;
        }

        

        /// <summary>
        /// Same shape as `GetAppraisalTracksForBonusRequest`; only the endpoint path differs.
        /// </summary>
        public async Task<WebApiResponse<List<ApiTrackModel>>> GetAppraisalTracksPromotionByRequestType(int requestTypeId)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "requestTypeId", requestTypeId }
          
            };

            var result = await _integrationManager.Get<List<ApiTrackModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/GetAppraisalTracksPromotionByRequestType",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// `requestTypeCode` and `trackId` are nullable and go in as null when absent. `isClosed`
        /// is a byte, not a bool, so the caller passes a number.
        /// </summary>
        public async Task<WebApiResponse<List<LevelModel>>> GetLevelsByRequestType(int? requestTypeCode, int? trackId, byte isClosed)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "requestTypeCode", requestTypeCode },
                { "trackId", trackId },
                {"isClosed",isClosed }
            };

            var result = await _integrationManager.Get<List<LevelModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/GetLevelsByRequestType",
                queryParams, true, true);

            return result;
        }


        /// <summary>
        /// Uses the single-type `Post&lt;int&gt;` overload with the dictionary as its argument. The
        /// int in the response is whatever the endpoint returns for the copy.
        /// </summary>
        public async Task<WebApiResponse<int>> CopyTrack(object trackId)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "trackId", trackId }
            };

            var result = await _integrationManager.Post<int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "WfTrack/CopyTrack",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// Reads from the `RequestType` controller with no input. The result is typed `IList`,
        /// unlike the `List` results of the track reads.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetAllRequestTypesForNotifications()
        {
            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetAllRequestTypesForNotifications",
                true, true);

            return result;
        }

        /// <summary>
        /// The search is done with a POST that carries the whole `RequestSearch` model as the body.
        /// The response wraps a `PagingResult` page instead of a plain list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiRequestTypeModel>>> RequestType_Read(RequestSearch searchModel)
        {
            var result = await _integrationManager.Post<RequestSearch, PagingResult<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypeSearch", searchModel,
                true, true);

            return result;
        }

        /// <summary>
        /// Fetches one request type by key from `RequestType/GetByIdWithGroups`, a separate path
        /// from the plain `GetRequestType` read.
        /// </summary>
        public async Task<WebApiResponse<ApiRequestTypeModel>> GetByIdWithGroups(object key)
        {
            var result = await _integrationManager.Get<ApiRequestTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetByIdWithGroups",
                key, true, true);

            return result;
        }

        /// <summary>
        /// The key here is an `int`, not an `object`. The response wraps a plain string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRequestTypeHint(int key)
        {
            var result = await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypeHint",
                key, true, true);

            return result;
        }


        /// <summary>
        /// The bare `RequestType` path is shared with `EditRequestType`, `RemoveRequestType` and
        /// `GetRequestType`. Only the HTTP method used on `_integrationManager` tells these calls
        /// apart.
        /// </summary>
        public async Task<WebApiResponse<ApiRequestTypeModel>> AddRequestType(ApiRequestTypeModel model)
        {
            // This call resolves its base address with ClientApi.Personal, like every other call
            // in this class.
            var result = await _integrationManager.Post<ApiRequestTypeModel, ApiRequestTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType",
                model, true, true);

            return result;
        }

        /// <summary>
        /// The id sent with the `Put` is `model.RequestTypeId`, read from the model itself.
        /// </summary>
        public async Task<WebApiResponse<ApiRequestTypeModel>> EditRequestType(ApiRequestTypeModel model, object key)
        {
            var result = await _integrationManager.Put<ApiRequestTypeModel, ApiRequestTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType",
                model, model.RequestTypeId, true, true);

            return result;
        }

        /// <summary>
        /// `Delete` on the bare `RequestType` path, with the caller's key forwarded unchanged.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRequestType(object key)
        {
            var result = await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType",
                key, true, true);
            return result;
        }

        /// <summary>
        /// Parameterless `Get` on `RequestType/GetRequestTypeList`, returning the same element type
        /// as the other request type reads.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypeList()
        {
            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypeList",
                true, true);

            return result;
        }


        /// <summary>
        /// Returns `RequestTypeListModel` items, a different element type from the
        /// `ApiRequestTypeModel` lists the neighbouring reads return.
        /// </summary>
        public async Task<WebApiResponse<IList<RequestTypeListModel>>> GetSmartRequestTypes()
        {
            var result = await _integrationManager.Get<IList<RequestTypeListModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetSmartRequestTypes",
                true, true);

            return result;
        }

        /// <summary>
        /// Takes a key object and passes it to the endpoint as given.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesWithoutAcademic(object key)
        {
            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypesWithoutAcademic",
                key, true, true);

            return result;
        }

        /// <summary>
        /// No input. The endpoint path alone decides which request types come back.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesAcademic()
        {
            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypesAcademic",
                true, true);

            return result;
        }

        /// <summary>
        /// Reads the settings list that `SaveRequestsSettings` later posts back.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestsSettings()
        {
            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestsSettings",
                true, true);

            return result;
        }

        public async Task<WebApiResponse<ApiRequestTypeModel>> GetRequestType(object key)
        {
            var result = await _integrationManager.Get<ApiRequestTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType",
                key, true, true);

            return result;
        }

        /// <summary>
        /// `model` is a `List`, but the body type argument is `IList`. The implicit reference
        /// conversion lets the same list object be passed.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> SaveRequestsSettings(List<ApiRequestTypeModel> model)
        {
            var result = await _integrationManager.Post<IList<ApiRequestTypeModel>, IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/SaveRequestsSettings", model, true, true);

            return result;
        }


        /// <summary>
        /// Reads a `SendEmailSetupModel` by key. `SaveSendNotificationEmailSetup` posts the same
        /// type to a sibling path.
        /// </summary>
        public async Task<WebApiResponse<SendEmailSetupModel>> SendNotificationEmailSetup(object key)
        {
            var result = await _integrationManager.Get<SendEmailSetupModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/SendNotificationEmailSetup", key, true, true);

            return result;
        }


        /// <summary>
        /// The whole setup model is the POST body, and the response wraps the same type.
        /// </summary>
        public async Task<WebApiResponse<SendEmailSetupModel>> SaveSendNotificationEmailSetup(SendEmailSetupModel model)
        {
            var result = await _integrationManager.Post<SendEmailSetupModel, SendEmailSetupModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                 "RequestType/SaveSendNotificationEmailSetup", model, true, true);

            return result;
        }



        /// <summary>
        /// Returns `SubContractGroupModel` items.
        /// </summary>
        public async Task<WebApiResponse<IList<SubContractGroupModel>>> GetSubContractGroups()
        {
            var result = await _integrationManager.Get<IList<SubContractGroupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetSubContractGroups",
                true, true);

            return result;
        }



        /// <summary>
        /// Returns `RequestTypeGroupModel` items, not `SubContractGroupModel`, so callers of the
        /// two group reads get different element types.
        /// </summary>
        public async Task<WebApiResponse<IList<RequestTypeGroupModel>>> GetSubContractGroupsAll()
        {
            var result = await _integrationManager.Get<IList<RequestTypeGroupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetSubContractGroupsAll",
                true, true);

            return result;
        }







        /// <summary>
        /// Posts a full request type model to `RequestType/TestSendEmailTo` and returns the model
        /// type from the response.
        /// </summary>
        public async Task<WebApiResponse<ApiRequestTypeModel>> TestSendEmailTo(ApiRequestTypeModel model)
        {
            var result = await _integrationManager.Post<ApiRequestTypeModel, ApiRequestTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/TestSendEmailTo", model, true, true);

            return result;
        }

        /// <summary>
        /// The flag defaults to true, so a call with no argument asks for `isAffectOnHR = true`.
        /// Callers must pass false explicitly to get the other set.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "isAffectOnHR", isAffectOnHR }
            };

            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypesByIsAffectOnHR",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// Same pattern as `GetRequestTypesByIsAffectOnHR`: `isMasterRequest` defaults to true and
        /// is sent as one named value.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesByMasterRequest(bool isMasterRequest = true)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
                { "isMasterRequest", isMasterRequest }
            };

            var result = await _integrationManager.Get<IList<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "RequestType/GetRequestTypesByMasterRequest",
                queryParams, true, true);

            return result;
        }

        /// <summary>
        /// Sends the whole list in one POST body, so all models travel in a single request. The
        /// response wraps a list of the same type.
        /// </summary>
        public async Task<WebApiResponse<List<ApiRequestTypeModel>>> SaveRequestTypesClosingDate(List<ApiRequestTypeModel> models)
        {
            var result = await _integrationManager.Post<List<ApiRequestTypeModel>, List<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/SaveRequestTypesClosingDate", models, true, true);

            return result;
        }

        /// <summary>
        /// The privilege codes go in a POST body, not a query. Body type `List&lt;int&gt;`,
        /// response type `List&lt;ApiRequestTypeModel&gt;`.
        /// </summary>
        public async Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAcademicRequestHaveReportViewPrivilege(List<int> privilegeCodeList)
        {
            var result = await _integrationManager.Post<List<int>, List<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/GetAcademicRequestHaveReportViewPrivilege", privilegeCodeList, true, true);

            return result;
        }

        /// <summary>
        /// The int id is the key argument, and the response wraps an int.
        /// </summary>
        public async Task<WebApiResponse<int>> GetRequestTypeRepoPrint(int requestTypeId)
        {
            var result = await _integrationManager.Get<int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/GetRequestTypeRepoPrint", requestTypeId, true, true);

            return result;
        }


        /// <summary>
        /// The ids are nullable ints, so the list posted may contain nulls. It is sent as given.
        /// </summary>
        public async Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAcademicRequestsForConfig(List<int?> requestTypeIdz)
        {
            var result = await _integrationManager.Post<List<int?>, List<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/GetAcademicRequestsForConfig", requestTypeIdz, true, true);

            return result;
        }







        /// <summary>
        /// Same body and response types as `GetAcademicRequestsForConfig`, posted to
        /// `RequestType/GetAllRequestsForConfig` instead.
        /// </summary>
        public async Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAllRequestsForConfig(List<int?> requestTypeIdz)
        {
            var result = await _integrationManager.Post<List<int?>, List<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "RequestType/GetAllRequestsForConfig", requestTypeIdz, true, true);

            return result;
        }

        /// <summary>
        /// Parameterless `Get` returning a concrete `List` rather than an `IList`.
        /// </summary>
        public async Task<WebApiResponse<List<ApiRequestTypeModel>>> GetRequestTypeRelateDisclaimerRequests()
        {
            var result = await _integrationManager.Get<List<ApiRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                 "RequestType/GetRequestTypeRelateDisclaimerRequests", true, true);

            return result;
        }


        /// <summary>
        /// Parameterless `Get` on the bare `DocumentType` path, returning an `IList`.
        /// `GetDocumentType_Read` uses a different path and returns a `List`.
        /// </summary>
        public async Task<WebApiResponse<IList<DocumentsTypeModel>>> GetDocumentType()
        {
            var result = await _integrationManager.Get<IList<DocumentsTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "DocumentType",
                true, true);

            return result;
        }
        /// <summary>
        /// Reads `DocumentType/GetGridDocumentTypes`, returned as a `List`.
        /// </summary>
        public async Task<WebApiResponse<List<DocumentsTypeModel>>> GetDocumentType_Read()
        {
            var result = await _integrationManager.Get<List<DocumentsTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "DocumentType/GetGridDocumentTypes",
                true, true);

            return result;
        }
        /// <summary>
        /// Posts the whole list to the bare `DocumentType` path. The response wraps a single
        /// `DocumentsTypeModel`, not a list, so the body and response types differ.
        /// </summary>
        public async Task<WebApiResponse<DocumentsTypeModel>> EditDocumentType(List<DocumentsTypeModel> DocumentsTypes)
        {
            var result = await _integrationManager.Post<List<DocumentsTypeModel>, DocumentsTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "DocumentType", DocumentsTypes, true, true);

            return result;
        }

        /// <summary>
        /// Parameterless `Get` on the bare `ContractConfiguration` path, returning an `IList` of
        /// contracts.
        /// </summary>
        public async Task<WebApiResponse<IList<ContractModel>>> GetContractConfiguration()
        {
            var result = await _integrationManager.Get<IList<ContractModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "ContractConfiguration",
                true, true);

            return result;
        }
        /// <summary>
        /// The path text `GetGraidContractConfigurations` is what the call targets and must stay
        /// exactly as written.
        /// </summary>
        public async Task<WebApiResponse<List<ContractModel>>> GetContractConfiguration_Read()
        {
            var result = await _integrationManager.Get<List<ContractModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "ContractConfiguration/GetGraidContractConfigurations",
                true, true);

            return result;
        }
        /// <summary>
        /// Mirrors `EditDocumentType`: a list of `ContractModel` is posted to the bare
        /// `ContractConfiguration` path, and one `ContractModel` comes back wrapped in the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<ContractModel>> EditContractConfiguration(List<ContractModel> documentsTypes)
        {
            var result = await _integrationManager.Post<List<ContractModel>, ContractModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "ContractConfiguration", documentsTypes, true, true);

            return result;
        }


        /// <summary>
        /// Sends `contractCode` as a single named value and expects a list of project contracts. As
        /// with the other dictionary-based calls, the key text is passed with the value.
        /// </summary>
        public async Task<WebApiResponse<List<ProjectContractModel>>> GetProjectContractByContractCode(int contractCode)
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object> {
            { "contractCode", contractCode }

        };

            var result = await _integrationManager.Get<List<ProjectContractModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "ContractConfiguration/GetProjectContractByContractCode",
                queryParams, true, true);

            return result;
        }
    }

}
