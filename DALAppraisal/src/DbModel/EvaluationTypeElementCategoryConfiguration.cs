/*
 * Maps the header row that binds one evaluation type to one evaluation period for element and
 * category setup. Detail rows, configured in the next mapping, hang beneath it.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeElementCategoryConfiguration : EntityTypeConfiguration<EvaluationTypeElementCategory>
    {
        public EvaluationTypeElementCategoryConfiguration()
        {
            ToTable("EvaluationTypeElementCategory", "Appraisal");
            HasKey(b => b.EvaluationTypeElementCategoryCode);
            
            // Both codes are required because they double as the foreign keys configured below.
            Property(b => b.EvaluationPeriodCode).IsRequired();
            Property(b => b.EvaluationTypeCode).IsRequired();
            // SendToEmployeeDate maps to a nullable column, so a row can exist without this date.
            Property(b => b.SendToEmployeeDate).IsOptional();

            
            // A required one-to-many link: the period's EvaluationTypeElementCategorys collection
            // gathers every header that belongs to it.
            HasRequired(r => r.EvaluationPeriod).WithMany(d => d.EvaluationTypeElementCategorys)
              .HasForeignKey(f => f.EvaluationPeriodCode);
            
            // Same pattern for the evaluation type: each header must reference an existing type.
            HasRequired(r => r.EvaluationType).WithMany(d => d.EvaluationTypeElementCategorys)
             .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
