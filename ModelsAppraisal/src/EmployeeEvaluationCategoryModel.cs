/*
 * Holds one appraisal category's figures within an employee evaluation: target and actual
 * percentages, separate competency and KPI weights, a category percentage and a comment count. It
 * carries no Table or PrimaryKey attribute, unlike the other row models here.
 * EmployeeEvaluationModel keeps these in EmployeeEvaluationCategories.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    public class EmployeeEvaluationCategoryModel
    {
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EmployeeEvaluationCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public double TargetPercentage { get; set; }
        public double ActualPercentage { get; set; }
        public double CategoryWeightCompetency { get; set; }
        public double CategoryWeightKpi { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string AppraisalCategoryName { get; set; }
        public double CategoryPercentage { get; set; }
        public int CommentCount { get; set; }
    }
}
