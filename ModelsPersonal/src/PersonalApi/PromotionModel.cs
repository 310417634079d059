/*
 * Defines the data carried for an employee promotion: a full record pairing each old value with
 * its new one, a search filter, a flat row for listings, and salary band rows. A promotion owns
 * SalaryDetailOldModel rows, which link back to it through PromotionCode and the Promotion
 * property and record each band's amounts. Codes sit beside display names and navigation models,
 * so the same type can travel with only keys or with resolved lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Common;
using Models.Personal.Resources.Funcations.HumanResource;
using Kendo.Mvc.UI;

namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// The Old and New prefixes pair each field's value before and after the promotion, such as
    /// OldSalary and NewSalary or OldLevel and NewLevel. The matching Name and Navigation members
    /// carry the resolved text and lookup objects for the same codes.
    /// </summary>
    public class PromotionModel
    {
        public int? PromotionCode { get; set; }
        public double Serial { get; set; }

        /// <summary>
        /// EmployeeCode is nullable so that Required can reject a missing value; a plain int would
        /// hold 0 and always satisfy the check.
        /// </summary>
        [Required(ErrorMessageResourceName = "EmployeeCodeRequired", ErrorMessageResourceType = typeof(PromotionRes))]
        public int? EmployeeCode { get; set; }
        public int FileNumber { get; set; }

        /// <summary>
        /// PromotionReasonCode is a nullable byte for the same reason, and PromotionReasonName
        /// holds its display text.
        /// </summary>
        [Required(ErrorMessageResourceName = "PromotionReasonCodeRequired", ErrorMessageResourceType = typeof(PromotionRes))]
        public byte? PromotionReasonCode { get; set; }
        public string PromotionReasonName { get; set; }

        /// <summary>
        /// The date renders as a two-digit day, a two-digit month and a four-digit year in both
        /// display and edit mode, and Required rejects a null.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        [Required(ErrorMessageResourceName = "PromotionDateRequired", ErrorMessageResourceType = typeof(PromotionRes))]
        public DateTime? PromotionDate { get; set; }
        public double? OldSalary { get; set; }
        public double? NewSalary { get; set; }
        public byte? OldGuest { get; set; }
        public string OldSection { get; set; }

        public string OldPosition { get; set; }
        public byte? OldLevel { get; set; }
        public byte? NewGuest { get; set; }
        public string NewSection { get; set; }

        public string NewPosition { get; set; }
        public byte? NewLevel { get; set; }

        /// <summary>
        /// Closed is a nullable flag, so an unset value is distinct from false, while IsEditable
        /// always has a value.
        /// </summary>
        public bool? Closed { get; set; }
        public bool IsEditable { get; set; }

        public byte? OldLocation { get; set; }
        public byte? NewLocation { get; set; }

        public double? OldBasicSalary { get; set; }
        public double? NewBasicSalary { get; set; }

        public DateTime? PositingDate { get; set; }

        public double? IncreasesAmount { get; set; }
        public double? IncreasesPrecent { get; set; }

        public double? Fixedinsurance { get; set; }

        public double? OldExSalary { get; set; }
        public double? NewExSalary { get; set; }
        public byte? CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        public double? IncreasesCurrencyAmount { get; set; }
        public double? OldBasicCurrency { get; set; }
        public double? NewBasicCurrency { get; set; }

        public int? SystemType { get; set; }

        /// <summary>
        /// Hijri dates are kept as free text next to their DateTime counterparts, and no format is
        /// enforced on them.
        /// </summary>
        public string PositingDateHijri { get; set; }
        public string PromotionDateHijri { get; set; }

        public string Comment { get; set; }

        public int? OldProjectCode { get; set; }
        public int? NewProjectCode { get; set; }

        public int? OldEmployeeGradeCode { get; set; }
        public int? NewEmployeeGradeCode { get; set; }

        public int? ChangeTypeCode { get; set; }

        /// <summary>
        /// Approval steps are kept as nullable flags with progress numbers, so each step can be
        /// left unset as well as true or false.
        /// </summary>
        public int? LocationApprovedProgressNumber { get; set; }
        public bool? LocationApproved { get; set; }
        public int? DepartmentalProgressNumber { get; set; }
        public bool? DepartmentalApproved { get; set; }
        public bool? SalaryApproved { get; set; }
        public double? IndemnityAmount { get; set; }
        public double? VacationsAmount { get; set; }

        public string EmployeeName { get; set; }
        public DateTime? HiringDate { get; set; }
        public string Position { get; set; }
        public string PositionName { get; set; }
        public string OldLocationName { get; set; }
        public string OldSectionName { get; set; }
        public string OldPositionName { get; set; }
        public string OldLevelName { get; set; }
        public string OldEmployeeGradeName { get; set; }
        public string NewLocationName { get; set; }
        public string NewSectionName { get; set; }
        public string NewPositionName { get; set; }
        public string NewLevelName { get; set; }
        public string NewEmployeeGradeName { get; set; }

        /// <summary>
        /// Audit groups the creation and modification data in a CreateModifyModel instead of
        /// separate fields.
        /// </summary>
        public CreateModifyModel Audit { get; set; }

        public EmployeeModel EmployeeCodeNavigation { get; set; }

        public PromotionReasonModel PromotionReasonCodeNavigation { get; set; }


        public GuestModel OldGuestCodeNavigation { get; set; }

        public SectionModel OldSectionCodeNavigation { get; set; }

        public PositionModel OldPositionCodeNavigation { get; set; }

        public LevelModel OldLevelCodeNavigation { get; set; }

        public LocationModel OldLocationCodeNavigation { get; set; }

        public LocationModel NewLocationCodeNavigation { get; set; }

        public GuestModel NewGuestCodeNavigation { get; set; }

        public SectionModel NewSectionCodeNavigation { get; set; }

        public PositionModel NewPositionCodeNavigation { get; set; }

        public LevelModel NewLevelCodeNavigation { get; set; }

        /// <summary>
        /// Holds the salary band rows recorded for this promotion; each row's PromotionCode and
        /// Promotion point back here.
        /// </summary>
        public ICollection<SalaryDetailOldModel> SalaryDetailOlds { get; set; }
    }


    /// <summary>
    /// Holds filter criteria for promotion searches on top of QuickSearchModel. The From and To
    /// pairs bound the date and salary ranges, and any property left null sets no criterion.
    /// </summary>
    public class PromotionSearchModel : QuickSearchModel
    {
        public int? SrchEmployeeCode { get; set; }
        public byte? SrchPromotionReasonCode { get; set; }

        public DateTime? SrchFromDate { get; set; }

        public DateTime? SrchToDate { get; set; }

        public double? SrchFromOldSalary { get; set; }
        public double? SrchToOldSalary { get; set; }
        public double? SrchFromNewSalary { get; set; }
        public double? SrchToNewSalary { get; set; }

        public string SrchOldLocation { get; set; }
        public string SrchNewLocation { get; set; }

        public string SrchOldSection { get; set; }
        public string SrchNewSection { get; set; }

        public string SrchOldPosition { get; set; }
        public string SrchNewPosition { get; set; }

        public byte? SrchOldLevel { get; set; }
        public byte? SrchNewLevel { get; set; }

        /// <summary>
        /// SrchIsClosedInt is the stored form of the closed filter, and SrchIsClosed derives a
        /// three-state flag from it.
        /// </summary>
        public int? SrchIsClosedInt { get; set; }

        /// <summary>
        /// 1 maps to true and 0 maps to false; null or any other number, such as 2, maps to null.
        /// </summary>
        public bool? SrchIsClosed => SrchIsClosedInt == 1 ? true : SrchIsClosedInt == 0 ? false : (bool?)null;

    }


    /// <summary>
    /// Flat projection of a promotion for lists. It keeps the codes and resolved names for the old
    /// and new placement plus the salary figures, but no navigation objects, audit data or salary
    /// band rows.
    /// </summary>
    public class PromotionSelectMoel
    {
        public int? PromotionCode { get; set; }
        public int? EmployeeCode { get; set; }
        public int FileNumber { get; set; }
        public string EmployeeName { get; set; }
        public DateTime? HiringDate { get; set; }
        public string Position { get; set; }
        public string PositionName { get; set; }
        public byte? PromotionReasonCode { get; set; }
        public string PromotionReasonName { get; set; }
        public DateTime? PromotionDate { get; set; }
        public string PromotionDateHijri { get; set; }
        public byte? OldLocation { get; set; }
        public string OldSection { get; set; }

        public string OldPosition { get; set; }
        public byte? OldLevel { get; set; }
        public int? OldEmployeeGradeCode { get; set; }
        public string OldLocationName { get; set; }
        public string OldSectionName { get; set; }
        public string OldPositionName { get; set; }
        public string OldLevelName { get; set; }
        public string OldEmployeeGradeName { get; set; }

        public byte? NewLocation { get; set; }
        public string NewSection { get; set; }

        public string NewPosition { get; set; }
        public byte? NewLevel { get; set; }
        public int? NewEmployeeGradeCode { get; set; }

        public string CurrencyName { get; set; }
        public byte? CurrencyCode { get; set; }

        public string NewLocationName { get; set; }
        public string NewSectionName { get; set; }
        public string NewPositionName { get; set; }
        public string NewLevelName { get; set; }
        public string NewEmployeeGradeName { get; set; }
        public string Comment { get; set; }
        public double? IncreasesAmount { get; set; }
        public double? IncreasesPrecent { get; set; }
        public double? OldSalary { get; set; }
        public double? NewSalary { get; set; }
        public bool? Closed { get; set; }
        public bool IsEditable { get; set; }

        public int? SystemType { get; set; }
    }


    /// <summary>
    /// Holds one salary band for one employee, keyed by EmployeeCode and BandCode. It carries
    /// Amount and a CurrencyCode and CurrencyAmount pair, plus Arabic and English text forms of the
    /// amount.
    /// </summary>
    public class SalaryDetailModel
    {
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        public double? Amount { get; set; }
        public byte? CurrencyCode { get; set; }
        public double? CurrencyAmount { get; set; }
        public double? AmountAcc { get; set; }
        public double? CurrencyAmountAcc { get; set; }
        public double? TempChangeValue { get; set; }
        public string ArabicAmount { get; set; }
        public int? CalculateNumber { get; set; }
        public string EnglishAmount { get; set; }
        public int SerialAuto { get; set; }

        public string SpecialCostCenter { get; set; }

        public EmployeeModel EmployeeCodeNavigation { get; set; }
        public BasisModel BandCodeNavigation { get; set; }
        public CurrencyModel CurrencyCodeNavigation { get; set; }
    }

    /// <summary>
    /// Band row shaped for a single employee view, with the band name, taxation and insurance
    /// flags, and the amounts.
    /// </summary>
    public class SalaryDetailCustomForEmpDto
    {
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        /// <summary>
        /// Code is a read-only alias that always returns BandCode, so a serialized object shows
        /// both with the same number, for example 12 and 12.
        /// </summary>
        public int Code => BandCode;
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Taxable { get; set; }
        public double? Amount { get; set; }
        public string Insurable { get; set; }
        public bool OutOfTotal { get; set; }
        public int SerialAuto { get; set; }
        public double? CurrencyAmount { get; set; }
        public byte SalaryCurrencyCode { get; set; }
        /// <summary>
        /// CurrencyCode shares storage with SalaryCurrencyCode: setting CurrencyCode to 3 makes
        /// SalaryCurrencyCode 3, and either name reads the same byte.
        /// </summary>
        public byte CurrencyCode {
            get => SalaryCurrencyCode;
            set => SalaryCurrencyCode = value;
        }
    }


    /// <summary>
    /// Salary band snapshot tied to a promotion. Amount and CurrencyAmount sit beside NewAmount and
    /// NewCurrencyAmount, and each has English and Arabic text forms.
    /// </summary>
    public class SalaryDetailOldModel
    {
        /// <summary>
        /// SerialAuto is nullable here, while PromotionCode is a plain int, so a row always carries
        /// a promotion key, which is 0 when unset.
        /// </summary>
        public int? SerialAuto { get; set; }

        public int PromotionCode { get; set; }
        public int? EmployeeCode { get; set; }
        public int? BandCode { get; set; }

        public double? Amount { get; set; }

        public double? LinkSerial { get; set; }
        public double? NewAmount { get; set; }
        public string BandName { get; set; }

        public byte CurrencyCode { get; set; }
        public double? CurrencyAmount { get; set; }
        public double? NewCurrencyAmount { get; set; }
        public string EnglishAmount { get; set; }
        public string ArabicAmount { get; set; }
        public string EnglishNewAmount { get; set; }
        public string ArabicNewAmount { get; set; }

        /// <summary>
        /// Promotion
        /// </summary>
        public PromotionModel Promotion { get; set; }
    }
}
