/*
 * Forwards payroll basic-data requests from the web layer to a remote personnel API and returns
 * each answer wrapped in WebApiResponse. Every method resolves the base address through
 * PersonalApi and then makes one awaited call on the injected integration manager. The call is
 * Get, Post, Put or Delete, with a resource path and an optional body or key. Most entities get
 * the same set of calls: a full list, a paged search posted as a body, a single get, add, edit,
 * remove, and a request for the next serial code. A group of HRCommon calls supplies read-only
 * LookupModel lists. No state is kept between calls beyond the manager, so the methods can be
 * called in any order.
 */
using Models.Common;
using Models.Payroll;
using Models.DALTATOWebClients;
using Models.Payroll.BasicData;
using BasisGridModel = Models.Payroll.BasicData.BasisGridModel;
using BasisListModel = Models.Payroll.BasicData.BasisListModel;
using BasisSearchModel = Models.Payroll.BasicData.BasisSearchModel;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Helper;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.Payroll.IServices;
using Models.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Services
{
    /// <summary>
    /// The only field is assigned once in the constructor and never changed. What each method does
    /// therefore depends only on its arguments, the manager, and the user who is current when it
    /// runs.
    /// </summary>
    public class ApiPayrollService : IApiPayrollService
    {
        /// <summary>
        /// Carries every request. Its overloads take the base address first, then the resource
        /// path, then a body, a key or a dictionary of named values as each method needs.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// The manager is received rather than created here, so whoever builds the service decides
        /// which implementation sends the requests.
        /// </summary>
        public ApiPayrollService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        private string PersonalApi
        {
            get
            {
                // Evaluated on each access and not cached. Each call therefore uses the address
                // registered under ClientApi.PersonalAPI for the client of whichever user
                // CommonHelper.CurrentUser returns at that moment. It needs that user and its
                // Client to be available when a method runs.
                return CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalAPI);
            }
        }

        public async Task<WebApiResponse<IList<BankAccountTypeModel>>> GetBankAccountTypeList()
        {
            // Sends no criteria and no paging, so the whole set comes back as one list, unlike
            // BankAccountType_Read below.
            return await _integrationManager.Get<IList<BankAccountTypeModel>>(PersonalApi, "BankAccountType/GetList");
        }

        public async Task<WebApiResponse<PagingResult<BankAccountTypeModel>>> BankAccountType_Read(QuickSearchModel search)
        {
            // The QuickSearchModel travels as the POST body. The reply is a PagingResult holding
            // the page of bank account types that matches it.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BankAccountTypeModel>>(PersonalApi, "BankAccountType/GetBankAccountTypeSearch", search);
        }

        public async Task<WebApiResponse<BankAccountTypeModel>> GetBankAccountType(object key)
        {
            // The key stays an untyped object and is handed to the manager beside the bare
            // resource name. The same call shape therefore works whatever type the server uses for
            // codes.
            return await _integrationManager.Get<BankAccountTypeModel>(PersonalApi, "BankAccountType", key);
        }

        public async Task<WebApiResponse<BankAccountTypeModel>> AddBankAccountType(BankAccountTypeModel model)
        {
            // Returns the record as the server sends it back, so callers should read saved values
            // from the response data rather than from the model they passed in.
            return await _integrationManager.Post<BankAccountTypeModel, BankAccountTypeModel>(PersonalApi, "BankAccountType", model);
        }
        public async Task<WebApiResponse<BankAccountTypeModel>> EditBankAccountType(BankAccountTypeModel model, object key)
        {
            // The PUT is addressed by model.BankAccountTypeCode, so the model must already carry
            // its code when this is called.
            return await _integrationManager.Put<BankAccountTypeModel, BankAccountTypeModel>(PersonalApi, "BankAccountType", model, model.BankAccountTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBankAccountType(object key)
        {
            // The server's answer arrives as a bool in the response data. Any exception the
            // manager throws passes through the await to the caller unchanged.
            return await _integrationManager.Delete<bool>(PersonalApi, "BankAccountType", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialBankAccountType()
        {
            // The code is produced by the server and returned as a string. This method only reads
            // it and neither stores nor reserves it.
            return await _integrationManager.Get<string>(PersonalApi, "BankAccountType/GetNextSerialBankAccountType");
        }

        public async Task<WebApiResponse<IList<BonusTypeModel>>> GetBonusTypeList()
        {
            // Bonus types follow the same pattern under the BonusType root. Its list, search and
            // serial routes are sub-paths of that root, for example BonusType/GetBonusTypeSearch.
            return await _integrationManager.Get<IList<BonusTypeModel>>(PersonalApi, "BonusType/GetList");
        }

        public async Task<WebApiResponse<PagingResult<BonusTypeModel>>> BonusType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BonusTypeModel>>(PersonalApi, "BonusType/GetBonusTypeSearch", search);
        }

        public async Task<WebApiResponse<BonusTypeModel>> GetBonusType(object key)
        {
            return await _integrationManager.Get<BonusTypeModel>(PersonalApi, "BonusType", key);
        }

        public async Task<WebApiResponse<BonusTypeModel>> AddBonusType(BonusTypeModel model)
        {
            return await _integrationManager.Post<BonusTypeModel, BonusTypeModel>(PersonalApi, "BonusType", model);
        }
        public async Task<WebApiResponse<BonusTypeModel>> EditBonusType(BonusTypeModel model, object key)
        {
            // Addressed by model.BonusTypeCode. A model without its code cannot target an existing
            // record.
            return await _integrationManager.Put<BonusTypeModel, BonusTypeModel>(PersonalApi, "BonusType", model, model.BonusTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBonusType(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "BonusType", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialBonusType()
        {
            return await _integrationManager.Get<string>(PersonalApi, "BonusType/GetNextSerialBonusType");
        }

        public async Task<WebApiResponse<IList<BonusGiftModel>>> GetBonusGiftList()
        {
            // Bonus gifts use their own BonusGift root and BonusGiftModel for lists, pages and
            // single records alike.
            return await _integrationManager.Get<IList<BonusGiftModel>>(PersonalApi, "BonusGift/GetList");
        }

        public async Task<WebApiResponse<PagingResult<BonusGiftModel>>> BonusGift_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BonusGiftModel>>(PersonalApi, "BonusGift/GetBonusGiftSearch", search);
        }

        public async Task<WebApiResponse<BonusGiftModel>> GetBonusGift(object key)
        {
            return await _integrationManager.Get<BonusGiftModel>(PersonalApi, "BonusGift", key);
        }

        public async Task<WebApiResponse<BonusGiftModel>> AddBonusGift(BonusGiftModel model)
        {
            return await _integrationManager.Post<BonusGiftModel, BonusGiftModel>(PersonalApi, "BonusGift", model);
        }
        public async Task<WebApiResponse<BonusGiftModel>> EditBonusGift(BonusGiftModel model, object key)
        {
            // The PUT key is read from model.BonusGiftCode.
            return await _integrationManager.Put<BonusGiftModel, BonusGiftModel>(PersonalApi, "BonusGift", model, model.BonusGiftCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBonusGift(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "BonusGift", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialBonusGift()
        {
            return await _integrationManager.Get<string>(PersonalApi, "BonusGift/GetNextSerialBonusGift");
        }

        public async Task<WebApiResponse<IList<InstallmentTypeModel>>> GetInstallmentTypeList()
        {
            // Installment types repeat the pattern under the InstallmentType root.
            return await _integrationManager.Get<IList<InstallmentTypeModel>>(PersonalApi, "InstallmentType/GetList");
        }

        public async Task<WebApiResponse<PagingResult<InstallmentTypeModel>>> InstallmentType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<InstallmentTypeModel>>(PersonalApi, "InstallmentType/GetInstallmentTypeSearch", search);
        }

        public async Task<WebApiResponse<InstallmentTypeModel>> GetInstallmentType(object key)
        {
            return await _integrationManager.Get<InstallmentTypeModel>(PersonalApi, "InstallmentType", key);
        }

        public async Task<WebApiResponse<InstallmentTypeModel>> AddInstallmentType(InstallmentTypeModel model)
        {
            return await _integrationManager.Post<InstallmentTypeModel, InstallmentTypeModel>(PersonalApi, "InstallmentType", model);
        }
        public async Task<WebApiResponse<InstallmentTypeModel>> EditInstallmentType(InstallmentTypeModel model, object key)
        {
            // The target record comes from model.InstallmentTypeCode.
            return await _integrationManager.Put<InstallmentTypeModel, InstallmentTypeModel>(PersonalApi, "InstallmentType", model, model.InstallmentTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveInstallmentType(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "InstallmentType", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialInstallmentType()
        {
            return await _integrationManager.Get<string>(PersonalApi, "InstallmentType/GetNextSerialInstallmentType");
        }

        public async Task<WebApiResponse<IList<MaritalStatusModel>>> GetMaritalStatusList()
        {
            // Marital statuses use the MaritalStatus root. Their code property on the model is
            // named MaritalCode, not MaritalStatusCode.
            return await _integrationManager.Get<IList<MaritalStatusModel>>(PersonalApi, "MaritalStatus/GetList");
        }

        public async Task<WebApiResponse<PagingResult<MaritalStatusModel>>> MaritalStatus_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MaritalStatusModel>>(PersonalApi, "MaritalStatus/GetMaritalStatusSearch", search);
        }

        public async Task<WebApiResponse<MaritalStatusModel>> GetMaritalStatus(object key)
        {
            return await _integrationManager.Get<MaritalStatusModel>(PersonalApi, "MaritalStatus", key);
        }

        public async Task<WebApiResponse<MaritalStatusModel>> AddMaritalStatus(MaritalStatusModel model)
        {
            return await _integrationManager.Post<MaritalStatusModel, MaritalStatusModel>(PersonalApi, "MaritalStatus", model);
        }
        public async Task<WebApiResponse<MaritalStatusModel>> EditMaritalStatus(MaritalStatusModel model, object key)
        {
            // Addressed by model.MaritalCode, the one edit here whose code property name does not
            // repeat the resource name.
            return await _integrationManager.Put<MaritalStatusModel, MaritalStatusModel>(PersonalApi, "MaritalStatus", model, model.MaritalCode);
        }

        public async Task<WebApiResponse<bool>> RemoveMaritalStatus(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "MaritalStatus", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialMaritalStatus()
        {
            return await _integrationManager.Get<string>(PersonalApi, "MaritalStatus/GetNextSerialMaritalStatus");
        }

        public async Task<WebApiResponse<IList<PayrollGroupModel>>> GetPayrollGroupList()
        {
            // Payroll groups repeat the pattern under the PayrollGroup root with PayrollGroupModel
            // throughout.
            return await _integrationManager.Get<IList<PayrollGroupModel>>(PersonalApi, "PayrollGroup/GetList");
        }

        public async Task<WebApiResponse<PagingResult<PayrollGroupModel>>> PayrollGroup_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PayrollGroupModel>>(PersonalApi, "PayrollGroup/GetPayrollGroupSearch", search);
        }

        public async Task<WebApiResponse<PayrollGroupModel>> GetPayrollGroup(object key)
        {
            return await _integrationManager.Get<PayrollGroupModel>(PersonalApi, "PayrollGroup", key);
        }

        public async Task<WebApiResponse<PayrollGroupModel>> AddPayrollGroup(PayrollGroupModel model)
        {
            return await _integrationManager.Post<PayrollGroupModel, PayrollGroupModel>(PersonalApi, "PayrollGroup", model);
        }
        public async Task<WebApiResponse<PayrollGroupModel>> EditPayrollGroup(PayrollGroupModel model, object key)
        {
            // The record key for the PUT is model.PayrollGroupCode.
            return await _integrationManager.Put<PayrollGroupModel, PayrollGroupModel>(PersonalApi, "PayrollGroup", model, model.PayrollGroupCode);
        }

        public async Task<WebApiResponse<bool>> RemovePayrollGroup(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "PayrollGroup", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialPayrollGroup()
        {
            return await _integrationManager.Get<string>(PersonalApi, "PayrollGroup/GetNextSerialPayrollGroup");
        }

        public async Task<WebApiResponse<IList<CurrencyListModel>>> GetCurrencyList()
        {
            // The full list is typed as CurrencyListModel, a different type from the CurrencyModel
            // used by search, get, add and edit. Code that mixes the two results needs a mapping
            // between them.
            return await _integrationManager.Get<IList<CurrencyListModel>>(PersonalApi, "Currency/GetList");
        }

        public async Task<WebApiResponse<PagingResult<CurrencyModel>>> Currency_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CurrencyModel>>(PersonalApi, "Currency/GetCurrencySearch", search);
        }

        public async Task<WebApiResponse<CurrencyModel>> GetCurrency(object key)
        {
            return await _integrationManager.Get<CurrencyModel>(PersonalApi, "Currency", key);
        }

        public async Task<WebApiResponse<CurrencyModel>> AddCurrency(CurrencyModel model)
        {
            return await _integrationManager.Post<CurrencyModel, CurrencyModel>(PersonalApi, "Currency", model);
        }
        public async Task<WebApiResponse<CurrencyModel>> EditCurrency(CurrencyModel model, object key)
        {
            // Addressed by model.CurrencyCode.
            return await _integrationManager.Put<CurrencyModel, CurrencyModel>(PersonalApi, "Currency", model, model.CurrencyCode);
        }

        public async Task<WebApiResponse<bool>> RemoveCurrency(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "Currency", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialCurrency()
        {
            return await _integrationManager.Get<string>(PersonalApi, "Currency/GetNextSerialCurrency");
        }

        public async Task<WebApiResponse<IList<PensionModel>>> GetPensionList()
        {
            // Pensions repeat the pattern under the Pension root with PensionModel throughout.
            return await _integrationManager.Get<IList<PensionModel>>(PersonalApi, "Pension/GetList");
        }

        public async Task<WebApiResponse<PagingResult<PensionModel>>> Pension_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PensionModel>>(PersonalApi, "Pension/GetPensionSearch", search);
        }

        public async Task<WebApiResponse<PensionModel>> GetPension(object key)
        {
            return await _integrationManager.Get<PensionModel>(PersonalApi, "Pension", key);
        }

        public async Task<WebApiResponse<PensionModel>> AddPension(PensionModel model)
        {
            return await _integrationManager.Post<PensionModel, PensionModel>(PersonalApi, "Pension", model);
        }
        public async Task<WebApiResponse<PensionModel>> EditPension(PensionModel model, object key)
        {
            // The PUT key comes from model.PensionCode.
            return await _integrationManager.Put<PensionModel, PensionModel>(PersonalApi, "Pension", model, model.PensionCode);
        }

        public async Task<WebApiResponse<bool>> RemovePension(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "Pension", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialPension()
        {
            return await _integrationManager.Get<string>(PersonalApi, "Pension/GetNextSerialPension");
        }

        public async Task<WebApiResponse<IList<TaxSheetModel>>> GetTaxSheetList()
        {
            // Tax sheets use the TaxSheet root and have one extra query,
            // GetTaxSheetTemplateByTemplate, further down.
            return await _integrationManager.Get<IList<TaxSheetModel>>(PersonalApi, "TaxSheet/GetList");
        }

        public async Task<WebApiResponse<PagingResult<TaxSheetModel>>> TaxSheet_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<TaxSheetModel>>(PersonalApi, "TaxSheet/GetTaxSheetSearch", search);
        }

        public async Task<WebApiResponse<TaxSheetModel>> GetTaxSheet(object key)
        {
            return await _integrationManager.Get<TaxSheetModel>(PersonalApi, "TaxSheet", key);
        }

        public async Task<WebApiResponse<TaxSheetModel>> AddTaxSheet(TaxSheetModel model)
        {
            return await _integrationManager.Post<TaxSheetModel, TaxSheetModel>(PersonalApi, "TaxSheet", model);
        }
        public async Task<WebApiResponse<TaxSheetModel>> EditTaxSheet(TaxSheetModel model, object key)
        {
            // Addressed by model.TaxSheetCode.
            return await _integrationManager.Put<TaxSheetModel, TaxSheetModel>(PersonalApi, "TaxSheet", model, model.TaxSheetCode);
        }

        public async Task<WebApiResponse<bool>> RemoveTaxSheet(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "TaxSheet", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialTaxSheet()
        {
            return await _integrationManager.Get<string>(PersonalApi, "TaxSheet/GetNextSerialTaxSheet");
        }
        /// <summary>
        /// Returns TaxSheetListModel items rather than TaxSheetModel. Unlike the single-key gets,
        /// the value is sent under an explicit name.
        /// </summary>
        public async Task<WebApiResponse<IList<TaxSheetListModel>>> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode)
        {
            // Holds one entry whose name is part of the request, so it must match the parameter
            // the TaxSheet endpoint reads. For taxSheetTemplateCode 3, the dictionary holds
            // "taxSheetTemplateCode" mapped to 3, boxed as object.
            var keys = new Dictionary<string, object>
            {{
            "taxSheetTemplateCode",taxSheetTemplateCode}
            };
            // Uses the dictionary overload of Get rather than the single-key one.
            return await _integrationManager.Get<IList<TaxSheetListModel>>(PersonalApi, "TaxSheet/GetTaxSheetTemplateByTemplate", keys);
        }

        public async Task<WebApiResponse<IList<BankListModel>>> GetBankList()
        {
            // Banks use three model types: BankListModel for the full list, BankGridModel for
            // search pages, and BankModel for single records and saves.
            return await _integrationManager.Get<IList<BankListModel>>(PersonalApi, "Bank/GetList");
        }

        public async Task<WebApiResponse<PagingResult<BankGridModel>>> Bank_Read(QuickSearchModel search)
        {
            // Search pages come back as BankGridModel, not BankModel.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BankGridModel>>(PersonalApi, "Bank/GetBankSearch", search);
        }

        public async Task<WebApiResponse<BankModel>> GetBank(object key)
        {
            return await _integrationManager.Get<BankModel>(PersonalApi, "Bank", key);
        }

        public async Task<WebApiResponse<BankModel>> AddBank(BankModel model)
        {
            return await _integrationManager.Post<BankModel, BankModel>(PersonalApi, "Bank", model);
        }
        public async Task<WebApiResponse<BankModel>> EditBank(BankModel model, object key)
        {
            // The PUT is addressed by model.BankCode.
            return await _integrationManager.Put<BankModel, BankModel>(PersonalApi, "Bank", model, model.BankCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBank(object key)
        {
            return await _integrationManager.Delete<bool>(PersonalApi, "Bank", key);
        }
        public async Task<WebApiResponse<string>> GetNextSerialBank()
        {
            return await _integrationManager.Get<string>(PersonalApi, "Bank/GetNextSerialBank");
        }

        public async Task<WebApiResponse<IList<BankFileDesignListModel>>> GetExportFileType()
        {
            // Comes from the Bank route and is typed as BankFileDesignListModel. This keeps it
            // apart from GetBankFileType further down, which reads HRCommon and returns
            // LookupModel.
            return await _integrationManager.Get<IList<BankFileDesignListModel>>(PersonalApi, "Bank/GetExportFileType");
        }

        public async Task<WebApiResponse<IList<LookupModel>>> GetAccountList()
        {
            // The HRCommon calls are read-only and all return LookupModel lists, so they differ
            // only in their path. Adding a new lookup of this kind needs only a new path.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetAccountList");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetCalculateTypeList()
        {
            // Lists calculation types from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetCalculateTypeList");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetSpecialRegisterList()
        {
            // Lists special registers from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetSpecialRegisterList");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetSystemPaymentList()
        {
            // Lists system payments from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetSystemPaymentList");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetTaxSheetBandList()
        {
            // Lists tax sheet bands from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetTaxSheetBandList");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetTaxTotal2023List()
        {
            // The path names a fixed tax total list, GetTaxTotal2023List, and the method name
            // matches it exactly.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetTaxTotal2023List");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetEffect()
        {
            // Reads the GetEffect lookup. Like every HRCommon call it takes no arguments, so the
            // result depends only on the current client's API.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetEffect");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetInsurable()
        {
            // Reads the GetInsurable lookup from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetInsurable");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetMainSalares()
        {
            // The path is spelled GetMainSalares, and the method name matches it, so both would
            // have to change together.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetMainSalares");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetBankFileType()
        {
            // A LookupModel list from HRCommon. It is not the BankFileDesignListModel list
            // returned by GetExportFileType.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetBankFileType");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetCostCenterList()
        {
            // Lists cost centers from HRCommon.
            return await _integrationManager.Get<IList<LookupModel>>(PersonalApi, "HRCommon/GetCostCenterList");
        }

        //Basis

        public async Task<WebApiResponse<IList<BasisListModel>>> GetBasisList()
        {
            // The aliases at the top bind BasisListModel, BasisGridModel and BasisSearchModel to
            // Models.Payroll.BasicData. These calls therefore use those types even if another
            // imported namespace declares the same names.
            return await _integrationManager.Get<IList<BasisListModel>>(PersonalApi, "Basis/GetList");
        }
        public async Task<WebApiResponse<IList<BasisListModel>>> GetListEmployeeProfile()
        {
            // A second Basis list, read from its own route but typed the same as GetBasisList.
            // Callers cannot tell the two results apart by type.
            return await _integrationManager.Get<IList<BasisListModel>>(PersonalApi, "Basis/GetListEmployeeProfile");
        }
        public async Task<WebApiResponse<PagingResult<BasisGridModel>>> Basis_Read(BasisSearchModel search)
        {
            // Posts a BasisSearchModel, a different criteria type from the QuickSearchModel the
            // other searches use. The reply is a page of BasisGridModel rows.
            return await _integrationManager.Post<BasisSearchModel, PagingResult<BasisGridModel>>(PersonalApi, "Basis/GetBasisSearch", search);
        }

        public async Task<WebApiResponse<BasisModel>> GetBasis(object key)
        {
            // Single records are BasisModel, separate from the list and grid types used above.
            return await _integrationManager.Get<BasisModel>(PersonalApi, "Basis", key);
        }

        public async Task<WebApiResponse<BasisModel>> AddBasis(BasisModel model)
        {
            return await _integrationManager.Post<BasisModel, BasisModel>(PersonalApi, "Basis", model);
        }
        public async Task<WebApiResponse<BasisModel>> EditBasis(BasisModel model, object key)
        {
            // Unlike every other edit here, the PUT is addressed by the key argument itself, not
            // by a code on the model. The caller must pass the key of the record being changed.
            return await _integrationManager.Put<BasisModel, BasisModel>(PersonalApi, "Basis", model, key);
        }

        public async Task<WebApiResponse<bool>> RemoveBasis(object key)
        {
            // Deletes by the same untyped key and reads a bool answer.
            return await _integrationManager.Delete<bool>(PersonalApi, "Basis", key);
        }
        public async Task<WebApiResponse<int>> GetNextBandCode()
        {
            // Basis has no next-serial call. This asks the Basis route for the next band code and
            // receives an int rather than the string the other serial calls return.
            return await _integrationManager.Get<int>(PersonalApi, "Basis/GetNextBandCode");
        }

    }
}
