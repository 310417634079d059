/*
 * Forwards personnel operations from the web layer to a remote personnel API. The operations cover
 * department-status changes tied to promotions, leave transactions, keepings and keeping types,
 * health cards, employee health ID cards, criminal-investigation inquiries and contract renewals.
 * Every method resolves the base address again from CommonHelper.CurrentUser.Client through
 * GetApiByKey(ClientApi.PersonalApi), so the target follows whichever user is current at call
 * time. It then hands a resource path and a payload, key or parameter dictionary to one of
 * _integrationManager's Get, Post, Put or Delete methods. Each method returns the resulting
 * WebApiResponse untouched, with no checks of its own.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Helper;
using Models.Base;
using Models.Personal;
using Models.Personal.PersonalApi;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        #region تغییر سمت بحرانی
        /// <summary>
        /// Hands the whole PromotionModel as the body to Post on the ChangeDepartmentStatus
        /// resource and returns the PromotionModel the call yields, wrapped in WebApiResponse.
        /// Nothing in the model is checked or filled in here first.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> AddChangeDepartmentStatus(PromotionModel model)
        {
            return await _integrationManager
                .Post<PromotionModel, PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus", model);
        }

        /// <summary>
        /// The identifier sent alongside the body is read from model.PromotionCode. The caller must
        /// therefore set that code on the model before calling, and the same PromotionModel type
        /// comes back as the result.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> EditChangeDepartmentStatus(PromotionModel model, object key)
        {
            return await _integrationManager
                .Put<PromotionModel, PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus", model, model.PromotionCode);
        }
        /// <summary>
        /// Passes the key through unchanged as the identifier on the ChangeDepartmentStatus
        /// resource. The bool inside the response is whatever the call reports, so callers should
        /// read it rather than assume success.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveChangeDepartmentStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus", key);
        }
        /// <summary>
        /// Sends employeeCode as the only entry of a name-to-value dictionary to the
        /// GetChangeDepartmentStatusForNew sub-path and gets back a PromotionSelectMoel. The
        /// dictionary key strings are the names that travel with the request, so renaming one
        /// changes what the API receives even though the C# parameter stays the same.
        /// </summary>
        public async Task<WebApiResponse<PromotionSelectMoel>> GetChangeDepartmentStatusForNew(int employeeCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
            };
            // The concatenation yields the path
            // ChangeDepartmentStatus/GetChangeDepartmentStatusForNew. The same pattern of resource
            // name plus action name is used by the other lookups below.
            return await _integrationManager.Get<PromotionSelectMoel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus/" + "GetChangeDepartmentStatusForNew", dictionary);
        }
        /// <summary>
        /// Looks up one existing status change by its promotionCode and returns it as a
        /// PromotionModel. This is the same type that the add and edit methods above send.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> GetChangeDepartmentStatus(int promotionCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "promotionCode", promotionCode },
            };
            return await _integrationManager.Get<PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus/" + "GetChangeDepartmentStatus", dictionary);
        }
        /// <summary>
        /// Asks the CheckExistingOpenPromotion sub-path whether the employee given by employeeCode
        /// has an open promotion. The answer comes back as a bool inside WebApiResponse, and
        /// nothing here acts on it.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckExistingOpenPromotion(int employeeCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ChangeDepartmentStatus/" + "CheckExistingOpenPromotion", dictionary);
        }
        #endregion

        #region حقوق و مرخصی
        /// <summary>
        /// Search criteria go in the body of a Post to LeaveTransaction/GetLeaveTransactionSearch
        /// rather than in a dictionary. The result is one PagingResult page of
        /// LeaveTransactionApiGridModel rows, the grid shape, not the full
        /// LeaveTransactionApiModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<LeaveTransactionApiGridModel>>> LeaveTransaction_Read(SearchLeaveTransactionApiModel search)
        {
            return await _integrationManager.Post<SearchLeaveTransactionApiModel, PagingResult<LeaveTransactionApiGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction/" + "GetLeaveTransactionSearch", search);
        }
        /// <summary>
        /// Fetches a single leave transaction by passing the key straight to Get on the bare
        /// LeaveTransaction resource. The other per-record Get methods in this class follow the
        /// same form.
        /// </summary>
        public async Task<WebApiResponse<LeaveTransactionApiModel>> GetLeaveTransaction(object key)
        {
            return await _integrationManager.Get<LeaveTransactionApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction", key);
        }
        public async Task<WebApiResponse<LeaveTransactionApiModel>> AddLeaveTransaction(LeaveTransactionApiModel model)
        {
            return await _integrationManager
                .Post<LeaveTransactionApiModel, LeaveTransactionApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction", model);
        }
        /// <summary>
        /// The identifier used for the update comes from model.LeaveTransactionCode, so the model
        /// must already carry the code of the record being changed.
        /// </summary>
        public async Task<WebApiResponse<LeaveTransactionApiModel>> EditLeaveTransaction(LeaveTransactionApiModel model, object key)
        {
            return await _integrationManager
                .Put<LeaveTransactionApiModel, LeaveTransactionApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction", model, model.LeaveTransactionCode);
        }
        public async Task<WebApiResponse<bool>> RemoveLeaveTransaction(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction", key);
        }

        /// <summary>
        /// Takes no arguments and returns the next serial number as a double. The Keeping and
        /// KeepingType counterparts below return int and string instead, so callers must not treat
        /// the three serial results as one type.
        /// </summary>
        public async Task<WebApiResponse<double>> GetNextSerialLeaveTransaction()
        {
            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction/GetNextSerialLeaveTransaction");
        }
        /// <summary>
        /// All three entries are always added to the dictionary, including year and vacationCode
        /// when they are null. How a missing year or vacation code affects the request is therefore
        /// left to _integrationManager and the API. The result is a plain List of grid rows with no
        /// paging.
        /// </summary>
        public async Task<WebApiResponse<List<LeaveTransactionApiGridModel>>> GetPreviousLeaveTransaction(int employeeCode, int? year, int? vacationCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
                { "year", year },
                { "vacationCode", vacationCode }
            };
            return await _integrationManager.Get<List<LeaveTransactionApiGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction/" + "GetPreviousLeaveTransaction",dictionary);
        }

        /// <summary>
        /// Takes the same three parameters under the same key names as GetPreviousLeaveTransaction
        /// but calls the GetPreviousVacationSpecialBalance sub-path. Its element type is written
        /// out in full as Models.HR.VacationSpecialBalanceModel, because that namespace is not
        /// among the using directives.
        /// </summary>
        public async Task<WebApiResponse<List<Models.HR.VacationSpecialBalanceModel>>> GetPreviousVacationSpecialBalance(int employeeCode, int? year, int? vacationCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
                { "year", year },
                { "vacationCode", vacationCode }
            };
            return await _integrationManager.Get<List<Models.HR.VacationSpecialBalanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction/" + "GetPreviousVacationSpecialBalance", dictionary);
        }

        /// <summary>
        /// Sends only employeeCode and returns one EmployeeLeaveTransactionComprehensiveModel from
        /// the GetEmployeeLeaveTransactionComprehensiveData sub-path. The method name does not
        /// match that path, so search for the path string when tracing this call.
        /// </summary>
        public async Task<WebApiResponse<EmployeeLeaveTransactionComprehensiveModel>> LeaveTransactionDashboard(int employeeCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<EmployeeLeaveTransactionComprehensiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "LeaveTransaction/" + "GetEmployeeLeaveTransactionComprehensiveData", dictionary);
        }
        #endregion

        #region نگهداری ها
        /// <summary>
        /// Paged keeping search: the KeepingSearchModel goes in the body of a Post to
        /// Keeping/GetKeepingSearch. One PagingResult page of KeepingGridApiModel rows comes back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<KeepingGridApiModel>>> Keeping_Read(KeepingSearchModel search)
        {
            return await _integrationManager.Post<KeepingSearchModel, PagingResult<KeepingGridApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping/" + "GetKeepingSearch", search);
        }
        /// <summary>
        /// Reads one keeping by key as a KeepingApiSaveModel. This is the same type that AddKeeping
        /// and EditKeeping send, so a fetched record can be edited and sent back as is.
        /// </summary>
        public async Task<WebApiResponse<KeepingApiSaveModel>> GetKeeping(object key)
        {
            return await _integrationManager.Get<KeepingApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping", key);
        }
        public async Task<WebApiResponse<KeepingApiSaveModel>> AddKeeping(KeepingApiSaveModel model)
        {
            return await _integrationManager
                .Post<KeepingApiSaveModel, KeepingApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping", model);
        }
        /// <summary>
        /// The identifier sent with the update is model.KeepingCode, which must be set on the model
        /// before calling.
        /// </summary>
        public async Task<WebApiResponse<KeepingApiSaveModel>> EditKeeping(KeepingApiSaveModel model, object key)
        {
            return await _integrationManager
                .Put<KeepingApiSaveModel, KeepingApiSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping", model, model.KeepingCode);
        }
        public async Task<WebApiResponse<bool>> RemoveKeeping(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping", key);
        }

        /// <summary>
        /// The next keeping serial comes back typed as int, with the full path given as one string
        /// literal.
        /// </summary>
        public async Task<WebApiResponse<int>> GetNextSerialKeeping()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping/GetNextSerialKeeping");
        }
        /// <summary>
        /// Returns every keeping for one employee as an unpaged List of grid rows, with
        /// employeeCode as the only dictionary entry.
        /// </summary>
        public async Task<WebApiResponse<List<KeepingGridApiModel>>> GetKeepingByEmployeeCode(int employeeCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<List<KeepingGridApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "Keeping/" + "GetKeepingByEmployeeCode", dictionary);
        }
        #endregion

        #region کارت سلامت
        /// <summary>
        /// Paged health-card search: the HealthCardSearchModel goes in the body of a Post to
        /// HealthCard/GetHealthCardSearch, and HealthCardGridModel rows come back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HealthCardGridModel>>> HealthCard_Read(HealthCardSearchModel search)
        {
            return await _integrationManager.Post<HealthCardSearchModel, PagingResult<HealthCardGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "HealthCard/" + "GetHealthCardSearch", search);
        }
        /// <summary>
        /// Reads one health card by key in HealthCardSaveModel form, the same form the add and edit
        /// methods send.
        /// </summary>
        public async Task<WebApiResponse<HealthCardSaveModel>> GetHealthCard(object key)
        {
            return await _integrationManager.Get<HealthCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "HealthCard", key);
        }
        public async Task<WebApiResponse<HealthCardSaveModel>> AddHealthCard(HealthCardSaveModel model)
        {
            return await _integrationManager
                .Post<HealthCardSaveModel, HealthCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "HealthCard", model);
        }
        /// <summary>
        /// The identifier sent with the update is model.HealthCardCode, a per-card code.
        /// </summary>
        public async Task<WebApiResponse<HealthCardSaveModel>> EditHealthCard(HealthCardSaveModel model, object key)
        {
            return await _integrationManager
                .Put<HealthCardSaveModel, HealthCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "HealthCard", model, model.HealthCardCode);
        }
        public async Task<WebApiResponse<bool>> RemoveHealthCard(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "HealthCard", key);
        }
        #endregion

        #region استعلام ات مدارک
        /// <summary>
        /// Paged search for employee health ID cards: the search model goes in the body of a Post
        /// to EmployeeHealthIDCard/GetEmployeeHealthIDCardSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeHealthIDCardGridModel>>> EmployeeHealthIDCard_Read(EmployeeHealthIDCardSearchModel search)
        {
            return await _integrationManager.Post<EmployeeHealthIDCardSearchModel, PagingResult<EmployeeHealthIDCardGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeHealthIDCard/" + "GetEmployeeHealthIDCardSearch", search);
        }
        /// <summary>
        /// Reads one health ID card record by key as an EmployeeHealthIDCardSaveModel.
        /// </summary>
        public async Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> GetEmployeeHealthIDCard(object key)
        {
            return await _integrationManager.Get<EmployeeHealthIDCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeHealthIDCard", key);
        }
        public async Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> AddEmployeeHealthIDCard(EmployeeHealthIDCardSaveModel model)
        {
            return await _integrationManager
                .Post<EmployeeHealthIDCardSaveModel, EmployeeHealthIDCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeHealthIDCard", model);
        }
        /// <summary>
        /// Unlike HealthCard, the identifier sent with the update is model.EmployeeCode rather than
        /// a record code of its own. The update is therefore addressed by employee.
        /// </summary>
        public async Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> EditEmployeeHealthIDCard(EmployeeHealthIDCardSaveModel model, object key)
        {
            return await _integrationManager
                .Put<EmployeeHealthIDCardSaveModel, EmployeeHealthIDCardSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeHealthIDCard", model, model.EmployeeCode);
        }
        /// <summary>
        /// Passes the key unchanged to Delete on the EmployeeHealthIDCard resource. Given the edit
        /// above, that key should match the addressing the API uses for these records.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEmployeeHealthIDCard(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeHealthIDCard", key);
        }
        #endregion

        #region گزینه های استعلام از سازمان بازرسی کشور
        /// <summary>
        /// Paged search for criminal-investigation inquiries: the search model goes in the body of
        /// a Post to EmployeeCriminalInvestigation/GetEmployeeCriminalInvestigationSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeCriminalInvestigationGridModel>>> EmployeeCriminalInvestigation_Read(EmployeeCriminalInvestigationSearchModel search)
        {
            return await _integrationManager.Post<EmployeeCriminalInvestigationSearchModel, PagingResult<EmployeeCriminalInvestigationGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeCriminalInvestigation/" + "GetEmployeeCriminalInvestigationSearch", search);
        }
        /// <summary>
        /// Reads one inquiry record by key as an EmployeeCriminalInvestigationSaveModel.
        /// </summary>
        public async Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> GetEmployeeCriminalInvestigation(object key)
        {
            return await _integrationManager.Get<EmployeeCriminalInvestigationSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeCriminalInvestigation", key);
        }
        public async Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> AddEmployeeCriminalInvestigation(EmployeeCriminalInvestigationSaveModel model)
        {
            return await _integrationManager
                .Post<EmployeeCriminalInvestigationSaveModel, EmployeeCriminalInvestigationSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeCriminalInvestigation", model);
        }
        /// <summary>
        /// As with health ID cards, the identifier sent with the update is model.EmployeeCode, not
        /// a separate record code.
        /// </summary>
        public async Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> EditEmployeeCriminalInvestigation(EmployeeCriminalInvestigationSaveModel model, object key)
        {
            return await _integrationManager
                .Put<EmployeeCriminalInvestigationSaveModel, EmployeeCriminalInvestigationSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeCriminalInvestigation", model, model.EmployeeCode);
        }
        /// <summary>
        /// Passes the key unchanged to Delete on the EmployeeCriminalInvestigation resource and
        /// returns the bool result inside WebApiResponse.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEmployeeCriminalInvestigation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "EmployeeCriminalInvestigation", key);
        }
        #endregion

        #region نوع نگهداری
        /// <summary>
        /// Returns all keeping types from KeepingType/GetList as an IList of KeepingTypeListModel,
        /// with no paging or filter. This suits filling selection lists, unlike KeepingType_Read,
        /// which pages.
        /// </summary>
        public async Task<WebApiResponse<IList<KeepingTypeListModel>>> GetKeepingTypeList()
        {
            return await _integrationManager.Get<IList<KeepingTypeListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType/GetList");
        }
        /// <summary>
        /// Uses the general QuickSearchModel as its search input instead of a keeping-type search
        /// model of its own. The model goes in the body of a Post to
        /// KeepingType/GetKeepingTypeSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<KeepingTypeGridModel>>> KeepingType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<KeepingTypeGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType/" + "GetKeepingTypeSearch", search);
        }
        /// <summary>
        /// Reads one keeping type by key as a KeepingTypeModel. That type is used for reading,
        /// adding and editing alike.
        /// </summary>
        public async Task<WebApiResponse<KeepingTypeModel>> GetKeepingType(object key)
        {
            return await _integrationManager.Get<KeepingTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType", key);
        }
        public async Task<WebApiResponse<KeepingTypeModel>> AddKeepingType(KeepingTypeModel model)
        {
            return await _integrationManager
                .Post<KeepingTypeModel, KeepingTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType", model);
        }
        /// <summary>
        /// The identifier sent with the update comes from model.KeepingTypeCode.
        /// </summary>
        public async Task<WebApiResponse<KeepingTypeModel>> EditKeepingType(KeepingTypeModel model, object key)
        {
            return await _integrationManager
                .Put<KeepingTypeModel, KeepingTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType", model, model.KeepingTypeCode);
        }
        public async Task<WebApiResponse<bool>> RemoveKeepingType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType", key);
        }

        /// <summary>
        /// The next keeping-type serial comes back as a string, not a number as for leave
        /// transactions and keepings.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextSerialKeepingType()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "KeepingType/GetNextSerialKeepingType");
        }
        #endregion

        #region تمدید ها
        /// <summary>
        /// Paged contract-renewal search: the search model goes in the body of a Post to
        /// ContractsRenewal/GetContractsRenewalSearch, and ContractsRenewalGridModel rows come
        /// back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ContractsRenewalGridModel>>> ContractsRenewal_Read(ContractsRenewalSearchModel search)
        {
            return await _integrationManager.Post<ContractsRenewalSearchModel, PagingResult<ContractsRenewalGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal/" + "GetContractsRenewalSearch", search);
        }
        /// <summary>
        /// Reads one renewal by key as a ContractsRenewalSaveModel, the form the add and edit
        /// methods send.
        /// </summary>
        public async Task<WebApiResponse<ContractsRenewalSaveModel>> GetContractsRenewal(object key)
        {
            return await _integrationManager.Get<ContractsRenewalSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal", key);
        }
        public async Task<WebApiResponse<ContractsRenewalSaveModel>> AddContractsRenewal(ContractsRenewalSaveModel model)
        {
            return await _integrationManager
                .Post<ContractsRenewalSaveModel, ContractsRenewalSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal", model);
        }
        /// <summary>
        /// The identifier sent with the update comes from model.ContractsRenewalCode.
        /// </summary>
        public async Task<WebApiResponse<ContractsRenewalSaveModel>> EditContractsRenewal(ContractsRenewalSaveModel model, object key)
        {
            return await _integrationManager
                .Put<ContractsRenewalSaveModel, ContractsRenewalSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal", model, model.ContractsRenewalCode);
        }
        public async Task<WebApiResponse<bool>> RemoveContractsRenewal(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal", key);
        }
        /// <summary>
        /// Returns all renewals for one employee as an unpaged List of grid rows, with employeeCode
        /// as the only dictionary entry.
        /// </summary>
        public async Task<WebApiResponse<List<ContractsRenewalGridModel>>> GetContractsRenewalByEmployeeCode(int employeeCode)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<List<ContractsRenewalGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal/" + "GetContractsRenewalByEmployeeCode", dictionary);
        }
        /// <summary>
        /// Marks several renewals at once: the list of renewal codes is the body of a Post to
        /// ContractsRenewal/SaveDocumentationDone, and a List of int comes back. That returned list
        /// need not equal the list sent, and the caller gets it untouched inside WebApiResponse.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> SaveDocumentationDone(List<int> contractsRenewalCodes)
        {
            return await _integrationManager
                .Post<List<int>, List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi),
                "ContractsRenewal/SaveDocumentationDone", contractsRenewalCodes);
        }
        #endregion
    }
}
