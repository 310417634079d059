/*
 * Maps the final detail rows of an employee evaluation record to the
 * EvaluationTypeEmployeeElementFinalDetails table. They have the same three required links as the
 * ordinary details, plus an IsApproved flag. These rows are kept in a separate collection, so
 * ordinary and final details never share a row.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeEmployeeElementFinalDetailConfiguration : EntityTypeConfiguration<EvaluationTypeEmployeeElementFinalDetail>
    {
        public EvaluationTypeEmployeeElementFinalDetailConfiguration()
        {
            // The table name here is plural and the key is FinalDetailCode, unlike the singular
            // names and entity-prefixed keys of the other mappings.
            ToTable("EvaluationTypeEmployeeElementFinalDetails", "Appraisal");
            HasKey(b => b.FinalDetailCode);

            Property(b => b.EvaluationTypeEmployeeElementCode).IsRequired();
            Property(b => b.AppraisalElementCode).IsRequired();
            Property(b => b.AppraisalCategoryCode).IsRequired();
            // IsApproved is NOT NULL, and its Default annotation of 0 works only where code reads
            // that annotation.
            Property(b => b.IsApproved).IsRequired().HasColumnAnnotation("Default", 0);

            // The owning record reaches these rows through
            // EvaluationTypeEmployeeElementFinalDetails, kept apart from
            // EvaluationTypeEmployeeElementDetails.
            HasRequired(r => r.EvaluationTypeEmployeeElement).WithMany(d => d.EvaluationTypeEmployeeElementFinalDetails)
              .HasForeignKey(f => f.EvaluationTypeEmployeeElementCode);

            HasRequired(r => r.AppraisalElement).WithMany(d => d.EvaluationTypeEmployeeElementFinalDetails)
             .HasForeignKey(f => f.AppraisalElementCode);

            HasRequired(r => r.AppraisalCategory).WithMany(d => d.EvaluationTypeEmployeeElementFinalDetails)
            .HasForeignKey(f => f.AppraisalCategoryCode);
        }
    }
}
