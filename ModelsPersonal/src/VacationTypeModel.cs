/*
 * Holds the settings of one vacation type as a view model, plus a lighter list row shape for the
 * same records. Nearly every property carries a Display attribute whose caption is looked up at
 * run time by key from the VacationTypeRes resource class, so labels follow the current UI
 * culture. Only Name and Arabic_Name carry validation attributes. Every other setting is nullable
 * and accepts any value, null included. The one method, ConvertColorToHex, reads the numeric
 * MYColor and returns a CSS hex string, so a caller fills MYColor before asking for the hex form.
 */
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Web;

namespace Models.Personal
{
    /// <summary>
    /// MVC model binding and Razor helpers reach these members through their property names, so
    /// renaming a property breaks those bindings even when its Display key stays the same. Nullable
    /// types let each setting be left unset, and a null bool is not the same as false, so each
    /// reader must choose how to treat it.
    /// </summary>
    public class VacationTypeModel
    {

        /// <summary>
        /// Key of the vacation type. It also drives ConvertColorToHex: a value of 0 selects the
        /// fixed default colour, while null or any other value uses MYColor.
        /// </summary>
        public byte? VacationCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text by default, and MaxLength counts
        /// characters. A 151-character name therefore fails with the NameExceededMaxLength150
        /// message from the resources.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.VacationTypeRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.VacationTypeRes), ErrorMessageResourceName = "NameExceededMaxLength150")]
        public string Name { get; set; }


