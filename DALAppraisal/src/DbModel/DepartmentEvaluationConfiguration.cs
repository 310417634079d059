/*
 * Maps DepartmentEvaluation, which ties a department code to an EvaluationType and keeps its Hijri
 * creation and modification dates as text.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class DepartmentEvaluationConfiguration : EntityTypeConfiguration<DepartmentEvaluation>
    {
        public DepartmentEvaluationConfiguration()
        {
            ToTable("DepartmentEvaluation", "Appraisal");
            HasKey(b => b.DepartmentEvaluationCode);

            // Department codes are capped at 20 characters, the same width used for department,
            // section and division codes elsewhere in this model.
            Property(b => b.DepartmentCode).IsRequired().HasMaxLength(20);
            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);
            

            HasRequired(r => r.EvaluationType)
                .WithMany(r => r.DepartmentsEvaluation)
                .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
