/*
 * Carries one record's settings as public auto-properties with no logic of its own. Every property
 * except IsAdd gets its label from a Display attribute, whose text is looked up by key on the
 * BasisRes resource class. Validation is limited to three properties: BandCode, Name and
 * Arabic_Name are required, and both names are capped at 150 characters, with error messages drawn
 * from BasisRes or PayrollCommonRes. Nullable value types let optional numbers and codes stay
 * unset, while the many bool flags always hold a value and start as false. The class implements
 * IAuditModel, so instances can be passed wherever that interface is expected.
 */
namespace Models.Payroll.BasicData
{
    using System.ComponentModel.DataAnnotations;
    using Models.Payroll.Resources;

    /// <summary>
    /// No constructor or methods. A new instance has every bool false and every nullable or string
    /// property null, so a caller must fill at least BandCode, Name and Arabic_Name before
    /// DataAnnotations validation can succeed.
    /// </summary>
    public class BasisModel : Models.Base.IAuditModel
    {
        /// <summary>
        /// Declared as int? rather than int so that Required can spot a missing value. A plain int
        /// would default to 0, which Required accepts, whereas null fails and reports
        /// BandCodeRequiredMsg from BasisRes. Once set, any int passes, including 0 and negative
        /// numbers.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BandCodeLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.BasisRes), ErrorMessageResourceName = "BandCodeRequiredMsg")]
        public int? BandCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text because AllowEmptyStrings is left
        /// false. MaxLength then counts characters: 150 passes, 151 fails with
        /// NameExceededMaxLength150. The unqualified PayrollCommonRes resolves through the using
        /// directive to the same class the other attributes name as Resources.PayrollCommonRes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(PayrollCommonRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.PayrollCommonRes), ErrorMessageResourceName = "NameExceededMaxLength150")]
        public string Name { get; set; }

        /// <summary>
        /// SName carries no validation attributes, so null and text of any length are accepted;
        /// only its label is localized.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SNameLabel")]
        public string SName { get; set; }

        /// <summary>
        /// Validated like Name, with the same 150-character cap and the same length message key,
        /// but its required message uses the separate key Arabic_NameRequired. Both messages come
        /// from PayrollCommonRes, while the label comes from BasisRes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.PayrollCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.PayrollCommonRes), ErrorMessageResourceName = "NameExceededMaxLength150")]
        public string Arabic_Name { get; set; }

        /// <summary>
        /// Like SName, this short form has no length cap or required check, so it may be null even
        /// when Arabic_Name is filled.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SArabicNameLabel")]
        public string SArabicName { get; set; }

        /// <summary>
        /// Free text with no validation, so null or very long values reach readers of the model
        /// unchanged.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "NameInJvLabel")]
        public string NameInJv { get; set; }

        /// <summary>
        /// Nullable int with no Range attribute: null means nothing was chosen, and any int value
        /// is accepted.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SystemEffectLabel")]
        public int? SystemEffect { get; set; }

        /// <summary>
        /// Held as text rather than as a bool like the neighbouring settings, so it can be null or
        /// any string, and readers cannot assume a true/false value.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "InsurableLabel")]
        public string Insurable { get; set; }

