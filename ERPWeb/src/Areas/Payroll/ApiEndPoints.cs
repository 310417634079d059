/*
 * Defines the relative route strings for the payroll API endpoints as compile-time constants,
 * grouped by entity. Most groups declare a base segment and build each action path by appending
 * "/Action" to it. For example, GetBankList evaluates to "Bank/GetList" and GetNextSerialBank to
 * "Bank/GetNextSerialBank". The HRCommon group instead writes out every path as a full literal.
 */
namespace ERPWeb.Areas.Payroll
{
    public class ApiEndPoints
    {
        #region BankAccountType

        /// <summary>
        /// This is the group's base segment, and the three paths below are concatenated from it, so
        /// editing this one value moves all of them. Because these are const, any other assembly
        /// compiled against them keeps the old strings until it is rebuilt.
        /// </summary>
        public const string BankAccountType = "BankAccountType";
        public const string GetBankAccountTypeSearch = BankAccountType + "/GetBankAccountTypeSearch";
        /// <summary>
        /// Every list path ends in the shared "/GetList" action, so only the base segment tells
        /// them apart, for example "BankAccountType/GetList" versus "BonusType/GetList".
        /// </summary>
        public const string GetBankAccountTypeList = BankAccountType + "/GetList";
        public const string GetNextSerialBankAccountType = BankAccountType + "/GetNextSerialBankAccountType";
        #endregion

        #region BonusType

        public const string BonusType = "BonusType";
        public const string GetBonusTypeSearch = BonusType + "/GetBonusTypeSearch";
        public const string GetBonusTypeList = BonusType + "/GetList";
        public const string GetNextSerialBonusType = BonusType + "/GetNextSerialBonusType";
        #endregion

        #region BonusGift

        public const string BonusGift = "BonusGift";
        public const string GetBonusGiftSearch = BonusGift + "/GetBonusGiftSearch";
        public const string GetBonusGiftList = BonusGift + "/GetList";
        public const string GetNextSerialBonusGift = BonusGift + "/GetNextSerialBonusGift";
        #endregion

        #region InstallmentType

        public const string InstallmentType = "InstallmentType";
        public const string GetInstallmentTypeSearch = InstallmentType + "/GetInstallmentTypeSearch";
        public const string GetInstallmentTypeList = InstallmentType + "/GetList";
        public const string GetNextSerialInstallmentType = InstallmentType + "/GetNextSerialInstallmentType";
        #endregion

        #region MaritalStatus

        public const string MaritalStatus = "MaritalStatus";
        public const string GetMaritalStatusSearch = MaritalStatus + "/GetMaritalStatusSearch";
        public const string GetMaritalStatusList = MaritalStatus + "/GetList";
        public const string GetNextSerialMaritalStatus = MaritalStatus + "/GetNextSerialMaritalStatus";
        #endregion

        #region PayrollGroup

        public const string PayrollGroup = "PayrollGroup";
        public const string GetPayrollGroupSearch = PayrollGroup + "/GetPayrollGroupSearch";
        public const string GetPayrollGroupList = PayrollGroup + "/GetList";
        public const string GetNextSerialPayrollGroup = PayrollGroup + "/GetNextSerialPayrollGroup";
        #endregion

        #region Currency

        public const string Currency = "Currency";
        public const string GetCurrencySearch = Currency + "/GetCurrencySearch";
        public const string GetCurrencyList = Currency + "/GetList";
        public const string GetNextSerialCurrency = Currency + "/GetNextSerialCurrency";
        #endregion

        #region Pension

        public const string Pension = "Pension";
        public const string GetPensionSearch = Pension + "/GetPensionSearch";
        public const string GetPensionList = Pension + "/GetList";
        public const string GetNextSerialPension = Pension + "/GetNextSerialPension";
        #endregion

        #region TaxSheet

        public const string TaxSheet = "TaxSheet";
        public const string GetTaxSheetSearch = TaxSheet + "/GetTaxSheetSearch";
        public const string GetTaxSheetList = TaxSheet + "/GetList";
        public const string GetNextSerialTaxSheet = TaxSheet + "/GetNextSerialTaxSheet";
        /// <summary>
        /// Only TaxSheet has this fourth action, which resolves to
        /// "TaxSheet/GetTaxSheetTemplateByTemplate".
        /// </summary>
        public const string GetTaxSheetTemplateByTemplate = TaxSheet + "/GetTaxSheetTemplateByTemplate";
        #endregion

        #region Bank

        public const string Bank = "Bank";
        public const string GetBankSearch = Bank + "/GetBankSearch";
        public const string GetBankList = Bank + "/GetList";
        public const string GetNextSerialBank = Bank + "/GetNextSerialBank";
        /// <summary>
        /// This path sits under the Bank segment and is a different path from GetBankFileType in
        /// the HRCommon group.
        /// </summary>
        public const string GetExportFileType = Bank + "/GetExportFileType";

        #endregion

        #region HRCommon

        /// <summary>
        /// HRCommon has no base constant, so each path repeats the "HRCommon/" prefix and renaming
        /// that segment means editing every literal here.
        /// </summary>
        public const string GetAccountList="HRCommon/GetAccountList";
        public const string GetCalculateTypeList="HRCommon/GetCalculateTypeList";
        public const string GetSpecialRegisterList="HRCommon/GetSpecialRegisterList";
        public const string GetSystemPaymentList="HRCommon/GetSystemPaymentList";

        public const string GetTaxSheetBandList="HRCommon/GetTaxSheetBandList";

        public const string GetTaxTotal2023List="HRCommon/GetTaxTotal2023List";

        public const string GetEffect="HRCommon/GetEffect";
        public const string GetInsurable="HRCommon/GetInsurable";

        /// <summary>
        /// The route is exactly this literal, so altering its spelling yields a different path.
        /// </summary>
        public const string GetMainSalares="HRCommon/GetMainSalares";

        public const string GetBankFileType="HRCommon/GetBankFileType";
        public const string GetCostCenterList="HRCommon/GetCostCenterList";
        #endregion
        #region Basis

        /// <summary>
        /// Basis follows the base-segment pattern but has no next-serial entry. Alongside search
        /// and list, it adds employee-profile and band-code actions.
        /// </summary>
        public const string Basis = "Basis";
        public const string GetBasisSearch = Basis + "/GetBasisSearch";
        public const string GetBasisList = Basis + "/GetList";
        public const string GetListEmployeeProfile = Basis + "/GetListEmployeeProfile";
        public const string GetNextBandCode = Basis + "/GetNextBandCode";

        #endregion
    }
}
