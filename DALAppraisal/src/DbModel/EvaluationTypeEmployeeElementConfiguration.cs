/*
 * Maps the per-employee evaluation record for one evaluation type and period. The three boolean
 * flags are NOT NULL and each carries a Default annotation. Detail and final-detail rows, mapped
 * in the next two configurations, reference this record by its code.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeEmployeeElementConfiguration : EntityTypeConfiguration<EvaluationTypeEmployeeElement>
    {
        public EvaluationTypeEmployeeElementConfiguration()
        {
            ToTable("EvaluationTypeEmployeeElement", "Appraisal");
            HasKey(b => b.EvaluationTypeEmployeeElementCode);

            Property(b => b.EvaluationPeriodCode).IsRequired();
            Property(b => b.EvaluationTypeCode).IsRequired();
            // EmployeeCode has no relationship configured here, so the database gets no foreign
            // key from it through this mapping.
            Property(b => b.EmployeeCode).IsRequired();
            Property(b => b.ApprovedByTypeCode).IsRequired();
            // HasColumnAnnotation only records an annotation named Default with value 0 in the
            // model; it takes effect only where migration or other code reads that annotation.
            Property(b => b.IsFinalSentToEmployee).IsRequired().HasColumnAnnotation("Default", 0);
            Property(b => b.IsEvaluated).IsRequired().HasColumnAnnotation("Default", 0);
            Property(b => b.IsFinalEvaluated).IsRequired().HasColumnAnnotation("Default", 0);

            // A required link to the period: the period's EvaluationTypeEmployeeElements
            // collection lists every employee record for it.
            HasRequired(r => r.EvaluationPeriod).WithMany(d => d.EvaluationTypeEmployeeElements)
              .HasForeignKey(f => f.EvaluationPeriodCode);

            // The evaluation type must exist as well, and it exposes the same records from its own
            // side.
            HasRequired(r => r.EvaluationType).WithMany(d => d.EvaluationTypeEmployeeElements)
             .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
