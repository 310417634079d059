/*
 * Maps EvaluationTypeCategory to Appraisal.EvaluationTypeCategory. Each row links one evaluation
 * type with one appraisal category and, optionally, with an attendance point setup.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeCategoryConfiguration : EntityTypeConfiguration<EvaluationTypeCategory>
    {
        public EvaluationTypeCategoryConfiguration()
        {
            ToTable("EvaluationTypeCategory", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationTypeCategoryCode);

            HasRequired(r => r.AppraisalCategory).WithMany(r => r.EvaluationCategoryTypes).HasForeignKey(f => f.AppraisalCategoryCode);
            HasRequired(r => r.EvaluationType).WithMany(r => r.EvaluationTypeCategories).HasForeignKey(f => f.EvaluationTypeCode);
            // HasOptional makes AttendancePointSetupCode a nullable foreign key, so a row can
            // exist with no attendance point setup. The other two links cannot be null.
            HasOptional(r => r.AttendancePointSetup).WithMany(r => r.EvaluationTypeCategories).HasForeignKey(f => f.AttendancePointSetupCode);
                
        }
    }
}
