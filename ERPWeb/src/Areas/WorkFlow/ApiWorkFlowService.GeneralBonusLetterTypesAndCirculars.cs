/*
 * Forwards workflow lookup operations to the ERP web API without adding logic of its own. These
 * cover general request types, bonus types and their penalties, circulars-decision types,
 * circulars decisions with their employees and notifications, monthly effect types, letter types,
 * letter authorities and mission places. Every method first resolves the ERP endpoint from the
 * current user's client through GetApiByKey(ClientApi.ERP), so the target server is chosen per
 * call from whoever is signed in. It then hands a route string plus a key, body or parameter
 * dictionary to the shared _integrationManager. Reads by key and plain lists use GET, searches and
 * creates use POST, updates use PUT and removals use DELETE, and the WebApiResponse from the
 * integration layer is returned unchanged. The methods keep no state between calls, so no call
 * order is required.
 */
using BLL.Logging;
using Models.Base;
using Models.Recruitment;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Fetches one general request type by sending key with a GET on the base
        /// "GeneralRequestType" route; the same base route is used for create, update and delete,
        /// with only the HTTP verb changing.
        /// </summary>
        public async Task<WebApiResponse<GeneralRequestTypeModel>> GetGeneralRequestType(object key)
        {
            return await _integrationManager.Get<GeneralRequestTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType", key);
        }

        /// <summary>
        /// The search uses POST because the QuickSearchModel travels in the request body; the
        /// server decides which records match from the fields set on search.
        /// </summary>
        public async Task<WebApiResponse<List<GeneralRequestTypeModel>>> GetGeneralRequestType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<GeneralRequestTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType/GetGeneralRequestTypeSearch", search);
        }

        /// <summary>
        /// Creates a record by posting the whole model to the base route; the model in the response
        /// is the one the server sends back, not the instance passed in.
        /// </summary>
        public async Task<WebApiResponse<GeneralRequestTypeModel>> AddGeneralRequestType(GeneralRequestTypeModel model)
        {
            return await _integrationManager.Post<GeneralRequestTypeModel, GeneralRequestTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType", model);
        }

        public async Task<WebApiResponse<GeneralRequestTypeModel>> EditGeneralRequestType(GeneralRequestTypeModel model, object key)
        {
            // The identifier for the PUT is read from model.GeneralRequestTypeCode, so the caller
            // must set that code on the model before editing; a model whose code was never set
            // targets the default value of that property.
            return await _integrationManager.Put<GeneralRequestTypeModel, GeneralRequestTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType", model, model.GeneralRequestTypeCode);
        }

        /// <summary>
        /// Removal is a DELETE on the base route with key; the bool inside the response is whatever
        /// the server answers.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveGeneralRequestType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType", key);
        }

        /// <summary>
        /// Reads the request-type track list from its own sub-route; no argument is sent, so the
        /// server alone decides which types are included.
        /// </summary>
        public async Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetRequestTypeTrack()
        {

            return await _integrationManager.Get<IList<GeneralRequestTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType/GetRequestTypeTrack");
        }

        /// <summary>
        /// The int code is passed directly as the key argument of Get, not wrapped in a
        /// named-parameter dictionary as in ResendEmailCircularsDecision and MarkIsRead. The route
        /// text is kept exactly as the server expects, spelling included, and changing it breaks
        /// the call.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsGeneralRequestTypeCodeAttachmetnMandatory(int generalRequestTypeCode)
        {
            return await _integrationManager.Get<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "GeneralRequestType/CheckIsGeneralRequestTypeCodeAttachmetnMandatory", generalRequestTypeCode);
        }

        /// <summary>
        /// The full bonus type list comes from the "BonusType/GetBonusType" sub-route, whereas
        /// GetBonusType(object key) below uses the base "BonusType" route with a key; these are two
        /// separate endpoints.
        /// </summary>
        public async Task<WebApiResponse<IList<BonusTypeModel>>> GetBonusTypeList()
        {

            return await _integrationManager.Get<IList<BonusTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType/GetBonusType");
        }
        /// <summary>
        /// Follows the same POST-search pattern as GetGeneralRequestType_Read, aimed at the bonus
        /// type search route.
        /// </summary>
        public async Task<WebApiResponse<List<BonusTypeModel>>> BonusType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<BonusTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType/GetBonusTypeSearch", search);
        }
        /// <summary>
        /// Single bonus type by key from the base route, the same route that AddBonusType posts to
        /// and RemoveBonusType deletes from.
        /// </summary>
        public async Task<WebApiResponse<BonusTypeModel>> GetBonusType(object key)
        {
            return await _integrationManager.Get<BonusTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType", key);
        }

        public async Task<WebApiResponse<BonusTypeModel>> AddBonusType(BonusTypeModel model)
        {
            return await _integrationManager.Post<BonusTypeModel, BonusTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType", model);
        }

        /// <summary>
        /// As with general request types, the PUT identifier is taken from model.BonusTypeCode, so
        /// the code must already be on the model.
        /// </summary>
        public async Task<WebApiResponse<BonusTypeModel>> EditBonusType(BonusTypeModel model, object key)
        {
            return await _integrationManager.Put<BonusTypeModel, BonusTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType", model, model.BonusTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBonusType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType", key);
        }

        /// <summary>
        /// The nullable code is passed on as is; this method does no null check, so what a null
        /// code returns is decided by the integration manager and the server.
        /// </summary>
        public async Task<WebApiResponse<List<BonusTypePenaltyModel>>> GetBonusTypePenalty(int? bonusTypeCode)
        {
            return await _integrationManager.Get<List<BonusTypePenaltyModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "BonusType/GetBonusTypePenalty", bonusTypeCode);
        }

        /// <summary>
        /// Lists all circulars-decision types with a GET on the base route; unlike bonus types, the
        /// list read and the read by key share one route and differ only in whether a key is sent.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Common.CircularsDecisionTypeModel>>> GetCircularsDecisionTypeList()
        {
            return await _integrationManager.Get<IList<Models.Common.CircularsDecisionTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType");
        }

        /// <summary>
        /// Same POST-search pattern, returning circulars-decision types that match the
        /// QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Common.CircularsDecisionTypeModel>>> CircularsDecisionType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<Models.Common.CircularsDecisionTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType/GetCircularsDecisionTypeSearch", search);
        }
        public async Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> GetCircularsDecisionType(object key)
        {
            return await _integrationManager.Get<Models.Common.CircularsDecisionTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType", key);
        }

        public async Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> AddCircularsDecisionType(Models.Common.CircularsDecisionTypeModel model)
        {
            return await _integrationManager.Post<Models.Common.CircularsDecisionTypeModel, Models.Common.CircularsDecisionTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType", model);
        }

        /// <summary>
        /// The PUT identifier comes from model.CircularsDecisionTypeCode, so callers must fill it
        /// in before editing.
        /// </summary>
        public async Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> EditCircularsDecisionType(Models.Common.CircularsDecisionTypeModel model, object key)
        {
            return await _integrationManager.Put<Models.Common.CircularsDecisionTypeModel, Models.Common.CircularsDecisionTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType", model, model.CircularsDecisionTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveCircularsDecisionType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecisionType", key);
        }

        /// <summary>
        /// The search body here is a CircularsDecisionSearch rather than a QuickSearchModel, so the
        /// available filters are those of that model.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Common.CircularsDecisionModel>>> CircularsDecision_Read(Models.Common.CircularsDecisionSearch search)
        {
            return await _integrationManager.Post<Models.Common.CircularsDecisionSearch, List<Models.Common.CircularsDecisionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/GetCircularsDecisionSearch", search);
        }

        /// <summary>
        /// Posts a CircularsDecisionEmployee as the search body and gets back
        /// CircularsDecisionModel items, which are decisions found from the employee side.
        /// GetCircularsDecisionEmployeesSearch below returns employee rows instead.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Common.CircularsDecisionModel>>> CircularsDecisionEmployee_Read(Models.Common.CircularsDecisionEmployee search)
        {
            return await _integrationManager.Post<Models.Common.CircularsDecisionEmployee, List<Models.Common.CircularsDecisionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/GetCircularsDecisionEmployee", search);
        }

        public async Task<WebApiResponse<Models.Common.CircularsDecisionModel>> GetCircularsDecision(object key)
        {
            return await _integrationManager.Get<Models.Common.CircularsDecisionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision", key);
        }

        public async Task<WebApiResponse<Models.Common.CircularsDecisionModel>> AddCircularsDecision(Models.Common.CircularsDecisionModel model)
        {
            return await _integrationManager.Post<Models.Common.CircularsDecisionModel, Models.Common.CircularsDecisionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision", model);
        }

        /// <summary>
        /// The PUT identifier is model.CircularsDecisionCode, which must be set on the model before
        /// the call.
        /// </summary>
        public async Task<WebApiResponse<Models.Common.CircularsDecisionModel>> EditCircularsDecision(Models.Common.CircularsDecisionModel model, object key)
        {
            return await _integrationManager.Put<Models.Common.CircularsDecisionModel, Models.Common.CircularsDecisionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision", model, model.CircularsDecisionCode);
        }

        /// <summary>
        /// RemoveCircularsDecision and SoftDeleteCircularsDecision both send a DELETE with the same
        /// key but to different routes, so the method a caller picks decides which server action
        /// runs.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCircularsDecision(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision", key);
        }

        /// <summary>
        /// Goes to the "CircularsDecision/SoftDelete" sub-route; the key is sent exactly as in
        /// RemoveCircularsDecision.
        /// </summary>
        public async Task<WebApiResponse<bool>> SoftDeleteCircularsDecision(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/SoftDelete", key);
        }

        /// <summary>
        /// Uses GET with a one-entry parameter dictionary rather than a bare key, so the code
        /// reaches the server under an explicit parameter name.
        /// </summary>
        public async Task<WebApiResponse<bool>> ResendEmailCircularsDecision(int circularsDecisionCode)
        {
            // The dictionary key "circularsDecisionCode" must match the server's parameter name
            // exactly; if it is renamed on either side, the code no longer arrives.
            var parameters = new Dictionary<string, object>
              {
                  { "circularsDecisionCode", circularsDecisionCode }
              };

            return await _integrationManager.Get<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/ResendEmailCircularsDecision", parameters);
        }


        /// <summary>
        /// Posts a CircularsDecisionEmployeeSearch and receives CircularsDecisionEmployeeModel
        /// rows, which is the reverse of CircularsDecisionEmployee_Read.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Common.CircularsDecisionEmployeeModel>>> GetCircularsDecisionEmployeesSearch(Models.Common.CircularsDecisionEmployeeSearch search)
        {
            return await _integrationManager.Post<Models.Common.CircularsDecisionEmployeeSearch, List<Models.Common.CircularsDecisionEmployeeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/GetCircularsDecisionEmployeesSearch", search);
        }

        /// <summary>
        /// Returns a single notification model, not a list. Nothing identifying the user is sent by
        /// this method beyond the current user's resolved API endpoint.
        /// </summary>
        public async Task<WebApiResponse<Models.Common.CircularsDecisionNotificationModel>> GetCircularsDecisionNotifications()
        {
            return await _integrationManager.Get<Models.Common.CircularsDecisionNotificationModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/GetCircularsDecisionNotifications");
        }

        /// <summary>
        /// Uses the same named-parameter dictionary as ResendEmailCircularsDecision and is also
        /// sent as a GET, so the parameter name must match the server as well.
        /// </summary>
        public async Task<WebApiResponse<bool>> MarkIsRead(int circularsDecisionCode)
        {
            var parameters = new Dictionary<string, object>
              {
                  { "circularsDecisionCode", circularsDecisionCode }
              };

            return await _integrationManager.Get<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "CircularsDecision/MarkIsRead", parameters);
        }

        #region Monthly effect Type
        /// <summary>
        /// The overload with no arguments returns the full list from the base "MonthlyEffectType"
        /// route; the overload taking key below reads one item from the same route.
        /// </summary>
        public async Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectType()

        { return await _integrationManager.Get<IList<MonthlyEffectTypeApiModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType"); }
        /// <summary>
        /// This sub-route and GetMonthlyEffectTypeRequestWithOutClosing's are separate server
        /// endpoints; the caller picks the filtering by picking the method, since neither applies
        /// any filter here.
        /// </summary>
        public async Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeRequest()
        {
            return await _integrationManager.Get<IList<MonthlyEffectTypeApiModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType/GetMonthlyEffectTypeRequest");
        }
        public async Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeRequestWithOutClosing()
        {
            return await _integrationManager.Get<IList<MonthlyEffectTypeApiModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType/GetMonthlyEffectTypeRequestWithOutClosing");
        }
        /// <summary>
        /// Sends requestType as a named parameter, built the same way as the circulars-decision
        /// calls but with Add instead of an initializer.
        /// </summary>
        public async Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeByRequestType(int requestType)
        {
            // The name "requestType" has to match the server's parameter name for the value to be
            // applied.
            var parameters = new Dictionary<string, object>();
            parameters.Add("requestType", requestType);
            return await _integrationManager.Get<IList<MonthlyEffectTypeApiModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType/GetMonthlyEffectTypeByRequestType", parameters);
        }
        /// <summary>
        /// Single monthly effect type by key from the base route shared with the list read above.
        /// </summary>
        public async Task<WebApiResponse<MonthlyEffectTypeApiModel>> GetMonthlyEffectType(object key)
        { return await _integrationManager.Get<MonthlyEffectTypeApiModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType", key); }

        /// <summary>
        /// This is the only call here to the "WfCommon" controller. Although the route ends in
        /// "List", the result is read as one FactorTypeAndBandSalaryModel, so the server's reply
        /// must fit that single object.
        /// </summary>
        public async Task<WebApiResponse<FactorTypeAndBandSalaryModel>> GetFactorTypeAndBandSalary()
        {
            return await _integrationManager.Get<FactorTypeAndBandSalaryModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "WfCommon/GetFactorTypeAndBandSalaryList");
        }
        /// <summary>
        /// Same POST-search pattern, aimed at the monthly effect type search route.
        /// </summary>
        public async Task<WebApiResponse<List<MonthlyEffectTypeApiModel>>> GetMonthlyEffectType_Read(QuickSearchModel search)
        { return await _integrationManager.Post<QuickSearchModel, List<MonthlyEffectTypeApiModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType/GetMonthlyEffectTypeSearch", search); }
        public async Task<WebApiResponse<MonthlyEffectTypeApiModel>> AddMonthlyEffectType(MonthlyEffectTypeApiModel model)
        { return await _integrationManager.Post<MonthlyEffectTypeApiModel, MonthlyEffectTypeApiModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType", model); }
        /// <summary>
        /// The PUT identifier is model.MonthlyEffectTypeCode, so the model must carry the code of
        /// the record being changed.
        /// </summary>
        public async Task<WebApiResponse<MonthlyEffectTypeApiModel>> EditMonthlyEffectType(MonthlyEffectTypeApiModel model, object key)
        { return await _integrationManager.Put<MonthlyEffectTypeApiModel, MonthlyEffectTypeApiModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType", model, model.MonthlyEffectTypeCode); }
        /// <summary>
        /// DELETE on the base route with key; the bool result comes from the server.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMonthlyEffectType(object key)
        { return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MonthlyEffectType", key); }
        #endregion
        #region LetterType
        /// <summary>
        /// The overload with no arguments lists all letter types from the base "LetterType" route;
        /// the overload taking id reads one letter type from the same route.
        /// </summary>
        public async Task<WebApiResponse<IList<letterTypeModel>>> GetLetterType()
        {

            return await _integrationManager.Get<IList<letterTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType");
        }

        public async Task<WebApiResponse<letterTypeModel>> GetLetterType(object id)
        {
            return await _integrationManager.Get<letterTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType", id);
        }
        /// <summary>
        /// Same POST-search pattern, aimed at the letter type search route.
        /// </summary>
        public async Task<WebApiResponse<List<letterTypeModel>>> GetLetterType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<letterTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType/GetLetterTypeSearch", search);
        }

        /// <summary>
        /// Posts the whole letterTypeModel to the base route and returns the server's copy.
        /// </summary>
        public async Task<WebApiResponse<letterTypeModel>> AddLetterType(letterTypeModel model)
        {
            return await _integrationManager.Post<letterTypeModel, letterTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType", model);
        }

        /// <summary>
        /// The PUT identifier is read from model.letterTypeCode (lowercase as declared on the
        /// model), so that code has to be set before editing.
        /// </summary>
        public async Task<WebApiResponse<letterTypeModel>> EditLetterType(letterTypeModel model, object id)
        {
            return await _integrationManager.Put<letterTypeModel, letterTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType", model, model.letterTypeCode);
        }

        /// <summary>
        /// Sends the id with a DELETE on the base route and returns the server's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveLetterType(object id)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterType", id);
        }
        #endregion
        #region String Letter Authority
        /// <summary>
        /// The overload with no arguments lists all letter authorities from the base
        /// "LetterAuthority" route; the overload taking id reads one from the same route.
        /// </summary>
        public async Task<WebApiResponse<IList<LetterAuthorityModel>>> GetLetterAuthority()
        {

            return await _integrationManager.Get<IList<LetterAuthorityModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority");
        }

        public async Task<WebApiResponse<LetterAuthorityModel>> GetLetterAuthority(object id)
        {
            return await _integrationManager.Get<LetterAuthorityModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority", id);
        }
        /// <summary>
        /// Same POST-search pattern, aimed at the letter authority search route.
        /// </summary>
        public async Task<WebApiResponse<List<LetterAuthorityModel>>> GetLetterAuthority_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<LetterAuthorityModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority/GetLetterAuthoritySearch", search);
        }

        /// <summary>
        /// Posts the whole LetterAuthorityModel to the base route and returns the server's copy.
        /// </summary>
        public async Task<WebApiResponse<LetterAuthorityModel>> AddLetterAuthority(LetterAuthorityModel model)
        {
            return await _integrationManager.Post<LetterAuthorityModel, LetterAuthorityModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority", model);
        }

        /// <summary>
        /// The PUT identifier is model.LetterAuthorityCode, which has to be filled in on the model
        /// before editing.
        /// </summary>
        public async Task<WebApiResponse<LetterAuthorityModel>> EditLetterAuthority(LetterAuthorityModel model, object id)
        {
            return await _integrationManager.Put<LetterAuthorityModel, LetterAuthorityModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority", model, model.LetterAuthorityCode);
        }

        /// <summary>
        /// Sends the id with a DELETE on the base route and returns the server's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveLetterAuthority(object id)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "LetterAuthority", id);
        }
        #endregion

        #region MissionPlace
        /// <summary>
        /// GET on the base "MissionPlace" route with no arguments; this region has only the list
        /// read, with no search, create, update or delete.
        /// </summary>
        public async Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlace()
        {

            return await _integrationManager.Get<IList<MissionPlaceModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MissionPlace");
        }
        #endregion
    }

}
