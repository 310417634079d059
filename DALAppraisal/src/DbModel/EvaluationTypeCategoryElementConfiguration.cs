/*
 * Maps EvaluationTypeCategoryElement to Appraisal.EvaluationTypeCategoryElements, tying one
 * appraisal element to one category within one evaluation type.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeCategoryElementConfiguration : EntityTypeConfiguration<EvaluationTypeCategoryElement>
    {
        public EvaluationTypeCategoryElementConfiguration()
        {
            ToTable("EvaluationTypeCategoryElements", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationTypeCategoryElementCode);

            // All three foreign keys are required. Nothing here checks that the same category and
            // type pair also exists in EvaluationTypeCategory.
            HasRequired(r => r.AppraisalCategory).WithMany(r => r.EvaluationTypeCategoryElements).HasForeignKey(f => f.AppraisalCategoryCode);
            HasRequired(r => r.EvaluationType).WithMany(r => r.EvaluationTypeCategoryElements).HasForeignKey(f => f.EvaluationTypeCode);
            HasRequired(r => r.AppraisalElement).WithMany(r => r.EvaluationTypeCategoryElements).HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
