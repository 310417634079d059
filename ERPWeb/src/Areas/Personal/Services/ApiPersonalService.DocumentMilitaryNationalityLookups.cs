/*
 * Forwards list, search, read, create, update, delete and next-serial requests for several
 * Personal lookup tables to the ERP web API through the shared _integrationManager. Every method
 * looks up the ERP base address from CommonHelper.CurrentUser at call time, builds a fixed
 * controller path, and awaits exactly one Get, Post, Put or Delete call. It then returns that
 * call's WebApiResponse without inspecting it. The methods keep no state of their own, and none of
 * them requires another to have been called first.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Helper;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using System.Threading.Tasks;
using System.Collections.Generic;
using Models.Base;
using DALTATO.Integration.Dto;
namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        #region Progrebs

        #region DocumentsTypes

        /// <summary>
        /// Posts the quick-search criteria as the request body to
        /// DocumentsTypes/GetDocumentsTypesSearch and returns one page of results. Filtering and
        /// paging are left entirely to the server; the search values are neither checked nor
        /// adjusted here.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<DocumentsTypesModel>>> DocumentsTypes_Read(QuickSearchModel search)
        {
            // The base address is resolved from the current user's client on each call rather than
            // stored, so the request goes to the ERP API of whichever client is current when it
            // runs.
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<DocumentsTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes/GetDocumentsTypesSearch", search, true, true);
            return response;
        }       
        /// <summary>
        /// Reads one document type by forwarding key to a GET on the DocumentsTypes controller. The
        /// key travels as a plain object with no type or null check, so its form must already match
        /// what the server accepts.
        /// </summary>
        public async Task<WebApiResponse<DocumentsTypesModel>> GetDocumentsTypes(object key)
        {
            var response = await _integrationManager.Get<DocumentsTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Posts the new document type to the DocumentsTypes controller. It returns the model
        /// carried in the server's response, not the instance that was passed in, so callers
        /// wanting server-assigned values should read the returned one.
        /// </summary>
        public async Task<WebApiResponse<DocumentsTypesModel>> AddDocumentsType(DocumentsTypesModel model)
        {
            var response = await _integrationManager.Post<DocumentsTypesModel, DocumentsTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes", model, true, true);
            return response;
        }
        /// <summary>
        /// Issues a PUT whose identifier comes from model.DocumentTypeCode, with the whole model as
        /// the body. That code must hold the existing record's code before the call, because it
        /// alone selects the record to update.
        /// </summary>
        public async Task<WebApiResponse<DocumentsTypesModel>> EditDocumentsType(DocumentsTypesModel model, object key)
        {
            var response = await _integrationManager.Put<DocumentsTypesModel, DocumentsTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes", model, model.DocumentTypeCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes through the DocumentsTypes controller by key. The bool inside the response is
        /// the server's answer, and a false value is passed back as is rather than raised as an
        /// error.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveDocumentsType(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Reads the next serial for document types as a string. AddDocumentsType does not fetch or
        /// attach this value itself, so a caller that wants it on a new record must copy it onto
        /// the model before adding.
        /// </summary>
        public async Task<WebApiResponse<string>> GetDocumentsTypesNextSerial()
        {
            var response = await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"DocumentsTypes/GetDocumentsTypesNextSerial", true, true);
            return response;
        }
        #endregion

        #region InvestigationRelatedType

        /// <summary>
        /// Loads the full, unpaged list from InvestigationRelatedType/GetInvestigationRelatedType.
        /// The other list methods in this class call a GetList action, but this one uses its own
        /// action name, so the two cannot be swapped by pattern.
        /// </summary>
        public async Task<WebApiResponse<IList<InvestigationRelatedTypeModel>>> GetInvestigationRelatedTypeList()
        {
            var response = await _integrationManager.Get<IList<InvestigationRelatedTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType/GetInvestigationRelatedType", true, true);
            return response;
        }
        /// <summary>
        /// Paged quick search for investigation related types, posting the criteria to the
        /// GetInvestigationRelatedTypeSearch action and returning the server's page unchanged.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<InvestigationRelatedTypeModel>>> InvestigationRelatedType_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<InvestigationRelatedTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType/GetInvestigationRelatedTypeSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Fetches a single investigation related type by key through a GET on its controller; an
        /// unknown key is reported only through the returned response.
        /// </summary>
        public async Task<WebApiResponse<InvestigationRelatedTypeModel>> GetInvestigationRelatedType(object key)
        {
            var response = await _integrationManager.Get<InvestigationRelatedTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType", key, true, true);
            return response;
        }
        /// <summary>
        /// Creates an investigation related type by posting the model. This section has no
        /// next-serial method, so any code the record needs must already be on the model or come
        /// from the server.
        /// </summary>
        public async Task<WebApiResponse<InvestigationRelatedTypeModel>> AddInvestigationRelatedType(InvestigationRelatedTypeModel model)
        {
            var response = await _integrationManager.Post<InvestigationRelatedTypeModel, InvestigationRelatedTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType", model, true, true);
            return response;
        }
        /// <summary>
        /// The PUT identifier is model.InvestigationRelatedCode, so that property must name the
        /// record being changed; the model itself is sent as the body.
        /// </summary>
        public async Task<WebApiResponse<InvestigationRelatedTypeModel>> EditInvestigationRelatedType(InvestigationRelatedTypeModel model, object key)
        {
            var response = await _integrationManager.Put<InvestigationRelatedTypeModel, InvestigationRelatedTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType", model, model.InvestigationRelatedCode, true, true);
            return response;
        }
        /// <summary>
        /// Removes an investigation related type by key and returns the server's bool result inside
        /// the response without interpreting it.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveInvestigationRelatedType(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"InvestigationRelatedType", key, true, true);
            return response;
        }
        #endregion

        #region Military

        /// <summary>
        /// Returns every military record from Military/GetList as one unpaged list, suited to
        /// filling a full drop-down rather than a paged grid.
        /// </summary>
        public async Task<WebApiResponse<IList<MilitaryModel>>> GetMilitaryList()
        {
            var response = await _integrationManager.Get<IList<MilitaryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Posts the quick-search model to Military/GetMilitarySearch and returns the resulting
        /// page; a null search is forwarded unchanged.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<MilitaryModel>>> Military_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<MilitaryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military/GetMilitarySearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Reads one military record by key through a GET on the Military controller.
        /// </summary>
        public async Task<WebApiResponse<MilitaryModel>> GetMilitary(object key)
        {
            var response = await _integrationManager.Get<MilitaryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military", key, true, true);
            return response;
        }
        /// <summary>
        /// Adds a military record by posting the model to the Military controller and hands back
        /// the response from the server.
        /// </summary>
        public async Task<WebApiResponse<MilitaryModel>> AddMilitary(MilitaryModel model)
        {
            var response = await _integrationManager.Post<MilitaryModel, MilitaryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military", model, true, true);
            return response;
        }
        /// <summary>
        /// Updates by PUT using model.MilitaryCode as the record identifier, so the code in the
        /// model decides which row changes.
        /// </summary>
        public async Task<WebApiResponse<MilitaryModel>> EditMilitary(MilitaryModel model, object key)
        {
            var response = await _integrationManager.Put<MilitaryModel, MilitaryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military", model, model.MilitaryCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes a military record by key; success or failure is conveyed only through the
        /// returned WebApiResponse&lt;bool&gt;.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMilitary(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military", key, true, true);
            return response;
        }
        /// <summary>
        /// Gets the next military serial from Military/GetMilitaryNextSerial as a string; the value
        /// is only read here and is not written back anywhere by this class.
        /// </summary>
        public async Task<WebApiResponse<string>> GetMilitaryNextSerial()
        {
            var response = await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Military/GetMilitaryNextSerial", true, true);
            return response;
        }
        #endregion

        #region PromotionReason

        /// <summary>
        /// Returns the complete list of promotion reasons from PromotionReason/GetList without
        /// paging.
        /// </summary>
        public async Task<WebApiResponse<IList<PromotionReasonModel>>> GetPromotionReasonList()
        {
            var response = await _integrationManager.Get<IList<PromotionReasonModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Sends search criteria to PromotionReason/GetPromotionReasonSearch and returns one page
        /// of promotion reasons as produced by the server.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PromotionReasonModel>>> PromotionReason_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<PromotionReasonModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason/GetPromotionReasonSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Reads a single promotion reason by key through a GET on the PromotionReason controller.
        /// </summary>
        public async Task<WebApiResponse<PromotionReasonModel>> GetPromotionReason(object key)
        {
            var response = await _integrationManager.Get<PromotionReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason", key, true, true);
            return response;
        }
        /// <summary>
        /// Posts a new promotion reason. Like investigation related types and restaurants, this
        /// section offers no next-serial lookup.
        /// </summary>
        public async Task<WebApiResponse<PromotionReasonModel>> AddPromotionReason(PromotionReasonModel model)
        {
            var response = await _integrationManager.Post<PromotionReasonModel, PromotionReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason", model, true, true);
            return response;
        }
        /// <summary>
        /// Uses model.PromotionReasonCode as the PUT identifier, so the model must carry the code
        /// of the existing reason.
        /// </summary>
        public async Task<WebApiResponse<PromotionReasonModel>> EditPromotionReason(PromotionReasonModel model, object key)
        {
            var response = await _integrationManager.Put<PromotionReasonModel, PromotionReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason", model, model.PromotionReasonCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes a promotion reason by key and returns the server's bool result wrapped in the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePromotionReason(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"PromotionReason", key, true, true);
            return response;
        }
        #endregion

        #region Nationality

        /// <summary>
        /// Fetches all nationalities from Nationality/GetList as an unpaged list.
        /// </summary>
        public async Task<WebApiResponse<IList<NationalityModel>>> GetNationalityList()
        {
            var response = await _integrationManager.Get<IList<NationalityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality/GetList", true, true);
            return response;
        }
         /// <summary>
         /// Paged nationality search that posts the quick-search model to
         /// Nationality/GetNationalitySearch.
         /// </summary>
         public async Task<WebApiResponse<PagingResult<NationalityModel>>> Nationality_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<NationalityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality/GetNationalitySearch", search, true, true);
            return response;
        }
         /// <summary>
         /// Gets one nationality by key with a GET on the Nationality controller.
         /// </summary>
         public async Task<WebApiResponse<NationalityModel>> GetNationality(object key)
        {
            var response = await _integrationManager.Get<NationalityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality", key, true, true);
            return response;
        }
          /// <summary>
          /// Creates a nationality by posting the model and returns the model from the server's
          /// reply.
          /// </summary>
          public async Task<WebApiResponse<NationalityModel>> AddNationality(NationalityModel model)
        {
            var response = await _integrationManager.Post<NationalityModel, NationalityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality", model, true, true);
            return response;
        }
          /// <summary>
          /// The nationality to update is chosen by model.NationalityCode, which is passed as the
          /// PUT identifier alongside the full model body.
          /// </summary>
          public async Task<WebApiResponse<NationalityModel>> EditNationality(NationalityModel model, object key)
        {
            var response = await _integrationManager.Put<NationalityModel, NationalityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality", model, model.NationalityCode, true, true);
            return response;
        }
          /// <summary>
          /// Deletes a nationality by key, passing the server's bool result straight through.
          /// </summary>
          public async Task<WebApiResponse<bool>> RemoveNationality(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality", key, true, true);
            return response;
        }
          /// <summary>
          /// Reads the next nationality serial as a string from Nationality/GetNationalitySerial's
          /// counterpart action GetNationalityNextSerial; nothing here assigns it to a model.
          /// </summary>
          public async Task<WebApiResponse<string>> GetNationalityNextSerial()
        {
            var response = await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Nationality/GetNationalityNextSerial", true, true);
            return response;
        }
        #endregion

        #region Restaurant

        /// <summary>
        /// Returns all restaurants from Restaurant/GetList without paging.
        /// </summary>
        public async Task<WebApiResponse<IList<RestaurantModel>>> GetRestaurantList()
        {
            var response = await _integrationManager.Get<IList<RestaurantModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Posts search criteria to Restaurant/GetRestaurantSearch and returns the page of
        /// restaurants the server builds.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RestaurantModel>>> Restaurant_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<RestaurantModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant/GetRestaurantSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Reads a single restaurant by key through a GET on the Restaurant controller.
        /// </summary>
        public async Task<WebApiResponse<RestaurantModel>> GetRestaurant(object key)
        {
            var response = await _integrationManager.Get<RestaurantModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant", key, true, true);
            return response;
        }
        /// <summary>
        /// Adds a restaurant by posting the model. No next-serial lookup exists for restaurants, so
        /// any code must be supplied on the model or by the server.
        /// </summary>
        public async Task<WebApiResponse<RestaurantModel>> AddRestaurant(RestaurantModel model)
        {
            var response = await _integrationManager.Post<RestaurantModel, RestaurantModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant", model, true, true);
            return response;
        }
        /// <summary>
        /// Identifies the restaurant to update by model.RestaurantCode in the PUT, sending the
        /// whole model as the body.
        /// </summary>
        public async Task<WebApiResponse<RestaurantModel>> EditRestaurant(RestaurantModel model, object key)
        {
            var response = await _integrationManager.Put<RestaurantModel, RestaurantModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant", model, model.RestaurantCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes a restaurant by key and returns the server's bool answer wrapped in the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRestaurant(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"Restaurant", key, true, true);
            return response;
        }
        #endregion

        #region WorkQuitTypes

        /// <summary>
        /// Loads every work quit type from WorkQuitTypes/GetList as an unpaged list.
        /// </summary>
        public async Task<WebApiResponse<IList<WorkQuitTypesModel>>> GetWorkQuitTypesList()
        {
            var response = await _integrationManager.Get<IList<WorkQuitTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Paged search that posts the quick-search model to WorkQuitTypes/GetWorkQuitTypesSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<WorkQuitTypesModel>>> WorkQuitTypes_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<WorkQuitTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes/GetWorkQuitTypesSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Fetches one work quit type by key through a GET on the WorkQuitTypes controller.
        /// </summary>
        public async Task<WebApiResponse<WorkQuitTypesModel>> GetWorkQuitTypes(object key)
        {
            var response = await _integrationManager.Get<WorkQuitTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Creates a work quit type by posting the model and returns the server's copy of it.
        /// </summary>
        public async Task<WebApiResponse<WorkQuitTypesModel>> AddWorkQuitType(WorkQuitTypesModel model)
        {
            var response = await _integrationManager.Post<WorkQuitTypesModel, WorkQuitTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes", model, true, true);
            return response;
        }
        /// <summary>
        /// Uses model.WorkQuitTypeCode as the PUT identifier, so that property must hold the code
        /// of an existing work quit type.
        /// </summary>
        public async Task<WebApiResponse<WorkQuitTypesModel>> EditWorkQuitType(WorkQuitTypesModel model, object key)
        {
            var response = await _integrationManager.Put<WorkQuitTypesModel, WorkQuitTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes", model, model.WorkQuitTypeCode, true, true);
            return response;
        }
        /// <summary>
        /// Removes a work quit type by key; the bool in the response is whatever the server
        /// reports.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveWorkQuitTypes(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Reads the next work quit type serial as a string from
        /// WorkQuitTypes/GetWorkQuitTypesNextSerial.
        /// </summary>
        public async Task<WebApiResponse<string>> GetWorkQuitTypesNextSerial()
        {
            var response = await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"WorkQuitTypes/GetWorkQuitTypesNextSerial", true, true);
            return response;
        }
        #endregion

        #region RelativeTypes

        /// <summary>
        /// Returns the full list of relative types from RelativeTypes/GetList without paging.
        /// </summary>
        public async Task<WebApiResponse<IList<RelativeTypesModel>>> GetRelativeTypesList()
        {
            var response = await _integrationManager.Get<IList<RelativeTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Posts the quick-search model to RelativeTypes/GetRelativeTypesSearch and returns one
        /// page of relative types.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RelativeTypesModel>>> RelativeTypes_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<RelativeTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes/GetRelativeTypesSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Reads a single relative type by key through a GET on the RelativeTypes controller.
        /// </summary>
        public async Task<WebApiResponse<RelativeTypesModel>> GetRelativeTypes(object key)
        {
            var response = await _integrationManager.Get<RelativeTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Adds a relative type by posting the model to the RelativeTypes controller.
        /// </summary>
        public async Task<WebApiResponse<RelativeTypesModel>> AddRelativeType(RelativeTypesModel model)
        {
            var response = await _integrationManager.Post<RelativeTypesModel, RelativeTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes", model, true, true);
            return response;
        }
        /// <summary>
        /// The PUT targets the record named by model.RelativeTypeCode, which must be set before the
        /// call.
        /// </summary>
        public async Task<WebApiResponse<RelativeTypesModel>> EditRelativeType(RelativeTypesModel model, object key)
        {
            var response = await _integrationManager.Put<RelativeTypesModel, RelativeTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes", model, model.RelativeTypeCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes a relative type by key and passes the server's bool result back unchanged.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRelativeType(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes", key, true, true);
            return response;
        }
        /// <summary>
        /// Gets the next relative type serial. The action is spelled in the singular,
        /// GetRelativeTypeNextSerial, unlike the plural controller name, so renaming it here
        /// without changing the server would break the call.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRelativeTypeNextSerial()
        {
            var response = await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"RelativeTypes/GetRelativeTypeNextSerial", true, true);
            return response;
        }
        #endregion

        #region MedicalType
        /// <summary>
        /// Loads all medical types from MedicalType/GetList as an unpaged list.
        /// </summary>
        public async Task<WebApiResponse<IList<MedicalTypeModel>>> GetMedicalTypeList()
        {
            var response = await _integrationManager.Get<IList<MedicalTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType/GetList", true, true);
            return response;
        }
        /// <summary>
        /// Paged medical type search that posts the criteria to MedicalType/GetMedicalTypeSearch
        /// and returns the server's page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<MedicalTypeModel>>> MedicalType_Read(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<MedicalTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType/GetMedicalTypeSearch", search, true, true);
            return response;
        }
        /// <summary>
        /// Fetches one medical type by key via a GET on the MedicalType controller.
        /// </summary>
        public async Task<WebApiResponse<MedicalTypeModel>> GetMedicalType(object key)
        {
            var response = await _integrationManager.Get<MedicalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType", key, true, true);
            return response;
        }
        /// <summary>
        /// Creates a medical type by posting the model. This section has no next-serial method, so
        /// codes must be set on the model or assigned by the server.
        /// </summary>
        public async Task<WebApiResponse<MedicalTypeModel>> AddMedicalType(MedicalTypeModel model)
        {
            var response = await _integrationManager.Post<MedicalTypeModel, MedicalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType", model, true, true);
            return response;
        }
        /// <summary>
        /// Uses model.MedicalTypeCode as the PUT identifier, with the full model as the body, so
        /// that code must identify the existing medical type.
        /// </summary>
        public async Task<WebApiResponse<MedicalTypeModel>> EditMedicalType(MedicalTypeModel model, object key)
        {
            var response = await _integrationManager.Put<MedicalTypeModel, MedicalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType", model, model.MedicalTypeCode, true, true);
            return response;
        }
        /// <summary>
        /// Deletes a medical type by key, returning the server's bool outcome inside the response
        /// without raising an error on false.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMedicalType(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), $"MedicalType", key, true, true);
            return response;
        }
        #endregion
        #endregion

    }
}
