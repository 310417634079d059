/*
 * Holds one appraisal element as a plain data class with no logic: names and descriptions in two
 * languages, audit stamps, flags for how widely it applies, a type code, an optional target, and
 * collections of the rows that tie it to a group, employees, levels, positions, sections,
 * categories and the per-period and per-employee detail rows. Because nothing here runs, the flags
 * such as ForAllCompany and the limiting collections are never checked against each other in this
 * class.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// An element an employee is appraised on (a KPI or a competency), with where it applies.
    /// </summary>
    public class AppraisalElement
    {
        public int AppraisalElementCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string CreationDateHijri { get; set; }
        public string ModificationDateHijri { get; set; }
        /// <summary>
        /// Nullable, so an element need not belong to any group; it pairs with the
        /// AppraisalElementGroup navigation below.
        /// </summary>
        public int? AppraisalElementGroupCode { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public bool DependOnEmployee { get; set; }
        public bool ElementDescriptionByLevel { get; set; }
        public bool ForAllCompany { get; set; }
        public bool IsClosed { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool IsBasic { get; set; }
        public bool IsMandatoryValue { get; set; }
        /// <summary>
        /// Both ElementTypeEnum and Enums.AppraisalElementsType map 1 and 2 onto this byte, so
        /// casting 1 gives KPI or PerfIndicator; any other byte still casts without error but
        /// matches no named member.
        /// </summary>
        public byte ElementTypeCode { get; set; }
        /// <summary>
        /// Whole-number target, nullable so an element can have none; the department detail and
        /// final detail rows keep their own TargetValue as well.
        /// </summary>
        public int? TargetValue { get; set; }

        public virtual AppraisalElementGroup AppraisalElementGroup { get; set; }
        /// <summary>
        /// The collections are virtual so a derived type can override them, and no constructor
        /// assigns them, so each stays null until something sets it.
        /// </summary>
        public virtual ICollection<EvaluationTypeEmployeeElementFinalDetail> EvaluationTypeEmployeeElementFinalDetails { get; set; }
        public virtual ICollection<EmployeeEvaluationItem> EmployeeEvaluationItems { get; set; }
        public virtual ICollection<AppraisalElementEmployee> AppraisalElementEmployees { get; set; }
        public virtual ICollection<EvaluationTypeCategoryElement> EvaluationTypeCategoryElements { get; set; }
        public virtual ICollection<AppraisalElementLevel> AppraisalElementLevels { get; set; }
        public virtual ICollection<DepartmentAppraisalElementDetail> DepartmentAppraisalElementDetails { get; set; }
        public virtual ICollection<AppraisalElementPosition> AppraisalElementPositions { get; set; }
        public virtual ICollection<AppraisalElementSection> AppraisalElementSections { get; set; }
        public virtual ICollection<EvaluationTypeEmployeeElementDetail> EvaluationTypeEmployeeElementDetails { get; set; }
        public virtual ICollection<EvaluationTypeElementCategoryDetail> EvaluationTypeElementCategoryDetails { get; set; }
        public virtual ICollection<AppraisalElementCategory> AppraisalElementCategories { get; set; }
    }
}
