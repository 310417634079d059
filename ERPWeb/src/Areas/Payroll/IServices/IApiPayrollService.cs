/*
 * Declares the asynchronous contract the payroll area uses to read and maintain its payroll
 * reference data. For each entity region it pairs an unpaged list fetch, a paged search read, a
 * lookup by key, add, edit and remove, and it sits beside a next-serial getter that returns a
 * string. Every member returns a Task wrapping a WebApiResponse, so callers await the call and
 * then check the wrapper before using its payload. The using aliases bind the three Basis types to
 * the BasicData namespace, so they resolve there even if another imported namespace declares the
 * same names.
 */
using Models.Base;
using Models.Payroll;
using Models.Payroll.BasicData;
using BasisGridModel = Models.Payroll.BasicData.BasisGridModel;
using BasisListModel = Models.Payroll.BasicData.BasisListModel;
using BasisSearchModel = Models.Payroll.BasicData.BasisSearchModel;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Payroll.IServices
{
    /// <summary>
    /// An implementer must supply every member: eleven entity regions, the Common lookups, the
    /// serial getters that sit outside the regions, and the single band-code getter.
    /// </summary>
    public interface IApiPayrollService
    {
        #region BankAccountType

        /// <summary>
        /// Returns the whole set without paging, unlike the _Read method below, which returns one
        /// page in a PagingResult.
        /// </summary>
        Task<WebApiResponse<IList<BankAccountTypeModel>>> GetBankAccountTypeList();

        /// <summary>
        /// The QuickSearchModel argument carries the search criteria, and the PagingResult that
        /// comes back holds the matching page; most regions follow this same shape.
        /// </summary>
        Task<WebApiResponse<PagingResult<BankAccountTypeModel>>> BankAccountType_Read(QuickSearchModel search);

        /// <summary>
        /// The key is typed object, so the compiler will accept any value here; passing a key of
        /// the type the entity expects is left to the caller.
        /// </summary>
        Task<WebApiResponse<BankAccountTypeModel>> GetBankAccountType(object key);

        Task<WebApiResponse<BankAccountTypeModel>> AddBankAccountType(BankAccountTypeModel model);

        /// <summary>
        /// Edit takes the changed model and the key as two separate arguments, and its result is
        /// wrapped as a model rather than as a bool.
        /// </summary>
        Task<WebApiResponse<BankAccountTypeModel>> EditBankAccountType(BankAccountTypeModel model, object key);

        /// <summary>
        /// Remove reports its outcome as a bool payload inside the response, not as the removed
        /// model, so callers get no copy of the deleted record back.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveBankAccountType(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل نوع الحساب
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialBankAccountType();




        #region BonusType

        Task<WebApiResponse<IList<BonusTypeModel>>> GetBonusTypeList();

        Task<WebApiResponse<PagingResult<BonusTypeModel>>> BonusType_Read(QuickSearchModel search);

        Task<WebApiResponse<BonusTypeModel>> GetBonusType(object key);

        Task<WebApiResponse<BonusTypeModel>> AddBonusType(BonusTypeModel model);

        Task<WebApiResponse<BonusTypeModel>> EditBonusType(BonusTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveBonusType(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل نوع العلاوة
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialBonusType();




        #region BonusGift

        Task<WebApiResponse<IList<BonusGiftModel>>> GetBonusGiftList();

        Task<WebApiResponse<PagingResult<BonusGiftModel>>> BonusGift_Read(QuickSearchModel search);

        Task<WebApiResponse<BonusGiftModel>> GetBonusGift(object key);

        Task<WebApiResponse<BonusGiftModel>> AddBonusGift(BonusGiftModel model);

        Task<WebApiResponse<BonusGiftModel>> EditBonusGift(BonusGiftModel model, object key);

        Task<WebApiResponse<bool>> RemoveBonusGift(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل نوع الهدية
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialBonusGift();





        #region InstallmentType

        Task<WebApiResponse<IList<InstallmentTypeModel>>> GetInstallmentTypeList();

        Task<WebApiResponse<PagingResult<InstallmentTypeModel>>> InstallmentType_Read(QuickSearchModel search);

        Task<WebApiResponse<InstallmentTypeModel>> GetInstallmentType(object key);

        Task<WebApiResponse<InstallmentTypeModel>> AddInstallmentType(InstallmentTypeModel model);

        Task<WebApiResponse<InstallmentTypeModel>> EditInstallmentType(InstallmentTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveInstallmentType(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل نوع القسط
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialInstallmentType();


        #region MaritalStatus

        Task<WebApiResponse<IList<MaritalStatusModel>>> GetMaritalStatusList();

        Task<WebApiResponse<PagingResult<MaritalStatusModel>>> MaritalStatus_Read(QuickSearchModel search);

        Task<WebApiResponse<MaritalStatusModel>> GetMaritalStatus(object key);

        Task<WebApiResponse<MaritalStatusModel>> AddMaritalStatus(MaritalStatusModel model);

        Task<WebApiResponse<MaritalStatusModel>> EditMaritalStatus(MaritalStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveMaritalStatus(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل الحالة الاجتماعية
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialMaritalStatus();




        #region PayrollGroup

        Task<WebApiResponse<IList<PayrollGroupModel>>> GetPayrollGroupList();

        Task<WebApiResponse<PagingResult<PayrollGroupModel>>> PayrollGroup_Read(QuickSearchModel search);

        Task<WebApiResponse<PayrollGroupModel>> GetPayrollGroup(object key);

        Task<WebApiResponse<PayrollGroupModel>> AddPayrollGroup(PayrollGroupModel model);

        Task<WebApiResponse<PayrollGroupModel>> EditPayrollGroup(PayrollGroupModel model, object key);

        Task<WebApiResponse<bool>> RemovePayrollGroup(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل مجموعة الرواتب
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialPayrollGroup();





        #region Currency

        /// <summary>
        /// Currency uses two shapes: the unpaged list returns CurrencyListModel, while the paged
        /// read, lookup, add and edit all use CurrencyModel.
        /// </summary>
        Task<WebApiResponse<IList<CurrencyListModel>>> GetCurrencyList();

        Task<WebApiResponse<PagingResult<CurrencyModel>>> Currency_Read(QuickSearchModel search);

        Task<WebApiResponse<CurrencyModel>> GetCurrency(object key);

        Task<WebApiResponse<CurrencyModel>> AddCurrency(CurrencyModel model);

        Task<WebApiResponse<CurrencyModel>> EditCurrency(CurrencyModel model, object key);

        Task<WebApiResponse<bool>> RemoveCurrency(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل العملة
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialCurrency();



        #region Pension

        Task<WebApiResponse<IList<PensionModel>>> GetPensionList();

        Task<WebApiResponse<PagingResult<PensionModel>>> Pension_Read(QuickSearchModel search);

        Task<WebApiResponse<PensionModel>> GetPension(object key);

        Task<WebApiResponse<PensionModel>> AddPension(PensionModel model);

        Task<WebApiResponse<PensionModel>> EditPension(PensionModel model, object key);

        Task<WebApiResponse<bool>> RemovePension(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل التقاعد
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialPension();

        #region TaxSheet

        Task<WebApiResponse<IList<TaxSheetModel>>> GetTaxSheetList();

        Task<WebApiResponse<PagingResult<TaxSheetModel>>> TaxSheet_Read(QuickSearchModel search);

        Task<WebApiResponse<TaxSheetModel>> GetTaxSheet(object key);

        Task<WebApiResponse<TaxSheetModel>> AddTaxSheet(TaxSheetModel model);

        Task<WebApiResponse<TaxSheetModel>> EditTaxSheet(TaxSheetModel model, object key);

        Task<WebApiResponse<bool>> RemoveTaxSheet(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل الضريبة
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialTaxSheet();

        /// <summary>
        /// Sits outside the TaxSheet region, takes an int code rather than an object key, and
        /// returns a list of TaxSheetListModel instead of TaxSheetModel.
        /// </summary>
        Task<WebApiResponse<IList<TaxSheetListModel>>> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode);



        #region Bank

        /// <summary>
        /// Bank spreads across three model types: BankListModel for the unpaged list, BankGridModel
        /// for paged rows, and BankModel for the lookup, add and edit.
        /// </summary>
        Task<WebApiResponse<IList<BankListModel>>> GetBankList();

        Task<WebApiResponse<PagingResult<BankGridModel>>> Bank_Read(QuickSearchModel search);

        Task<WebApiResponse<BankModel>> GetBank(object key);

        Task<WebApiResponse<BankModel>> AddBank(BankModel model);

        Task<WebApiResponse<BankModel>> EditBank(BankModel model, object key);

        Task<WebApiResponse<bool>> RemoveBank(object key);
        #endregion

        /// <summary>
        /// جلب مسلسل البنك
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<string>> GetNextSerialBank();

        #region Common

        /// <summary>
        /// The Common lookups take no arguments; this one returns BankFileDesignListModel items,
        /// while each of the following eleven returns a list of LookupModel.
        /// </summary>
        Task<WebApiResponse<IList<BankFileDesignListModel>>> GetExportFileType();
        /// <summary>
        /// Each of these LookupModel lists shares one item type, so code that fills dropdowns from
        /// them can handle them all the same way.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetAccountList();
        Task<WebApiResponse<IList<LookupModel>>> GetCalculateTypeList();
        Task<WebApiResponse<IList<LookupModel>>> GetSpecialRegisterList();
        Task<WebApiResponse<IList<LookupModel>>> GetSystemPaymentList();
        Task<WebApiResponse<IList<LookupModel>>> GetTaxSheetBandList();
        Task<WebApiResponse<IList<LookupModel>>> GetTaxTotal2023List();
        Task<WebApiResponse<IList<LookupModel>>> GetEffect();
        Task<WebApiResponse<IList<LookupModel>>> GetInsurable();
        Task<WebApiResponse<IList<LookupModel>>> GetMainSalares();
        Task<WebApiResponse<IList<LookupModel>>> GetBankFileType();
        Task<WebApiResponse<IList<LookupModel>>> GetCostCenterList();

        #endregion





        #region Basis


        /// <summary>
        /// Basis keeps the common region shape but brings in its own list, grid and search types
        /// from the aliases at the top of the file.
        /// </summary>
        Task<WebApiResponse<IList<BasisListModel>>> GetBasisList();

        /// <summary>
        /// Returns the same BasisListModel item type as GetBasisList, so the two lists can be bound
        /// through the same code.
        /// </summary>
        Task<WebApiResponse<IList<BasisListModel>>> GetListEmployeeProfile();

        /// <summary>
        /// Basis is the only region whose paged read takes its own BasisSearchModel in place of
        /// QuickSearchModel, so callers have to build that type to search it.
        /// </summary>
        Task<WebApiResponse<PagingResult<BasisGridModel>>> Basis_Read(BasisSearchModel search);

        Task<WebApiResponse<BasisModel>> GetBasis(object key);

        Task<WebApiResponse<BasisModel>> AddBasis(BasisModel model);

        Task<WebApiResponse<BasisModel>> EditBasis(BasisModel model, object key);

        /// <summary>
        /// Follows the region pattern with a bool outcome; after the region, the band-code getter
        /// returns an int rather than the string serials used elsewhere.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveBasis(object key);
        #endregion

        /// <summary>
        /// جلب أعلى رقم للفئة
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<int>> GetNextBandCode();
    }
}
