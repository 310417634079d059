/*
 * Describes an evaluation type: its names, year and repetition, and which employees it targets
 * through code and date ranges or selected lists. It also carries child rows for categories,
 * employees, periods, evaluator permissions, department evaluations and category elements.
 * Attributes give resource-based labels and length and required checks on single properties.
 * Validate adds the cross-property checks: no From/To range may run backwards, and a repeated type
 * needs a nonzero month interval. The constructor pre-creates some child lists and the setup and
 * period objects, and the rest stay null.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EvaluationTypes", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeCode")]
    public class EvaluationTypeModel : IAuditModel, IValidatableObject
    {
        /// <summary>
        /// Nullable key named by the PrimaryKey attribute string; the child models point back to it
        /// through their own EvaluationTypeCode.
        /// </summary>
        public int? EvaluationTypeCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text, and MaxLength caps the name at
        /// 150 characters; the English Name below follows the same two rules.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.Arabic_NameLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.Arabic_NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.Arabic_NameExceededMaxLength))]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.NameLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.NameExceededMaxLength))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.EvaluationYearLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.EvaluationYearRequired))]
        public int EvaluationYear { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.IsRepeatedLabel))]
        public bool IsRepeated { get; set; }

        /// <summary>
        /// Required fails whenever this is null, even when IsRepeated is false; Validate adds a
        /// second check that rejects 0 only for repeated types.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.RepeatedEachMonthLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.RepeatedEachMonthRequired))]
        public int? RepeatedEachMonth { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.MinOptionalcategoriesDepartmentLabel))]
        public int MinOptionalCategoriesDepartment { get; set; }
        /// <summary>
        /// Creation and modification stamps, with each date kept both as a DateTime and as Hijri
        /// text; the modification fields are nullable and have no validation here.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }

        /// <summary>
        /// These two are separate flags, and Validate does not compare them, so any combination of
        /// the two is accepted.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.IsSpecificEmployeesLabel))]
        public bool IsSpecificEmployees { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.IsAllEmployeesLabel))]
        public bool IsAllEmployees { get; set; }

        /// <summary>
        /// Each From/To pair from here through the probation dates bounds one filter. Validate
        /// reports an error on the From field when the To value is below it, and a missing To
        /// leaves the range open.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromLocationLabel))]
        public byte? FromLocationCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToLocationLabel))]
        public byte? ToLocationCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromDivisionLabel))]
        public string FromDivisionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToDivisionLabel))]
        public string ToDivisionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromDepartmentLabel))]
        public string FromDepartmentCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToDepartmentLabel))]
        public string ToDepartmentCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromSectionLabel))]
        public string FromSectionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToSectionLabel))]
        public string ToSectionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromPositionLabel))]
        public string FromPositionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToPositionLabel))]
        public string ToPositionCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromLevelLabel))]
        public byte? FromLevelCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToLevelLabel))]
        public byte? ToLevelCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromHiringDateLabel))]
        public DateTime? FromHiringDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToHiringDateLabel))]
        public DateTime? ToHiringDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromContractDateLabel))]
        public DateTime? FromContractDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToContractDateLabel))]
        public DateTime? ToContractDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.FromProbationDateLabel))]
        public DateTime? FromProbationDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.ToProbationDateLabel))]
        public DateTime? ToProbationDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.IsActiveOnlyLabel))]
        public bool IsActiveOnly { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.SendEmailLabel))]
        public bool SendEmail { get; set; }

        /// <summary>
        /// Plain text lists of codes with no format rules here; the typed EvaluationLocations to
        /// EvaluationLevels lists further down are separate, and nothing in this class keeps the
        /// two forms in step.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.LocationsLabel))]
        public string LocationCodes { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.DivisionsLabel))]
        public string DivisionCodes { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.DepartmentsLabel))]
        public string DepartmentCodes { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.SectionsLabel))]
        public string SectionCodes { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.PositionsLabel))]
        public string PositionCodes { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.LevelsLabel))]
        public string LevelCodes { get; set; }

        public bool UntilEndMontHiring { get; set; }

        public bool UntilEndMontContract { get; set; }

        public bool UntilEndMontProbation { get; set; }

        public int? ReportCode { get; set; }

        public int? CurveCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.CurveLable))]
        public bool IsCurveCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.DisplayElementsInGroups))]
        public bool DisplayElementsInGroups { get; set; }

        /// <summary>
        /// The constructor fills this list, EvaluationTypeEmployees, EvaluationTypeAllowedEvaluate,
        /// DepartmentsEvaluation and EvaluationTypeCategoryElements with empty lists, so a new
        /// instance can be added to at once.
        /// </summary>
        public List<EvaluationTypeCategoryModel> EvaluationTypeCategories { get; set; }

        public List<EvaluationTypeEmployeeModel> EvaluationTypeEmployees { get; set; }

        public EvaluationTypeSetupModel EvaluationTypeSetup { get; set; }

        public EvaluationPeriodModel EvaluationPeriod { get; set; }

        /// <summary>
        /// Unlike the lists above, the constructor leaves this and EvaluationPeriods null, so code
        /// reading them must expect null.
        /// </summary>
        public List<EvaluationRepeatDatesModel> EvaluationRepeatDates { get; set; }

        public List<EvaluationPeriodModel> EvaluationPeriods { get; set; }

        public List<EvaluationTypeAllowedEvaluateModel> EvaluationTypeAllowedEvaluate { get; set; }

        public List<DepartmentEvaluationModel> DepartmentsEvaluation { get; set; }

        public List<EvaluationTypeCategoryElementModel> EvaluationTypeCategoryElements { get; set; }

        public bool EvaluationTypeUsed { get; set; }

        public bool EvaluationPeriodUsedInEmpEvaluation { get; set; }

        /// <summary>
        /// These six lists are also left null by the constructor.
        /// </summary>
        public List<int> EvaluationLocations { get; set; }

        public List<string> EvaluationDivisions { get; set; }

        public List<string> EvaluationDepartments { get; set; }

        public List<string> EvaluationSections { get; set; }

        public List<string> EvaluationPositions { get; set; }

        public List<int> EvaluationLevels { get; set; }

        /// <summary>
        /// Creating the EvaluationPeriodModel also runs its constructor, so a new instance has a
        /// non-null EvaluationPeriod.EvaluationPeriodMonths, which starts empty like the other
        /// lists made here.
        /// </summary>
        public EvaluationTypeModel()
        {
            EvaluationTypeCategories = new List<EvaluationTypeCategoryModel>();
            EvaluationTypeEmployees = new List<EvaluationTypeEmployeeModel>();
            EvaluationTypeSetup = new EvaluationTypeSetupModel();
            EvaluationPeriod = new EvaluationPeriodModel();
            EvaluationTypeAllowedEvaluate = new List<EvaluationTypeAllowedEvaluateModel>();
            DepartmentsEvaluation = new List<DepartmentEvaluationModel>();
            EvaluationTypeCategoryElements = new List<EvaluationTypeCategoryElementModel>();
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the result is enumerated. A FormatException
        /// from the code ranges therefore surfaces during enumeration, not at the call. Each
        /// failing check yields its own result, so several errors can come back together.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The byte? values compare after lifting: From 5 and To 2 yields an error, From 2 and
            // To 5 or equal values pass, and a null on either side makes the comparison false.
            if (ToLocationCode < FromLocationCode)
            {
                // The member name is a string literal that attaches the error to FromLocationCode,
                // so renaming that property means renaming this literal too.
                yield return new ValidationResult(EvaluationTypeRes.FromLocationCodeGreaterThanToLocationCode, new[] { "FromLocationCode" });
            }

            // The codes are compared as numbers, not as text, so From "9" To "10" is valid even
            // though "10" sorts before "9" as a string. A range with no To is open-ended and gives
            // no error. A code that is not numeric, including an empty string, makes Convert throw
            // FormatException.
            if (ToDivisionCode != null && Convert.ToInt64(ToDivisionCode) < Convert.ToInt64(FromDivisionCode))
            {
                // With From "12" and To "3" this becomes 3 < 12, which is true, so the division
                // error is returned.
                yield return new ValidationResult(EvaluationTypeRes.FromDivisionCodeGreaterThanToDivisionCode, new[] { "FromDivisionCode" });
            }

            // Convert.ToInt64 returns 0 for a null string, so with From null and To "7" the check
            // is 7 < 0, which is false, and no error comes back; the section and position ranges
            // behave the same way.
            if (ToDepartmentCode != null && Convert.ToInt64(ToDepartmentCode) < Convert.ToInt64(FromDepartmentCode))
            {
                yield return new ValidationResult(EvaluationTypeRes.FromDepartmentCodeGreaterThanToDepartmentCode, new[] { "FromDepartmentCode" });
            }

            if (ToSectionCode != null && Convert.ToInt64(ToSectionCode) < Convert.ToInt64(FromSectionCode))
            {
                yield return new ValidationResult(EvaluationTypeRes.FromSectionCodeGreaterThanToSectionCode, new[] { "FromSectionCode" });
            }

            if (ToPositionCode != null && Convert.ToInt64(ToPositionCode) < Convert.ToInt64(FromPositionCode))
            {
                yield return new ValidationResult(EvaluationTypeRes.FromPositionCodeGreaterThanToPositionCode, new[] { "FromPositionCode" });
            }

            // As with the location range above, a lifted comparison is false when either side is
            // null, so From 3 with no To is accepted as an open-ended range.
            if (ToLevelCode < FromLevelCode)
            {
                yield return new ValidationResult(EvaluationTypeRes.FromLevelCodeGreaterThanToLevelCode, new[] { "FromLevelCode" });
            }

            // The date ranges use a strict less-than on DateTime?, so a To equal to From passes,
            // only a To strictly earlier is an error, and a null on either side skips the check.
            if (ToHiringDate < FromHiringDate)
            {
                yield return new ValidationResult(EvaluationTypeRes.FromHiringDateShouldGreaterThanToHiringDate, new[] { "FromHiringDate" });
            }

            if (ToContractDate < FromContractDate)
            {
                yield return new ValidationResult(EvaluationTypeRes.ContractDateDateShouldGreaterThanToContractDate, new[] { "FromContractDate" });
            }

            if (ToProbationDate < FromProbationDate)
            {
                yield return new ValidationResult(EvaluationTypeRes.ProbationDateeShouldGreaterThanToProbationDate, new[] { "FromProbationDate" });
            }

            // GetValueOrDefault maps null to 0, so with IsRepeated set, both a null and a 0
            // interval give this error while any nonzero value passes; with IsRepeated false, the
            // interval is not checked here.
            if (IsRepeated == true && RepeatedEachMonth.GetValueOrDefault() == 0)
            {
                yield return new ValidationResult(EvaluationTypeRes.RepeatedEachMonthRequired, new[] { "RepeatedEachMonth" });
            }
        }

    }
}