        /// <summary>
        /// Validated like Name but with its own Arabic_Name error keys, so both name fields must be
        /// filled before the model is valid.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ArabicNameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.VacationTypeRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.VacationTypeRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength150")]
        public string Arabic_Name { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "SerialLabel")]
        public string Serial { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AbbreviationLabel")]
        public string Abbreviation { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DiscountLabel")]
        public byte? Discount { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "BandCodeLabel")]
        public int? BandCode { get; set; }


        /// <summary>
        /// The property is spelled AnnalLessenDue while its resource key reads
        /// AnnualLessenDueLabel. The caption comes from the key, but binding uses the property name
        /// as written.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AnnualLessenDueLabel")]
        public bool? AnnalLessenDue { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DayoffLessenDueLabel")]
        public bool? DayoffLessenDue { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HolidayLessenDueLabel")]
        public bool? HolidayLessenDue { get; set; }


        /// <summary>
        /// Shares the ByRequestLabel resource key with RequestSystem below, so the two fields show
        /// the same caption on a form.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ByRequestLabel")]
        public bool? ByRequestBool { get; set; }


        /// <summary>
        /// Numeric colour with no Display attribute. ConvertColorToHex splits it into three bytes
        /// by dividing by 65536 and 256, and reads null as 0.
        /// </summary>
        public double? MYColor { get; set; }


        /// <summary>
        /// Captioned with the MYColorLabel key, yet it is a separate string that nothing in this
        /// class fills from MYColor. The hex form comes only from calling ConvertColorToHex.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "MYColorLabel")]
        public string Color { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ClosedLabel")]
        public bool? Closed { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "FinanceEffectLabel")]
        public bool? FinanceEffect { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ConnectWithBusLabel")]
        public bool? ConnectWithBus { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductHoursLabel")]
        public bool? DeductH { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "TransportationAllowanceLabel")]
        public bool? TransportationAllowance { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "VacationCollectCodeLabel")]
        public byte? VacationCollectCode { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HidInDiscrepancyLabel")]
        public bool? HidInDiscrepancy { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "PresentLabel")]
        public bool? Present { get; set; }



        /// <summary>
        /// Same ByRequestLabel caption as ByRequestBool, so a form showing both gives two identical
        /// labels for different values.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ByRequestLabel")]
        public bool? RequestSystem { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HidinAttendanceSystemLabel")]
        public bool? HidinAttendanceSystem { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "OutofHolidayPaymentLabel")]
        public bool? OutofHolidayPayment { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AutomaticPenaltyLabel")]
        public double? AutomaticPenalty { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ExceptionDaysPerYearLabel")]
        public int? ExceptionDaysPerYear { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HidingInLeavesViewLabel")]
        public bool? HidingInLeavesView { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "FlexibleTimeTakenLabel")]
        public bool? FlexibleTimeTaken { get; set; }


        /// <summary>
        /// Another property spelled Annal while its resource key says Annual. Keep the key as it is
        /// when renaming either side.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AnnualLessenInCaseMoreDaysLabel")]
        public double? AnnalLessenInCaseMoreDays { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DayoffLessenInCaseMoreDaysLabel")]
        public double? DayoffLessenInCaseMoreDays { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HolidayLessenInCaseMoreDaysLabel")]
        public double? HolidayLessenInCaseMoreDays { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysInEndOfServiceRewardLabel")]
        public bool? DeductThisDaysInEndOfServiceReward { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysInEndOfVacationBalanceLabel")]
        public bool? DeductThisDaysInEndOfVacationBalance { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "VirtualWorkingHoursLabel")]
        public bool? VirtualWorkingHours { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "OutOfTotalAvailableHoursLabel")]
        public bool? OutOfTotalAvailableHours { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ForShowOnlyInAttendanceSystemLabel")]
        public bool? ForShowOnlyInAttendanceSystem { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DropHolidayBalanceLabel")]
        public bool? DropHolidayBalance { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "MaximumDaysConsumedPerYearLabel")]
        public double? MaximumDaysConsumedPerYear { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductionDaysLabel")]
        public double? DeductionDays { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HidInAttendanceSystemTemporaryLabel")]
        public bool? HidInAttendanceSystemTemporary { get; set; }


        /// <summary>
        /// Free text with no length limit, unlike the two validated name fields.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "WorkDayNameLabel")]
        public string WDName { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "OutOfImportAttendanceSheetLabel")]
        public bool? OutOfImportAttendanceSheet { get; set; }


        /// <summary>
        /// Held as a string rather than a number, so no numeric range check applies when it is
        /// bound.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AccountHoursLabel")]
        public string AccountHours { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ConvertToPresentLetterInAttendanceSystemLabel")]
        public bool? ConvertToPresentLetterInAttendanceSystem { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "YealyEvaluationPointLabel")]
        public double? YealyEvaluationPoint { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "YealyEvaluationExemptionLabel")]
        public int? YealyEvaluationExemption { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysWithPayWayByDaysLabel")]
        public bool? DeductThisDaysWithPayWayByDays { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AttachedFileMandatoryLabel")]
        public bool? AttachedFileMandatory { get; set; }



        /// <summary>
        /// The property carries a WF_ prefix that its IsMultiLabel caption key lacks, and views
        /// refer to the property name.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "IsMultiLabel")]
        public bool? WF_IsMultiSelect { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "InsideVacationPlanLabel")]
        public bool? InsideVacationPlan { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HaveDifferentTrackLabel")]
        public bool? HaveDifferentTrack { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "EffectinAppraisalLabel")]
        public bool? EffectInAppraisal { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ShowVacationTimeLabel")]
        public bool? ShowVacationTime { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ShowSalaryAdvanceRequiredLabel")]
        public bool? ShowSalaryAdvanceRequired { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ShowAirTicketRequiredLabel")]
        public bool? ShowAirTicketRequired { get; set; }



        /// <summary>
        /// The property is spelled Befor while the key says Before, and binding uses the property
        /// spelling.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "SubmitBeforeRequestDateLabel")]
        public int? SubmitBeforRequestDate { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "SubmitAfterRequestDateLabel")]
        public int? SubmitAfterRequestDate { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "MustRequestBeforeDaysLabel")]
        public int? MustRequestBeforeDays { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HiringFromMonthsLabel")]
        public double? HiringFromMonths { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "GenderTypeCodeLabel")]
        public int? GenderTypeCode { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "RepeatVacationTypeCodeLabel")]
        public int? RepeatVacationTypeCode { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "TheMinimumNumberOfDaysAtATimeLabel")]
        public double? TheMinimumNumberOfDaysAtATime { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "TheMaximumNumberOfDaysAtATimeLabel")]
        public double? TheMaximumNumberOfDaysAtATime { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "BonusEffectLabel")]
        public bool? BonusEffect { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "MandatoryCommentLabel")]
        public bool? MandatoryComment { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "RepeatVacationYearlyCountLabel")]
        public int? RepeatVacationYearlyCount { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "CalculateVacationYearlyFromTypeCodeLabel")]
        public int? CalcVacationYearlyFromTypeCode { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "CanSplitVacationLabel")]
        public bool? CanSplitVacation { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "FixedNumberOfDaysLabel")]
        public double? FixedNumberOfDays { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "IncludeWorkingHourLabel")]
        public bool? IncludeWorkingHour { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "MaxDaysPerMonthLabel")]
        public int? MaxDaysPerMonth { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ReplacementEmployeeRequiredLabel")]
        public bool? ReplacementEmployeeRequired { get; set; }



        /// <summary>
        /// The property name spells Diffrent and Accroding, while its resource key uses the
        /// standard spelling.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DifferentEffectAccordingToPayCodeLabel")]
        public bool? DiffrentEffectAccrodingToPayCode { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AnnualLessenInDaysYearFreeLabel")]
        public double? AnnualLessenInDaysYearFree { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DayoffLessenInDaysYearFreeLabel")]
        public double? DayoffLessenInDaysYearFree { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HolidayLessenInDaysYearFreeLabel")]
        public double? HolidayLessenInDaysYearFree { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ReferenceToCalculateForTerminatedUntilEndOfMonthLabel")]
        public bool? ReferenceToCalculateForTerminatedUntilEndOfMonth { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DropDayoffBalanceLabel")]
        public bool? DropDayoffBalance { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ForReadOnlyInAttendanceSystemLabel")]
        public bool? ForReadOnlyInAttendanceSystem { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "CentralCodeLabel")]
        public int? CentralCode { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "VacationsPlanLabel")]
        public bool? VacationsPlan { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysInAirTicketLabel")]
        public bool? DeductThisDaysInAirTicket { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AbsentPenaltyLabel")]
        public bool? AbsentPenalty { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "AffectSCBonusLabel")]
        public bool? AffectSCBonus { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "UseProfileSpecialRateLabel")]
        public bool? UseProfileSpecialRate { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "UseTimePenaltiesActionsLabel")]
        public bool? UseTimePenaltiesActions { get; set; }



        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DuplicateCalculateLabel")]
        public bool? DuplicateCalculate { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DuplicateCalculateBandCodeLabel")]
        public int? DuplicateCalculateBandCode { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "IgnoreVacationStatusCodeLabel")]
        public bool? IgnoreVacationStatusCode { get; set; }


        /// <summary>
        /// Nullable date with no Display attribute, so MVC display helpers fall back to the
        /// property name as its caption.
        /// </summary>
        public DateTime? MDT { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "OutOfFTELabel")]
        public bool? OutOfFTE { get; set; }


        /// <summary>
        /// Property and key differ only in case: ConvertCountOfDaysTo30 against
        /// ConvertCountofDaysto30Label. Resource lookups by key are case-sensitive by default, so
        /// the key must be kept exactly as written.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ConvertCountofDaysto30Label")]
        public bool? ConvertCountOfDaysTo30 { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "UseAWarningForTheMaximumNumberDaysOfSectionLabel")]
        public bool? UseAWarningForTheMaximumNumberDaysOfSection { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HideInLeavesAndVacationsScreenLabel")]
        public bool? HideInLeavesAndVacationsScreen { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "KPIEffectLabel")]
        public bool? KPIEffect { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DayRateNumberLabel")]
        public byte? DayRateNumber { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "LinkLeaveSalarySettlementDaysDetailsLabel")]
        public bool? LinkLeaveSalarySettlementDaysDetails { get; set; }
        /// <summary>
        /// A double, so fractional day values are accepted, and no range attribute limits it.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysInEndOfServiceRewardExceptionDaysLabel")]
        public double? DeductThisDaysInEndOfServiceRewardExceptionDays { get; set; }
        
      

        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DeductThisDaysInIncentiveLabel")]
        public bool? DeductThisDaysInIncentive { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "HidTotalColumnInAttendanceSystemLabel")]
        public bool? HidTotalColumnInAttendanceSystem { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "DropDayoff2OnlyLabel")]
        public bool? DropDayoff2Only { get; set; }


        /// <summary>
        /// Named TargetSheetNoneDay while the key says TargetSheetNoDayLabel.
        /// </summary>
        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "TargetSheetNoDayLabel")]
        public bool? TargetSheetNoneDay { get; set; }


        [Display(ResourceType = typeof(Resources.VacationTypeRes), Name = "ZeroTargetLabel")]
        public bool? ZeroTarget { get; set; }


        /// <summary>
        /// Unpacks MYColor as a 24-bit number whose lowest byte becomes red, middle byte green and
        /// highest byte blue, then formats them as #RRGGBB with uppercase hex digits. For example,
        /// 66051 gives num 1, num2 2 and num3 3, so red is 3, green 2, blue 1, and the result is
        /// #030201. A null MYColor counts as 0 and yields #000000. A VacationCode of 0 returns the
        /// fixed lowercase #348dc9 instead.
        /// </summary>
        public string ConvertColorToHex()
        {
            // The integer cast truncates, so fractional colour values lose their fraction: 66051.7
            // still gives num 1 and later num3 3. A value of 16777216 or more makes num at least
            // 256.
            int num = (int)(MYColor.GetValueOrDefault() / 65536);
            // Subtracts the high part before dividing by 256, so num2 stays within 0 to 255 for
            // input from 0 up to 16777215.
            int num2 = (int)((MYColor.GetValueOrDefault() - num * 65536) / 256);
            // What remains after removing both higher parts is the low byte, which is used as red
            // below.
            int num3 = (int)(MYColor.GetValueOrDefault() - num * 65536 - num2 * 256);

            // Color.FromArgb throws ArgumentException when any component is outside 0 to 255. That
            // happens for a MYColor of 16777216 or more, or for a negative one such as -1, where
            // num3 comes out as -1. Alpha is 0, but only R, G and B reach the output, so
            // transparency has no effect.
            System.Drawing.Color newColor = System.Drawing.Color.FromArgb(0, num3, num2, num);

            // X2 pads each byte to two uppercase hex digits, so 10 becomes 0A and the joined
            // string is always six characters long.
            var red = newColor.R.ToString("X2");
            var green = newColor.G.ToString("X2");
            var blue = newColor.B.ToString("X2");

            var convertedColorToHex = red + green + blue;
            // This is a lifted comparison: a null VacationCode is not equal to 0, so it takes this
            // branch and returns the computed colour.
            if (VacationCode != 0)
            {
                return "#" + convertedColorToHex;
            }
            else
            {
                // Fixed colour for code 0, independent of MYColor. It is written in lowercase,
                // unlike the uppercase computed hex, so any string comparison between results
                // should ignore case.
                return "#348dc9";
            }
        }
    }

    /// <summary>
    /// A smaller row shape for lists, holding the code, the name and both colour forms. It has no
    /// ConvertColorToHex and no Display or validation attributes, so Color must be filled by
    /// whoever builds the row.
    /// </summary>
    public class VacationTypeListModel
    {
        public byte? VacationCode { get; set; }
        public string VacationName { get; set; }
        public string Color { get; set; }
        public double? MYColor { get; set; }
    }
}
