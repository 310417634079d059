/*
 * Maps EvaluationTypeEmployee to the Appraisal.EvaluationTypeEmployee table and links each row to
 * its EvaluationType, which lists them through EvaluationTypeEmployees.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeEmployeeConfiguration : EntityTypeConfiguration<EvaluationTypeEmployee>
    {
        public EvaluationTypeEmployeeConfiguration()
        {
            ToTable("EvaluationTypeEmployee", "Appraisal");
            HasKey(b => b.EvaluationTypeEmployeeCode);
            Property(p => p.EmployeeCode).IsRequired();
            Property(p => p.EvaluationTypeCode).IsRequired();
            // The department, section and division codes are non-nullable strings, each limited to
            // 20 characters.
            Property(p => p.DepartmentCode).IsRequired().HasMaxLength(20);
            Property(p => p.SectionCode).IsRequired().HasMaxLength(20);
            Property(p => p.DivisionCode).IsRequired().HasMaxLength(20);
            
            // Required many-to-one: every row must reference an existing EvaluationType through
            // EvaluationTypeCode.
            HasRequired(r => r.EvaluationType)
                .WithMany(r => r.EvaluationTypeEmployees)
                .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
