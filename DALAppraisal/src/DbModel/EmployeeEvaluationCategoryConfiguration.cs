/*
 * Maps per-category results of an employee evaluation to Appraisal.EmployeeEvaluationCategory.
 * Each row is tied to one employee evaluation and one appraisal category through required foreign
 * keys, and it carries optional percentage and weight columns.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeEvaluationCategoryConfiguration : EntityTypeConfiguration<EmployeeEvaluationCategory>
    {
        public EmployeeEvaluationCategoryConfiguration()
        {
            ToTable("EmployeeEvaluationCategory", "Appraisal");

            // Primary key
            HasKey(b => b.EmployeeEvaluationCategoryCode);

            Property(p => p.EmployeeEvaluationCode).IsRequired();
            Property(p => p.AppraisalCategoryCode).IsRequired();
            // The Hijri modification date is stored as text of at most 10 characters and may be
            // null.
            Property(p => p.ModificationDateHijri)
                .HasMaxLength(10)
                .IsOptional();
            // Each Default annotation is metadata in the EF model. EF6 does not turn it into a SQL
            // default by itself, so a null value is still written as null.
            Property(p => p.ActualPercentage).IsOptional().HasColumnAnnotation("Default", 0);
            Property(p => p.CategoryWeightCompetency).IsOptional().HasColumnAnnotation("Default", 0); 
            Property(p => p.CategoryWeightKpi).IsOptional().HasColumnAnnotation("Default", 0);
            // These relationships reuse EmployeeEvaluationCode and AppraisalCategoryCode, already
            // marked required above, as their foreign keys.
            HasRequired(r => r.EmployeeEvaluations).WithMany(r => r.EmployeeEvaluationCategories).HasForeignKey(f => f.EmployeeEvaluationCode);
            HasRequired(r => r.AppraisalCategories).WithMany(r => r.EmployeeEvaluationCategories).HasForeignKey(f => f.AppraisalCategoryCode);
        }


    }
}