        /// <summary>
        /// For each label, DisplayAttribute treats Name as the name of a public static string
        /// property on BasisRes. Renaming a key here without renaming the resource entry makes the
        /// label lookup throw InvalidOperationException when the label is requested.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "InsuranceBasicSalaryLabel")]
        public bool InsuranceBasicSalary { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxableLabel")]
        public bool Taxable { get; set; }

        /// <summary>
        /// double? keeps an unset state that differs from 0. With no Range attribute, negative
        /// values are accepted, and so is NaN.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxFreeLabel")]
        public double? TaxFree { get; set; }

        /// <summary>
        /// Separate from TaxFree and unchecked against it, so both may be set, or neither.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxFreePerLabel")]
        public double? TaxFreePer { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SeparateTaxableIfCalculatedByDaysLabel")]
        public bool SeparateTaxableIfCalculatedByDays { get; set; }

        /// <summary>
        /// The property name starts in lower case and its label key offsetLabel matches that
        /// spelling, so a rename has to keep the resource key in step.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "offsetLabel")]
        public bool offset { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ServReturnLabel")]
        public bool ServReturn { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SCExtrasLabel")]
        public bool SCExtras { get; set; }

        /// <summary>
        /// byte? limits the value to 0–255. Getting a larger int in needs an explicit cast, which
        /// wraps in an unchecked context: (byte)300 gives 44.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SCSpecialFactorLabel")]
        public byte? SCSpecialFactor { get; set; }

        /// <summary>
        /// A code held as int?, so null stands for no code; no check ties it to BandCode or to any
        /// other code in this class.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SCSpecialPayCodeLabel")]
        public int? SCSpecialPayCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SCSpecialPayMainSalaryLabel")]
        public bool SCSpecialPayMainSalary { get; set; }

        /// <summary>
        /// Fifteen numbered flags, DayRate1 to DayRate15, share their numbering with DayRateFactor1
        /// to DayRateFactor15 further down. Nothing in this class links a flag to its factor, so
        /// keeping them consistent is up to the code that reads them.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate1Label")]
        public bool DayRate1 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate2Label")]
        public bool DayRate2 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate3Label")]
        public bool DayRate3 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate4Label")]
        public bool DayRate4 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate5Label")]
        public bool DayRate5 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate6Label")]
        public bool DayRate6 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate7Label")]
        public bool DayRate7 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate8Label")]
        public bool DayRate8 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate9Label")]
        public bool DayRate9 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate10Label")]
        public bool DayRate10 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate11Label")]
        public bool DayRate11 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate12Label")]
        public bool DayRate12 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate13Label")]
        public bool DayRate13 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate14Label")]
        public bool DayRate14 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRate15Label")]
        public bool DayRate15 { get; set; }

        /// <summary>
        /// As non-nullable bools these flags cannot express "not set"; a fresh instance reports
        /// each one as false until it is assigned.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BasicLabel")]
        public bool Basic { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DailyLabel")]
        public bool Daily { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "MandatoryLabel")]
        public bool Mandatory { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "HideLabel")]
        public bool Hide { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "RegisterGrossLabel")]
        public bool RegisterGross { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "FixedTransactionPollLabel")]
        public bool FixedTransactionPoll { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutofTotalLabel")]
        public bool OutofTotal { get; set; }

        /// <summary>
        /// The underscore in Mandatory_E is part of both the property name and its resource key
        /// Mandatory_ELabel, so the two must change together.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Mandatory_ELabel")]
        public bool Mandatory_E { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "HideInRegisterLabel")]
        public bool HideInRegister { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "MonthlyAuditLabel")]
        public bool MonthlyAudit { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BonusSystemOnlyLabel")]
        public bool BonusSystemOnly { get; set; }

        /// <summary>
        /// Paired by name with RepeatInCalculateBandCode below; the class does not require that
        /// code when this flag is true.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "RepeatInCalculateLabel")]
        public bool RepeatInCalculate { get; set; }

        /// <summary>
        /// Held as short? while BandCode is int?, so band codes above 32767 that BandCode can hold
        /// do not fit here.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "RepeatInCalculateBandCodeLabel")]
        public short? RepeatInCalculateBandCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BelongTaxsLabel")]
        public bool BelongTaxs { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "EffectInFixedTransactionPollLabel")]
        public bool EffectInFixedTransactionPoll { get; set; }

