/*
 * Maps the detail rows of an employee evaluation record. Each row ties that record to one
 * appraisal element and one appraisal category through three required foreign keys, mirroring the
 * category detail mapping but keyed per employee.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeEmployeeElementDetailConfiguration : EntityTypeConfiguration<EvaluationTypeEmployeeElementDetail>
    {
        public EvaluationTypeEmployeeElementDetailConfiguration()
        {
            ToTable("EvaluationTypeEmployeeElementDetail", "Appraisal");
            HasKey(b => b.EvaluationTypeEmployeeElementDetailCode);

            // These required codes are the foreign key columns for the three relationships below.
            Property(b => b.EvaluationTypeEmployeeElementCode).IsRequired();
            Property(b => b.AppraisalElementCode).IsRequired();
            Property(b => b.AppraisalCategoryCode).IsRequired();

            // Each detail row belongs to one employee evaluation record, which lists its rows in
            // EvaluationTypeEmployeeElementDetails.
            HasRequired(r => r.EvaluationTypeEmployeeElement).WithMany(d => d.EvaluationTypeEmployeeElementDetails)
              .HasForeignKey(f => f.EvaluationTypeEmployeeElementCode);

            // The element and the category each expose the same rows from their side, so all three
            // entities can navigate to a detail.
            HasRequired(r => r.AppraisalElement).WithMany(d => d.EvaluationTypeEmployeeElementDetails)
             .HasForeignKey(f => f.AppraisalElementCode);

            HasRequired(r => r.AppraisalCategory).WithMany(d => d.EvaluationTypeEmployeeElementDetails)
            .HasForeignKey(f => f.AppraisalCategoryCode);
        }
    }
}
