namespace Models.Personal.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class VacationTypeRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VacationTypeRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Personal.Resources.VacationTypeRes", typeof(VacationTypeRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Abbreviation label.
        /// </summary>
        public static string AbbreviationLabel {
            get {
                return ResourceManager.GetString("AbbreviationLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Absent penalty label.
        /// </summary>
        public static string AbsentPenaltyLabel {
            get {
                return ResourceManager.GetString("AbsentPenaltyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Account hours label.
        /// </summary>
        public static string AccountHoursLabel {
            get {
                return ResourceManager.GetString("AccountHoursLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Affect sc bonus label.
        /// </summary>
        public static string AffectSCBonusLabel {
            get {
                return ResourceManager.GetString("AffectSCBonusLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Annual lessen due label.
        /// </summary>
        public static string AnnualLessenDueLabel {
            get {
                return ResourceManager.GetString("AnnualLessenDueLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Annual lessen in case more days label.
        /// </summary>
        public static string AnnualLessenInCaseMoreDaysLabel {
            get {
                return ResourceManager.GetString("AnnualLessenInCaseMoreDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Annual lessen in days year free label.
        /// </summary>
        public static string AnnualLessenInDaysYearFreeLabel {
            get {
                return ResourceManager.GetString("AnnualLessenInDaysYearFreeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name label.
        /// </summary>
        public static string ArabicNameLabel {
            get {
                return ResourceManager.GetString("ArabicNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name exceeded max length150.
        /// </summary>
        public static string Arabic_NameExceededMaxLength150 {
            get {
                return ResourceManager.GetString("Arabic_NameExceededMaxLength150", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name required.
        /// </summary>
        public static string Arabic_NameRequired {
            get {
                return ResourceManager.GetString("Arabic_NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Attached file mandatory label.
        /// </summary>
        public static string AttachedFileMandatoryLabel {
            get {
                return ResourceManager.GetString("AttachedFileMandatoryLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Automatic penalty label.
        /// </summary>
        public static string AutomaticPenaltyLabel {
            get {
                return ResourceManager.GetString("AutomaticPenaltyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Band code label.
        /// </summary>
        public static string BandCodeLabel {
            get {
                return ResourceManager.GetString("BandCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Bonus effect label.
        /// </summary>
        public static string BonusEffectLabel {
            get {
                return ResourceManager.GetString("BonusEffectLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to By request label.
        /// </summary>
        public static string ByRequestLabel {
            get {
                return ResourceManager.GetString("ByRequestLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Calculate vacation yearly from type code label.
        /// </summary>
        public static string CalculateVacationYearlyFromTypeCodeLabel {
            get {
                return ResourceManager.GetString("CalculateVacationYearlyFromTypeCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Can split vacation label.
        /// </summary>
        public static string CanSplitVacationLabel {
            get {
                return ResourceManager.GetString("CanSplitVacationLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Central code label.
        /// </summary>
        public static string CentralCodeLabel {
            get {
                return ResourceManager.GetString("CentralCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Closed label.
        /// </summary>
        public static string ClosedLabel {
            get {
                return ResourceManager.GetString("ClosedLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Connect with bus label.
        /// </summary>
        public static string ConnectWithBusLabel {
            get {
                return ResourceManager.GetString("ConnectWithBusLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Convert countof daysto30 label.
        /// </summary>
        public static string ConvertCountofDaysto30Label {
            get {
                return ResourceManager.GetString("ConvertCountofDaysto30Label", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Convert to present letter in attendance system label.
        /// </summary>
        public static string ConvertToPresentLetterInAttendanceSystemLabel {
            get {
                return ResourceManager.GetString("ConvertToPresentLetterInAttendanceSystemLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Day rate number label.
        /// </summary>
        public static string DayRateNumberLabel {
            get {
                return ResourceManager.GetString("DayRateNumberLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Dayoff lessen due label.
        /// </summary>
        public static string DayoffLessenDueLabel {
            get {
                return ResourceManager.GetString("DayoffLessenDueLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Dayoff lessen in case more days label.
        /// </summary>
        public static string DayoffLessenInCaseMoreDaysLabel {
            get {
                return ResourceManager.GetString("DayoffLessenInCaseMoreDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Dayoff lessen in days year free label.
        /// </summary>
        public static string DayoffLessenInDaysYearFreeLabel {
            get {
                return ResourceManager.GetString("DayoffLessenInDaysYearFreeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct hours label.
        /// </summary>
        public static string DeductHoursLabel {
            get {
                return ResourceManager.GetString("DeductHoursLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days in air ticket label.
        /// </summary>
        public static string DeductThisDaysInAirTicketLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysInAirTicketLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days in end of service reward exception days label.
        /// </summary>
        public static string DeductThisDaysInEndOfServiceRewardExceptionDaysLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysInEndOfServiceRewardExceptionDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days in end of service reward label.
        /// </summary>
        public static string DeductThisDaysInEndOfServiceRewardLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysInEndOfServiceRewardLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days in end of vacation balance label.
        /// </summary>
        public static string DeductThisDaysInEndOfVacationBalanceLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysInEndOfVacationBalanceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days in incentive label.
        /// </summary>
        public static string DeductThisDaysInIncentiveLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysInIncentiveLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduct this days with pay way by days label.
        /// </summary>
        public static string DeductThisDaysWithPayWayByDaysLabel {
            get {
                return ResourceManager.GetString("DeductThisDaysWithPayWayByDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deduction days label.
        /// </summary>
        public static string DeductionDaysLabel {
            get {
                return ResourceManager.GetString("DeductionDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Different effect according to pay code label.
        /// </summary>
        public static string DifferentEffectAccordingToPayCodeLabel {
            get {
                return ResourceManager.GetString("DifferentEffectAccordingToPayCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Discount label.
        /// </summary>
        public static string DiscountLabel {
            get {
                return ResourceManager.GetString("DiscountLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Drop dayoff2 only label.
        /// </summary>
        public static string DropDayoff2OnlyLabel {
            get {
                return ResourceManager.GetString("DropDayoff2OnlyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Drop dayoff balance label.
        /// </summary>
        public static string DropDayoffBalanceLabel {
            get {
                return ResourceManager.GetString("DropDayoffBalanceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Drop holiday balance label.
        /// </summary>
        public static string DropHolidayBalanceLabel {
            get {
                return ResourceManager.GetString("DropHolidayBalanceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate calculate band code label.
        /// </summary>
        public static string DuplicateCalculateBandCodeLabel {
            get {
                return ResourceManager.GetString("DuplicateCalculateBandCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate calculate label.
        /// </summary>
        public static string DuplicateCalculateLabel {
            get {
                return ResourceManager.GetString("DuplicateCalculateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Effectin appraisal label.
        /// </summary>
        public static string EffectinAppraisalLabel {
            get {
                return ResourceManager.GetString("EffectinAppraisalLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Exception days per year label.
        /// </summary>
        public static string ExceptionDaysPerYearLabel {
            get {
                return ResourceManager.GetString("ExceptionDaysPerYearLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Finance effect label.
        /// </summary>
        public static string FinanceEffectLabel {
            get {
                return ResourceManager.GetString("FinanceEffectLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Fixed number of days label.
        /// </summary>
        public static string FixedNumberOfDaysLabel {
            get {
                return ResourceManager.GetString("FixedNumberOfDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Flexible time taken label.
        /// </summary>
        public static string FlexibleTimeTakenLabel {
            get {
                return ResourceManager.GetString("FlexibleTimeTakenLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to For read only in attendance system label.
        /// </summary>
        public static string ForReadOnlyInAttendanceSystemLabel {
            get {
                return ResourceManager.GetString("ForReadOnlyInAttendanceSystemLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to For show only in attendance system label.
        /// </summary>
        public static string ForShowOnlyInAttendanceSystemLabel {
            get {
                return ResourceManager.GetString("ForShowOnlyInAttendanceSystemLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Gender type code label.
        /// </summary>
        public static string GenderTypeCodeLabel {
            get {
                return ResourceManager.GetString("GenderTypeCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Have different track label.
        /// </summary>
        public static string HaveDifferentTrackLabel {
            get {
                return ResourceManager.GetString("HaveDifferentTrackLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hid in attendance system temporary label.
        /// </summary>
        public static string HidInAttendanceSystemTemporaryLabel {
            get {
                return ResourceManager.GetString("HidInAttendanceSystemTemporaryLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hid in discrepancy label.
        /// </summary>
        public static string HidInDiscrepancyLabel {
            get {
                return ResourceManager.GetString("HidInDiscrepancyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hid total column in attendance system label.
        /// </summary>
        public static string HidTotalColumnInAttendanceSystemLabel {
            get {
                return ResourceManager.GetString("HidTotalColumnInAttendanceSystemLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hide in leaves and vacations screen label.
        /// </summary>
        public static string HideInLeavesAndVacationsScreenLabel {
            get {
                return ResourceManager.GetString("HideInLeavesAndVacationsScreenLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hidin attendance system label.
        /// </summary>
        public static string HidinAttendanceSystemLabel {
            get {
                return ResourceManager.GetString("HidinAttendanceSystemLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hiding in leaves view label.
        /// </summary>
        public static string HidingInLeavesViewLabel {
            get {
                return ResourceManager.GetString("HidingInLeavesViewLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hiring from months label.
        /// </summary>
        public static string HiringFromMonthsLabel {
            get {
                return ResourceManager.GetString("HiringFromMonthsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Holiday lessen due label.
        /// </summary>
        public static string HolidayLessenDueLabel {
            get {
                return ResourceManager.GetString("HolidayLessenDueLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Holiday lessen in case more days label.
        /// </summary>
        public static string HolidayLessenInCaseMoreDaysLabel {
            get {
                return ResourceManager.GetString("HolidayLessenInCaseMoreDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Holiday lessen in days year free label.
        /// </summary>
        public static string HolidayLessenInDaysYearFreeLabel {
            get {
                return ResourceManager.GetString("HolidayLessenInDaysYearFreeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Ignore vacation status code label.
        /// </summary>
        public static string IgnoreVacationStatusCodeLabel {
            get {
                return ResourceManager.GetString("IgnoreVacationStatusCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Include working hour label.
        /// </summary>
        public static string IncludeWorkingHourLabel {
            get {
                return ResourceManager.GetString("IncludeWorkingHourLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Inside vacation plan label.
        /// </summary>
        public static string InsideVacationPlanLabel {
            get {
                return ResourceManager.GetString("InsideVacationPlanLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Is multi label.
        /// </summary>
        public static string IsMultiLabel {
            get {
                return ResourceManager.GetString("IsMultiLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Kpi effect label.
        /// </summary>
        public static string KPIEffectLabel {
            get {
                return ResourceManager.GetString("KPIEffectLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Link leave salary settlement days details label.
        /// </summary>
        public static string LinkLeaveSalarySettlementDaysDetailsLabel {
            get {
                return ResourceManager.GetString("LinkLeaveSalarySettlementDaysDetailsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to My color label.
        /// </summary>
        public static string MYColorLabel {
            get {
                return ResourceManager.GetString("MYColorLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Mandatory comment label.
        /// </summary>
        public static string MandatoryCommentLabel {
            get {
                return ResourceManager.GetString("MandatoryCommentLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Max days per month label.
        /// </summary>
        public static string MaxDaysPerMonthLabel {
            get {
                return ResourceManager.GetString("MaxDaysPerMonthLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Maximum days consumed per year label.
        /// </summary>
        public static string MaximumDaysConsumedPerYearLabel {
            get {
                return ResourceManager.GetString("MaximumDaysConsumedPerYearLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Must request before days label.
        /// </summary>
        public static string MustRequestBeforeDaysLabel {
            get {
                return ResourceManager.GetString("MustRequestBeforeDaysLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name exceeded max length150.
        /// </summary>
        public static string NameExceededMaxLength150 {
            get {
                return ResourceManager.GetString("NameExceededMaxLength150", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name label.
        /// </summary>
        public static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name required.
        /// </summary>
        public static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Out of fte label.
        /// </summary>
        public static string OutOfFTELabel {
            get {
                return ResourceManager.GetString("OutOfFTELabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Out of import attendance sheet label.
        /// </summary>
        public static string OutOfImportAttendanceSheetLabel {
            get {
                return ResourceManager.GetString("OutOfImportAttendanceSheetLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Out of total available hours label.
        /// </summary>
        public static string OutOfTotalAvailableHoursLabel {
            get {
                return ResourceManager.GetString("OutOfTotalAvailableHoursLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Outof holiday payment label.
        /// </summary>
        public static string OutofHolidayPaymentLabel {
            get {
                return ResourceManager.GetString("OutofHolidayPaymentLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Present label.
        /// </summary>
        public static string PresentLabel {
            get {
                return ResourceManager.GetString("PresentLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Reference to calculate for terminated until end of month label.
        /// </summary>
        public static string ReferenceToCalculateForTerminatedUntilEndOfMonthLabel {
            get {
                return ResourceManager.GetString("ReferenceToCalculateForTerminatedUntilEndOfMonthLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Repeat vacation type code label.
        /// </summary>
        public static string RepeatVacationTypeCodeLabel {
            get {
                return ResourceManager.GetString("RepeatVacationTypeCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Repeat vacation yearly count label.
        /// </summary>
        public static string RepeatVacationYearlyCountLabel {
            get {
                return ResourceManager.GetString("RepeatVacationYearlyCountLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Replacement employee required label.
        /// </summary>
        public static string ReplacementEmployeeRequiredLabel {
            get {
                return ResourceManager.GetString("ReplacementEmployeeRequiredLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Serial label.
        /// </summary>
        public static string SerialLabel {
            get {
                return ResourceManager.GetString("SerialLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Show air ticket required label.
        /// </summary>
        public static string ShowAirTicketRequiredLabel {
            get {
                return ResourceManager.GetString("ShowAirTicketRequiredLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Show salary advance required label.
        /// </summary>
        public static string ShowSalaryAdvanceRequiredLabel {
            get {
                return ResourceManager.GetString("ShowSalaryAdvanceRequiredLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Show vacation time label.
        /// </summary>
        public static string ShowVacationTimeLabel {
            get {
                return ResourceManager.GetString("ShowVacationTimeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Submit after request date label.
        /// </summary>
        public static string SubmitAfterRequestDateLabel {
            get {
                return ResourceManager.GetString("SubmitAfterRequestDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Submit before request date label.
        /// </summary>
        public static string SubmitBeforeRequestDateLabel {
            get {
                return ResourceManager.GetString("SubmitBeforeRequestDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Target sheet no day label.
        /// </summary>
        public static string TargetSheetNoDayLabel {
            get {
                return ResourceManager.GetString("TargetSheetNoDayLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The maximum number of days at a time label.
        /// </summary>
        public static string TheMaximumNumberOfDaysAtATimeLabel {
            get {
                return ResourceManager.GetString("TheMaximumNumberOfDaysAtATimeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The minimum number of days at a time label.
        /// </summary>
        public static string TheMinimumNumberOfDaysAtATimeLabel {
            get {
                return ResourceManager.GetString("TheMinimumNumberOfDaysAtATimeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Transportation allowance label.
        /// </summary>
        public static string TransportationAllowanceLabel {
            get {
                return ResourceManager.GetString("TransportationAllowanceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Use a warning for the maximum number days of section label.
        /// </summary>
        public static string UseAWarningForTheMaximumNumberDaysOfSectionLabel {
            get {
                return ResourceManager.GetString("UseAWarningForTheMaximumNumberDaysOfSectionLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Use profile special rate label.
        /// </summary>
        public static string UseProfileSpecialRateLabel {
            get {
                return ResourceManager.GetString("UseProfileSpecialRateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Use time penalties actions label.
        /// </summary>
        public static string UseTimePenaltiesActionsLabel {
            get {
                return ResourceManager.GetString("UseTimePenaltiesActionsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Vacation collect code label.
        /// </summary>
        public static string VacationCollectCodeLabel {
            get {
                return ResourceManager.GetString("VacationCollectCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Vacations plan label.
        /// </summary>
        public static string VacationsPlanLabel {
            get {
                return ResourceManager.GetString("VacationsPlanLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Virtual working hours label.
        /// </summary>
        public static string VirtualWorkingHoursLabel {
            get {
                return ResourceManager.GetString("VirtualWorkingHoursLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Work day name label.
        /// </summary>
        public static string WorkDayNameLabel {
            get {
                return ResourceManager.GetString("WorkDayNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Yealy evaluation exemption label.
        /// </summary>
        public static string YealyEvaluationExemptionLabel {
            get {
                return ResourceManager.GetString("YealyEvaluationExemptionLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Yealy evaluation point label.
        /// </summary>
        public static string YealyEvaluationPointLabel {
            get {
                return ResourceManager.GetString("YealyEvaluationPointLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Zero target label.
        /// </summary>
        public static string ZeroTargetLabel {
            get {
                return ResourceManager.GetString("ZeroTargetLabel", resourceCulture);
            }
        }
    }
}
