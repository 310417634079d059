using ERPWeb.Helper;
using Models.Base;
using Models.Personal;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Services
{
    /// <summary>
    /// Class ApiPersonalService.
    /// </summary>
    /// <seealso cref="ERPWeb.Areas.Personal.IServices.IApiPersonalService" />
    public partial class ApiPersonalService : IServices.IApiPersonalService
    {
        #region VacationType
        /// <summary>
        /// Gets VacationType list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<VacationTypeListModel>>> GetVacationTypeList()
        {
            // The base address is looked up from the signed-in user's client on every call, so
            // each request goes to the Personal API set up for that client. The route string is
            // relative to that address.
            return await _integrationManager.Get<IList<VacationTypeListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType/GetList");
        }
        /// <summary>
        /// Gets the VacationType List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<VacationTypeModel>>> VacationType_Read(QuickSearchModel search)
        {
            // The search criteria travel in a POST body rather than a query string. The reply is
            // one page wrapped in PagingResult.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType/GetVacationTypeSearch", search);
        }
        /// <summary>
        /// Gets the VacationType by code
        /// </summary>
        /// <param name="key">The VacationType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationTypeModel>> GetVacationType(object key)
        {
            // The key is passed to _integrationManager as the record code, with the same value the
            // grid and list calls return.
            return await _integrationManager.Get<VacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType", key);
        }
        /// <summary>
        /// Adds the new VacationType
        /// </summary>
        /// <param name="model">The VacationType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationTypeModel>> AddVacationType(VacationTypeModel model)
        {
            // The server may fill in fields such as the code, so use the returned model instead of
            // the one that was sent.
            return await _integrationManager.Post<VacationTypeModel, VacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType", model);
        }
        /// <summary>
        /// Updates the VacationType
        /// </summary>
        /// <param name="model">The VacationType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationTypeModel>> EditVacationType(VacationTypeModel model, object key)
        {
            // The key sent with the PUT is always model.VacationCode; the key argument is not
            // read, so the model must carry the code of the record being edited.
            return await _integrationManager.Put<VacationTypeModel, VacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType", model, model.VacationCode);
        }
        /// <summary>
        /// Deletes (inactivate) the VacationType
        /// </summary>
        /// <param name="key">The VacationType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveVacationType(object key)
        {
            // The server is expected to inactivate the record rather than erase it; the bool in
            // the reply is the server's own result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType", key);
        }
        /// <summary>
        /// Gets the next serial of vacation type id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialVacationType()
        {
            // The next code is produced by the server and arrives as a string, so leading zeros or
            // letters are kept. Fetching it does not reserve it, so an add can still clash if two
            // users save at the same time.
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType/GetNextSerial");
        }

        /// <summary>
        /// Gets vacation types for attendance usage.
        /// </summary>
        /// <param name="isInsideVacationPlan">Whether the vaction type should be inside vacation plan</param>
        /// <returns></returns>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesAttendance(bool? isInsideVacationPlan = null)
        {
            // The isInsideVacationPlan entry is always added, even when the value is null. How a
            // null value reaches the server is left to _integrationManager, so the server's
            // handling of "no filter" depends on that encoding.
            var param = new Dictionary<string, object>
            {
                { "isInsideVacationPlan", isInsideVacationPlan }
            };
            return await _integrationManager.Get<List<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationType/GetVacationTypesAttendance", param);
        }
        #endregion

        #region DayRate
        /// <summary>
        /// Gets DayRate list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<DayRateListModel>>> GetDayRateList()
        {
            return await _integrationManager.Get<IList<DayRateListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate/GetList");
        }
        /// <summary>
        /// Gets the Basis list (the same list the payroll screens read).
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<global::Models.Payroll.BasicData.BasisListModel>>> GetBasis()
        {
            return await _integrationManager.Get<IList<global::Models.Payroll.BasicData.BasisListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Basis/GetList");
        }
        /// <summary>
        /// Gets the DayRate List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<DayRateModel>>> DayRate_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<DayRateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate/GetDayRateSearch", search);
        }
        /// <summary>
        /// Gets the DayRate by code
        /// </summary>
        /// <param name="key">The DayRate code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<DayRateModel>> GetDayRate(object key)
        {
            return await _integrationManager.Get<DayRateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate", key);
        }
        /// <summary>
        /// Adds the new DayRate
        /// </summary>
        /// <param name="model">The DayRate model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<DayRateModel>> AddDayRate(DayRateModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<DayRateModel, DayRateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate", model);
        }
        /// <summary>
        /// Updates the DayRate
        /// </summary>
        /// <param name="model">The DayRate model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<DayRateModel>> EditDayRate(DayRateModel model, object key)
        {
            // The PUT key is always model.DayRateCode; the key argument is not read, so set the
            // code on the model before calling.
            return await _integrationManager.Put<DayRateModel, DayRateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate", model, model.DayRateCode);
        }
        /// <summary>
        /// Deletes (inactivate) the DayRate
        /// </summary>
        /// <param name="key">The DayRate code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveDayRate(object key)
        {
            // Inactivates on the server; the bool is the server's result, not a local check.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate", key);
        }
        /// <summary>
        /// Gets the next serial of day rate id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialDayRate()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "DayRate/GetNextSerial");
        }

        /// <summary>
        /// Gets day rates for label display. Unlike its neighbours, it resolves the target through
        /// the PersonalApi member rather than looking up the current user's client on each call.
        /// </summary>
        public async Task<WebApiResponse<IList<DayRateListModel>>> GetDayRateLabelList()
        {
            // Returns the same list model as GetDayRateList but calls a different route, so the
            // two lists need not hold the same rows.
            return await _integrationManager.Get<IList<DayRateListModel>>(PersonalApi, "DayRate/GetDayRateLabelList");
        }
        #endregion
        #region VacationCollectType
        /// <summary>
        /// Gets VacationCollectType list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<VacationCollectTypeModel>>> GetVacationCollectTypeList()
        {
            return await _integrationManager.Get<IList<VacationCollectTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType/GetList");
        }
        /// <summary>
        /// Gets the VacationCollectType List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<VacationCollectTypeModel>>> VacationCollectType_Read(QuickSearchModel search)
        {
            // Search for vacation collect types, posted to the route named here under the
            // VacationCollectType controller.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<VacationCollectTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType/GetDayRateSearch", search);
        }
        /// <summary>
        /// Gets the VacationCollectType by code
        /// </summary>
        /// <param name="key">The VacationCollectType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationCollectTypeModel>> GetVacationCollectType(object key)
        {
            return await _integrationManager.Get<VacationCollectTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType", key);
        }
        /// <summary>
        /// Adds the new VacationCollectType
        /// </summary>
        /// <param name="model">The VacationCollectType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationCollectTypeModel>> AddVacationCollectType(VacationCollectTypeModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<VacationCollectTypeModel, VacationCollectTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType", model);
        }
        /// <summary>
        /// Updates the VacationCollectType
        /// </summary>
        /// <param name="model">The VacationCollectType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<VacationCollectTypeModel>> EditVacationCollectType(VacationCollectTypeModel model, object key)
        {
            // The PUT key is always model.VacationCollectCode; the key argument is not read.
            return await _integrationManager.Put<VacationCollectTypeModel, VacationCollectTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType", model, model.VacationCollectCode);
        }
        /// <summary>
        /// Deletes (inactivate) the VacationCollectType
        /// </summary>
        /// <param name="key">The VacationCollectType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveVacationCollectType(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType", key);
        }
        /// <summary>
        /// Gets the next serial of vacation collect type id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialVacationCollectType()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCollectType/GetNextSerial");
        }
        #endregion

        #region CentralVacationType
        /// <summary>
        /// Gets CentralVacationType list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<CentralVacationTypeModel>>> GetCentralVacationTypeList()
        {
            return await _integrationManager.Get<IList<CentralVacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType/GetList");
        }
        /// <summary>
        /// Gets the CentralVacationType List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<CentralVacationTypeModel>>> CentralVacationType_Read(QuickSearchModel search)
        {
            // Search for central vacation types, posted to the route named here under the
            // CentralVacationType controller.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CentralVacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType/GetDayRateSearch", search);
        }
        /// <summary>
        /// Gets the CentralVacationType by code
        /// </summary>
        /// <param name="key">The CentralVacationType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<CentralVacationTypeModel>> GetCentralVacationType(object key)
        {
            return await _integrationManager.Get<CentralVacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType", key);
        }
        /// <summary>
        /// Adds the new CentralVacationType
        /// </summary>
        /// <param name="model">The CentralVacationType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<CentralVacationTypeModel>> AddCentralVacationType(CentralVacationTypeModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<CentralVacationTypeModel, CentralVacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType", model);
        }
        /// <summary>
        /// Updates the CentralVacationType
        /// </summary>
        /// <param name="model">The CentralVacationType model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<CentralVacationTypeModel>> EditCentralVacationType(CentralVacationTypeModel model, object key)
        {
            // The PUT key is always model.VacationCode; the key argument is not read, so the model
            // must carry the code of the record being edited.
            return await _integrationManager.Put<CentralVacationTypeModel, CentralVacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType", model, model.VacationCode);
        }
        /// <summary>
        /// Deletes (inactivate) the CentralVacationType
        /// </summary>
        /// <param name="key">The CentralVacationType code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveCentralVacationType(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType", key);
        }
        /// <summary>
        /// Gets the next serial of central vacation type id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialCentralVacationType()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "CentralVacationType/GetNextSerial");
        }
        #endregion

        #region ResignationReason
        /// <summary>
        /// Gets ResignationReason list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<ResignationReasonApiListModel>>> GetResignationReasonList()
        {
            // The list, grid and save shapes for resignation reasons are three separate API
            // models, so a field added to one does not show up in the others.
            return await _integrationManager.Get<IList<ResignationReasonApiListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason/GetList");
        }
        /// <summary>
        /// Gets the ResignationReason List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<ResignationReasonApiGridModel>>> ResignationReason_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ResignationReasonApiGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason/GetResignationReasonSearch", search);
        }
        /// <summary>
        /// Gets the ResignationReason by code
        /// </summary>
        /// <param name="key">The ResignationReason code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<ResignationReasonApiSaveModel>> GetResignationReason(object key)
        {
            // Reading one record returns the save model, so the same object can be sent back to
            // EditResignationReason.
            return await _integrationManager.Get<ResignationReasonApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason", key);
        }
        /// <summary>
        /// Adds the new ResignationReason
        /// </summary>
        /// <param name="model">The ResignationReason model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<ResignationReasonApiSaveModel>> AddResignationReason(ResignationReasonApiSaveModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<ResignationReasonApiSaveModel, ResignationReasonApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason", model);
        }
        /// <summary>
        /// Updates the ResignationReason
        /// </summary>
        /// <param name="model">The ResignationReason model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<ResignationReasonApiSaveModel>> EditResignationReason(ResignationReasonApiSaveModel model, object key)
        {
            // The PUT key is always model.ResignationCode; the key argument is not read.
            return await _integrationManager.Put<ResignationReasonApiSaveModel, ResignationReasonApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason", model, model.ResignationCode);
        }
        /// <summary>
        /// Deletes (inactivate) the ResignationReason
        /// </summary>
        /// <param name="key">The ResignationReason code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveResignationReason(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason", key);
        }
        /// <summary>
        /// Gets the next serial of resignation reason id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialResignationReason()
        {
            // This controller uses its own next-serial route name instead of the plain
            // GetNextSerial the earlier sections use.
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "ResignationReason/GetNextSerialResignationReason");
        }
        #endregion

        #region GeneralTerminatedReason
        /// <summary>
        /// Gets GeneralTerminatedReason list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<GeneralTerminatedReasonListModel>>> GetGeneralTerminatedReasonList()
        {
            return await _integrationManager.Get<IList<GeneralTerminatedReasonListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason/GetList");
        }
        /// <summary>
        /// Gets the GeneralTerminatedReason List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<GeneralTerminatedReasonGridModel>>> GeneralTerminatedReason_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<GeneralTerminatedReasonGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason/GetGeneralTerminatedReasonSearch", search);
        }
        /// <summary>
        /// Gets the GeneralTerminatedReason by code
        /// </summary>
        /// <param name="key">The GeneralTerminatedReason code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<GeneralTerminatedReasonModel>> GetGeneralTerminatedReason(object key)
        {
            return await _integrationManager.Get<GeneralTerminatedReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason", key);
        }
        /// <summary>
        /// Adds the new GeneralTerminatedReason
        /// </summary>
        /// <param name="model">The GeneralTerminatedReason model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<GeneralTerminatedReasonModel>> AddGeneralTerminatedReason(GeneralTerminatedReasonModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<GeneralTerminatedReasonModel, GeneralTerminatedReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason", model);
        }
        /// <summary>
        /// Updates the GeneralTerminatedReason
        /// </summary>
        /// <param name="model">The GeneralTerminatedReason model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<GeneralTerminatedReasonModel>> EditGeneralTerminatedReason(GeneralTerminatedReasonModel model, object key)
        {
            // The PUT key is always model.GeneralTerminatedCode; the key argument is not read.
            return await _integrationManager.Put<GeneralTerminatedReasonModel, GeneralTerminatedReasonModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason", model, model.GeneralTerminatedCode);
        }
        /// <summary>
        /// Deletes (inactivate) the GeneralTerminatedReason
        /// </summary>
        /// <param name="key">The GeneralTerminatedReason code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveGeneralTerminatedReason(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason", key);
        }
        /// <summary>
        /// Gets the next serial of general terminated reason id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialGeneralTerminatedReason()
        {
            // Uses a route name specific to this controller rather than the plain GetNextSerial.
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "GeneralTerminatedReason/GetNextSerialGeneralTerminatedReason");
        }
        #endregion

        #region FineSpecialization
        /// <summary>
        /// Gets FineSpecialization list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<FineSpecializationModel>>> GetFineSpecializationList()
        {
            return await _integrationManager.Get<IList<FineSpecializationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization/GetList");
        }
        /// <summary>
        /// Gets the FineSpecialization List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<FineSpecializationModel>>> FineSpecialization_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<FineSpecializationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization/GetFineSpecializationSearch", search);
        }
        /// <summary>
        /// Gets the FineSpecialization by code
        /// </summary>
        /// <param name="key">The FineSpecialization code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FineSpecializationModel>> GetFineSpecialization(object key)
        {
            return await _integrationManager.Get<FineSpecializationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization", key);
        }
        /// <summary>
        /// Adds the new FineSpecialization
        /// </summary>
        /// <param name="model">The FineSpecialization model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FineSpecializationModel>> AddFineSpecialization(FineSpecializationModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<FineSpecializationModel, FineSpecializationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization", model);
        }
        /// <summary>
        /// Updates the FineSpecialization
        /// </summary>
        /// <param name="model">The FineSpecialization model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FineSpecializationModel>> EditFineSpecialization(FineSpecializationModel model, object key)
        {
            // The PUT key is always model.FineSpecializationCode; the key argument is not read.
            return await _integrationManager.Put<FineSpecializationModel, FineSpecializationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization", model, model.FineSpecializationCode);
        }
        /// <summary>
        /// Deletes (inactivate) the FineSpecialization
        /// </summary>
        /// <param name="key">The FineSpecialization code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveFineSpecialization(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization", key);
        }
        /// <summary>
        /// Gets the next serial of fine specialization id.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<string>> GetNextSerialFineSpecialization()
        {
            // Uses a route name specific to this controller rather than the plain GetNextSerial.
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "FineSpecialization/GetNextSerialFineSpecialization");
        }
        #endregion

        #region Faculty
        /// <summary>
        /// Gets Faculty list.
        /// </summary>
        /// <returns></returns>
        public async Task<WebApiResponse<IList<FacultyModel>>> GetFacultyList()
        {
            return await _integrationManager.Get<IList<FacultyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty/GetList");
        }
        /// <summary>
        /// Gets the Faculty List advanced search
        /// </summary>
        /// <param name="search">The search data model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<PagingResult<FacultyModel>>> Faculty_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<FacultyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty/GetFacultySearch", search);
        }
        /// <summary>
        /// Gets the Faculty by code
        /// </summary>
        /// <param name="key">The Faculty code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FacultyModel>> GetFaculty(object key)
        {
            return await _integrationManager.Get<FacultyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty", key);
        }
        /// <summary>
        /// Adds the new Faculty
        /// </summary>
        /// <param name="model">The Faculty model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FacultyModel>> AddFaculty(FacultyModel model)
        {
            // Use the returned model, since the server may change or fill in fields on save.
            return await _integrationManager.Post<FacultyModel, FacultyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty", model);
        }
        /// <summary>
        /// Updates the Faculty
        /// </summary>
        /// <param name="model">The Faculty model</param>
        /// <returns></returns>
        public async Task<WebApiResponse<FacultyModel>> EditFaculty(FacultyModel model, object key)
        {
            // The PUT key is always model.FacultyCode; the key argument is not read.
            return await _integrationManager.Put<FacultyModel, FacultyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty", model, model.FacultyCode);
        }
        /// <summary>
        /// Deletes (inactivate) the Faculty
        /// </summary>
        /// <param name="key">The Faculty code</param>
        /// <returns></returns>
        public async Task<WebApiResponse<bool>> RemoveFaculty(object key)
        {
            // Inactivates on the server; the bool is the server's result.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Faculty", key);
        }
        #endregion

        #region language
        /// <summary>
        /// The fully qualified LanguageModel type keeps it from clashing with any other
        /// LanguageModel brought in by the using directives.
        /// </summary>
        public async Task<WebApiResponse<IList<global::Models.Personal.BasicData.Educational.LanguageModel>>> GetLanguageList()
        {
            return await _integrationManager.Get<IList<global::Models.Personal.BasicData.Educational.LanguageModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language/GetList");
        }
        #endregion
    }
}
