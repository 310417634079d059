/*
 * Maps the DepartmentEvaluationCategory entity to the Appraisal schema with its own key. It adds
 * two required many-to-one links, so each row joins one appraisal category to one department
 * evaluation.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class DepartmentEvaluationCategoryConfiguration : EntityTypeConfiguration<DepartmentEvaluationCategory>
    {
        public DepartmentEvaluationCategoryConfiguration()
        {
            ToTable("DepartmentEvaluationCategory", "Appraisal");

            // Primary key
            HasKey(b => b.DepartmentEvaluationCategoryCode);

            // Both foreign keys are non-nullable through HasRequired. Nothing here makes the pair
            // unique, so the same category can be linked twice to one evaluation.
            HasRequired(r => r.AppraisalCategory)
                .WithMany(r => r.DepartmentEvaluationCategories)
                .HasForeignKey(f => f.AppraisalCategoryCode);
            HasRequired(r => r.DepartmentEvaluation)
                .WithMany(r => r.DepartmentEvaluationCategories)
                .HasForeignKey(f => f.DepartmentEvaluationCode);
        }
    }
}
