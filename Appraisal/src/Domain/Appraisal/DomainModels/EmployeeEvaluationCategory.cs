/*
 * One appraisal category within an employee evaluation, holding its target and actual percentages,
 * optional competency and KPI weights, and the item and promotion-status records under it.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    public class EmployeeEvaluationCategory
    {
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EmployeeEvaluationCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public double TargetPercentage { get; set; }
        public double? ActualPercentage { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public double? CategoryWeightCompetency { get; set; }
        public double? CategoryWeightKpi { get; set; }

        /// <summary>
        /// EmployeeEvaluations and AppraisalCategories each hold a single object despite their
        /// plural names, while the last two properties are collections.
        /// </summary>
        public virtual EmployeeEvaluation EmployeeEvaluations { get; set; }
        public virtual AppraisalCategory AppraisalCategories { get; set; }
        public virtual ICollection<EmployeeEvaluationItem> EmployeeEvaluationItems { get; set; }
        public virtual ICollection<EvaluationItemPromotionStatus> EvaluationItemPromotionStatus { get; set; }
    }
}
