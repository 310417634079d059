/*
 * Defines an evaluation type for a year: its names, repetition settings, who it covers through
 * bounds, code lists and flags, optional report and curve codes, and the categories, elements,
 * periods, employees, setup and evaluations that hang off it.
 */
using System;

using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{

    /// <summary>
    /// refer the categories the employee is evaluated by
    /// </summary>
    public class EvaluationType
    {

        public int EvaluationTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int EvaluationYear { get; set; }

        /// <summary>
        /// IsRepeated and RepeatedEachMonth are separate fields, so nothing here forces a month
        /// count to be present when repetition is on.
        /// </summary>
        public bool IsRepeated { get; set; }
        public int? RepeatedEachMonth { get; set; }

        public int MinOptionalCategoriesDepartment { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public bool IsSpecificEmployees { get; set; }
        /// <summary>
        /// Location and level bounds are nullable bytes, so they stay within 0 to 255, while
        /// division, department, section and position bounds are strings.
        /// </summary>
        public byte? FromLocationCode { get; set; }
        public byte? ToLocationCode { get; set; }

        public string FromDivisionCode { get; set; }
        public string ToDivisionCode { get; set; }
        public string FromDepartmentCode { get; set; }
        public string ToDepartmentCode { get; set; }
        public string FromSectionCode { get; set; }
        public string ToSectionCode { get; set; }
        public string FromPositionCode { get; set; }
        public string ToPositionCode { get; set; }
        public byte? FromLevelCode { get; set; }
        public byte? ToLevelCode { get; set; }
        public DateTime? FromHiringDate { get; set; }
        public DateTime? ToHiringDate { get; set; }
        public DateTime? FromContractDate { get; set; }
        public DateTime? ToContractDate { get; set; }
        public DateTime? FromProbationDate { get; set; }
        public DateTime? ToProbationDate { get; set; }
        public bool IsActiveOnly { get; set; }
        /// <summary>
        /// UntilEndMontHiring, UntilEndMontContract and UntilEndMontProbation are plain flags
        /// matched by name to the hiring, contract and probation date pairs; the type stores no
        /// rule linking them.
        /// </summary>
        public bool UntilEndMontHiring { get; set; }
        public bool UntilEndMontContract { get; set; }
        public bool UntilEndMontProbation { get; set; }
        public bool DisplayElementsInGroups { get; set; }
        public bool SendEmail { get; set; }
        /// <summary>
        /// Each Codes property is a single string, separate from the From and To bounds above; its
        /// format is not fixed by this type.
        /// </summary>
        public string LocationCodes{ get; set; }

        public string DivisionCodes{ get; set; }

        public string DepartmentCodes{ get; set; }

        public string SectionCodes{ get; set; }

        public string PositionCodes{ get; set; }

        public string LevelCodes{ get; set; }
        public int? ReportCode{ get; set; }
        public int? CurveCode{ get; set; }
        /// <summary>
        /// CurveCode and the IsCurveCode flag are independent, so the flag can be true with a null
        /// code or false with a value.
        /// </summary>
        public bool IsCurveCode { get; set; }
        public bool IsAllEmployees { get; set; }



        public virtual ICollection<EvaluationTypeAllowedEvaluate> EvaluationTypeAllowedEvaluate { get; set; }
        public virtual ICollection<EvaluationTypeCategory> EvaluationTypeCategories { get; set; }
        public virtual ICollection<EvaluationTypeCategoryElement> EvaluationTypeCategoryElements { get; set; }
        public virtual ICollection<EvaluationTypeEmployee> EvaluationTypeEmployees { get; set; }
        public virtual ICollection<EvaluationPeriod> EvaluationPeriods { get; set; }
        public virtual ICollection<DepartmentEvaluation> DepartmentsEvaluation { get; set; }
        public virtual ICollection<EmployeeEvaluation> EmployeeEvaluations { get; set; }
        public virtual ICollection<EvaluationRepeatDates> EvaluationRepeatDates { get; set; }
        /// <summary>
        /// EvaluationTypeSetup is a single reference, unlike the collections around it; that setup
        /// uses EvaluationTypeCode as its only code.
        /// </summary>
        public virtual EvaluationTypeSetup EvaluationTypeSetup { get; set; }
        public virtual ICollection<EvaluationTypeElementCategory> EvaluationTypeElementCategorys { get; set; }
        public virtual ICollection<EvaluationTypeEmployeeElement> EvaluationTypeEmployeeElements { get; set; }

    }
}