        /// <summary>
        /// Closed and Used are plain independent flags; no rule here stops both from being true or
        /// both false.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ClosedLabel")]
        public bool Closed { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "UsedLabel")]
        public bool Used { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutofTotalInSalariesRegisterLabel")]
        public bool OutofTotalInSalariesRegister { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "GrossUpasSpecialBandLabel")]
        public bool GrossUpasSpecialBand { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInOtherBandinAbsentDaysLabel")]
        public bool DeductInOtherBandinAbsentDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutofStandardNetLabel")]
        public bool OutofStandardNet { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ShowinBankletterLabel")]
        public bool ShowinBankletter { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutOfFixedTransactionLabel")]
        public bool OutOfFixedTransaction { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "InsideBasePayCodeOfRepeatCalculateLabel")]
        public bool InsideBasePayCodeOfRepeatCalculate { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "InsideMinimumIncomeLabel")]
        public bool InsideMinimumIncome { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "NotApplicableToChangeLabel")]
        public bool NotApplicableToChange { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutofGrossUpLabel")]
        public bool OutofGrossUp { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "OutOfJvLabel")]
        public bool OutOfJv { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BelongToAbsentDaysLabel")]
        public bool BelongToAbsentDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TerminalAwardApplicableLabel")]
        public bool TerminalAwardApplicable { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ShowEmployeeCodeAtJVLabel")]
        public bool ShowEmployeeCodeAtJV { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ShowEmployeeAccoutAsT4Label")]
        public bool ShowEmployeeAccoutAsT4 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "JvAllocationLabel")]
        public bool JvAllocation { get; set; }

        /// <summary>
        /// Fifteen numbered flags, Group1 to Group15, each independent of the others, so any
        /// combination may be set, from none to all fifteen.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group1Label")]
        public bool Group1 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group2Label")]
        public bool Group2 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group3Label")]
        public bool Group3 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group4Label")]
        public bool Group4 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group5Label")]
        public bool Group5 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group6Label")]
        public bool Group6 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group7Label")]
        public bool Group7 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group8Label")]
        public bool Group8 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group9Label")]
        public bool Group9 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group10Label")]
        public bool Group10 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group11Label")]
        public bool Group11 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group12Label")]
        public bool Group12 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group13Label")]
        public bool Group13 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group14Label")]
        public bool Group14 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Group15Label")]
        public bool Group15 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "PackageLabel")]
        public bool Package { get; set; }

        /// <summary>
        /// This single flag is separate from the numbered DayRate1–DayRate15 flags and from
        /// DayRateNumber further down; the class enforces no link among them.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateLabel")]
        public bool DayRate { get; set; }

        /// <summary>
        /// Each factor is double? so null can be told apart from 0. Because double is binary
        /// floating point, decimal inputs such as 0.1 are stored approximately.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor1Label")]
        public double? DayRateFactor1 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor2Label")]
        public double? DayRateFactor2 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor3Label")]
        public double? DayRateFactor3 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor4Label")]
        public double? DayRateFactor4 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor5Label")]
        public double? DayRateFactor5 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor6Label")]
        public double? DayRateFactor6 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor7Label")]
        public double? DayRateFactor7 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor8Label")]
        public double? DayRateFactor8 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor9Label")]
        public double? DayRateFactor9 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor10Label")]
        public double? DayRateFactor10 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor11Label")]
        public double? DayRateFactor11 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor12Label")]
        public double? DayRateFactor12 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor13Label")]
        public double? DayRateFactor13 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor14Label")]
        public double? DayRateFactor14 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateFactor15Label")]
        public double? DayRateFactor15 { get; set; }

        /// <summary>
        /// Eight DeductInSameBand flags pair by name with the eight SameBand int? codes below:
        /// Absent, Unpaid, Sick, Penalty, Other/Others, Vacation4, VacationWithSettlement and
        /// SickAsFullDay. No validation requires a code when its flag is true.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinAbsentDaysLabel")]
        public bool DeductInSameBandinAbsentDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinUnpaidDaysLabel")]
        public bool DeductInSameBandinUnpaidDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinSickDaysLabel")]
        public bool DeductInSameBandinSickDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinPenaltyDaysLabel")]
        public bool DeductInSameBandinPenaltyDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinOtherDaysLabel")]
        public bool DeductInSameBandinOtherDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandInVacation4DaysLabel")]
        public bool DeductInSameBandInVacation4Days { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandInVacationWithSettlementLabel")]
        public bool DeductInSameBandInVacationWithSettlement { get; set; }

        /// <summary>
        /// The SickAsFullDay variant is a separate flag from DeductInSameBandinSickDays, so both
        /// may be set at once.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInSameBandinSickDaysAsFullDayLabel")]
        public bool DeductInSameBandinSickDaysAsFullDay { get; set; }

        /// <summary>
        /// Each SameBand code is int? and may stay null even when its matching flag is set; no
        /// Range attribute limits the value.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandAbsentLabel")]
        public int? SameBandAbsent { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandUnpaidLabel")]
        public int? SameBandUnpaid { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandSickLabel")]
        public int? SameBandSick { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandPenaltyLabel")]
        public int? SameBandPenalty { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandOthersLabel")]
        public int? SameBandOthers { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandVacation4Label")]
        public int? SameBandVacation4 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandVacationWithSettlementLabel")]
        public int? SameBandVacationWithSettlement { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SameBandSickAsFullDayLabel")]
        public int? SameBandSickAsFullDay { get; set; }

        /// <summary>
        /// Held as a string, so leading zeros and separators survive exactly as entered; no length
        /// limit applies.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AccountCodeLabel")]
        public string AccountCode { get; set; }

        /// <summary>
        /// CollectIn, CollectInWithReg and CollectInEx further down are independent int? values
        /// with no cross-checks.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "CollectInLabel")]
        public int? CollectIn { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "CollectInWithRegLabel")]
        public int? CollectInWithReg { get; set; }

        /// <summary>
        /// Tax codes here and at Tax2023Code and TaxTotal2023Code are strings rather than numbers,
        /// so a value such as 007 keeps its leading zeros.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxSheetCodeLabel")]
        public string TaxSheetCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Tax2020CodeLabel")]
        public string Tax2020Code { get; set; }

        /// <summary>
        /// byte? fields here and at SystemPayCode hold 0–255 or null.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "RegisterSheet1CodeLabel")]
        public byte? RegisterSheet1Code { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SystemPayCodeLabel")]
        public byte? SystemPayCode { get; set; }

        /// <summary>
        /// Stored as int?, unlike the byte? SystemPayCode above, so it accepts the full int range.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BeforeHireDaysPayCodeLabel")]
        public int? BeforeHireDaysPayCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Tax2023CodeLabel")]
        public string Tax2023Code { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxTotal2023CodeLabel")]
        public string TaxTotal2023Code { get; set; }

        /// <summary>
        /// Free string with no validation, so null and empty are both possible.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BandPostKeyLabel")]
        public string BandPostKey { get; set; }

        /// <summary>
        /// The property name and its resource key share the spelling DeductInNoneWorkDaye, so both
        /// must change together.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInNoneWorkDayeLabel")]
        public bool DeductInNoneWorkDaye { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DeductInNoneWorkVacationDaysLabel")]
        public bool DeductInNoneWorkVacationDays { get; set; }

        /// <summary>
        /// The spelling NoneWowkDaysBandCode is shared by the property and its label key. It is an
        /// int? code that may be null even when the deduct flags above are true.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "NoneWowkDaysBandCodeLabel")]
        public int? NoneWowkDaysBandCode { get; set; }

        /// <summary>
        /// byte? accepts 0–255; nothing here limits it to the 1–15 span of the numbered DayRate
        /// properties.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateNumberLabel")]
        public byte? DayRateNumber { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateExceptInsuranceLabel")]
        public bool DayRateExceptInsurance { get; set; }

        /// <summary>
        /// Paired by name with AnotherBandCode below; setting this flag does not make that code
        /// required.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SeparateResultToAnotherBandLabel")]
        public bool SeparateResultToAnotherBand { get; set; }

        /// <summary>
        /// int? like BandCode, but no check stops it from equalling this record's own BandCode.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AnotherBandCodeLabel")]
        public int? AnotherBandCode { get; set; }

        /// <summary>
        /// Independent of SeparateResultToAnotherBand; both flags may be true together.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SeparateResultToAnotherPaycodeAccordToSCLabel")]
        public bool SeparateResultToAnotherPaycodeAccordToSC { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TemporaryAllowanceLabel")]
        public bool TemporaryAllowance { get; set; }

        /// <summary>
        /// A byte? code, so null or 0–255.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "MainSalaresTypeCodeLabel")]
        public byte? MainSalaresTypeCode { get; set; }

        /// <summary>
        /// String rather than numeric, so the value is kept exactly as entered.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "CostCenterLabel")]
        public string CostCenter { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "CollectInExLabel")]
        public int? CollectInEx { get; set; }

        /// <summary>
        /// int? with no range; null and negative values are both accepted.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SortWithRegLabel")]
        public int? SortWithReg { get; set; }

        /// <summary>
        /// A single double? multiplier-like value kept apart from the numbered DayRateFactor fields
        /// and unchecked against them.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "FactorLabel")]
        public double? Factor { get; set; }

        /// <summary>
        /// int? code with no range check.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "MandatoryCalculateTypeLabel")]
        public int? MandatoryCalculateType { get; set; }

        /// <summary>
        /// No validation compares this with MaximumCalculatedAmount, so a threshold of 5000 against
        /// a maximum of 3000 is accepted.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AlarmIfAmountMoreThanLabel")]
        public double? AlarmIfAmountMoreThan { get; set; }

        /// <summary>
        /// Null differs from 0 here; a value of 0 is stored as given, not treated as unset.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "MaximumCalculatedAmountLabel")]
        public double? MaximumCalculatedAmount { get; set; }

        /// <summary>
        /// Independent flag; no rule ties it to BeforeHireDaysPayCode above.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "NotApplicableToBeforeHireDaysLabel")]
        public bool NotApplicableToBeforeHireDays { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "VirtualAmountLabel")]
        public bool VirtualAmount { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SubBandLabel")]
        public bool SubBand { get; set; }

        /// <summary>
        /// Plain flag with no link to DayRate or the numbered factors enforced here.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayRateBasedOn30Label")]
        public bool DayRateBasedOn30 { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ComprehensiveHealthInsuranceLabel")]
        public bool ComprehensiveHealthInsurance { get; set; }

        /// <summary>
        /// int? code with no range check.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "CentralCodeLabel")]
        public int? CentralCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "JvCreateSaveVacationAccrualDataTakenDaysFromSalariesLabel")]
        public bool JvCreateSaveVacationAccrualDataTakenDaysFromSalaries { get; set; }

        /// <summary>
        /// Paired by name with the AutomaticDuplicateOvertime flag further down; the two are
        /// declared apart and validated independently.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AutomaticDuplicateOvertimeBandCodeLabel")]
        public int? AutomaticDuplicateOvertimeBandCode { get; set; }

        /// <summary>
        /// byte? limits the value to 0–255 or null.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BankFileTypeCodeLabel")]
        public byte? BankFileTypeCode { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "Free12Label")]
        public bool Free12 { get; set; }

        /// <summary>
        /// int? with no range; null means no value.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "PaySlipBoxLabel")]
        public int? PaySlipBox { get; set; }

        /// <summary>
        /// SPayrollSheet and DayFromBand are byte? values, each 0–255 or null.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SPayrollSheetLabel")]
        public byte? SPayrollSheet { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "DayFromBandLabel")]
        public byte? DayFromBand { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ShowInConsolidatedScreenLabel")]
        public bool ShowInConsolidatedScreen { get; set; }

        /// <summary>
        /// short? holds -32768 to 32767 or null.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "SystemTypeCodeLabel")]
        public short? SystemTypeCode { get; set; }

        /// <summary>
        /// double? with no validation, so any value including negatives is stored.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TempValueLabel")]
        public double? TempValue { get; set; }

        /// <summary>
        /// Unvalidated string with no length cap, unlike Name and Arabic_Name.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "WDNameLabel")]
        public string WDName { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "BelongToUpServiceChargeSalaryLabel")]
        public bool BelongToUpServiceChargeSalary { get; set; }

        /// <summary>
        /// No Range attribute, so values such as 150 or -5 are accepted; this class does not fix
        /// whether 10 means ten percent or a fraction.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "TaxFixedPercentLabel")]
        public double? TaxFixedPercent { get; set; }

        /// <summary>
        /// The flag that matches AutomaticDuplicateOvertimeBandCode above; setting it does not make
        /// that code required.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AutomaticDuplicateOvertimeLabel")]
        public bool AutomaticDuplicateOvertime { get; set; }

        [Display(ResourceType = typeof(Resources.BasisRes), Name = "AllocationByLocationLabel")]
        public bool AllocationByLocation { get; set; }

        /// <summary>
        /// Last of the independent flags; like the rest it reads false until set.
        /// </summary>
        [Display(ResourceType = typeof(Resources.BasisRes), Name = "ShowInAssignmentRequestLabel")]
        public bool ShowInAssignmentRequest { get; set; }

        /// <summary>
        /// The only property with no Display attribute, so any label for it falls back to the
        /// property name, and no validation applies to it.
        /// </summary>
        public bool IsAdd { get; set; }
    }
}
