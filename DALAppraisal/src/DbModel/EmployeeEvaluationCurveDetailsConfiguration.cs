/*
 * Maps EmployeeEvaluationCurveDetails, rows under an EmployeeEvaluationCurve header, each naming
 * an employee with their Appraisallevel and EvaluationPercentage plus optional organizational unit
 * codes.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeEvaluationCurveDetailsConfiguration : EntityTypeConfiguration<EmployeeEvaluationCurveDetails>
    {
        public EmployeeEvaluationCurveDetailsConfiguration()
        {
            ToTable("EmployeeEvaluationCurveDetails", "Appraisal");
            HasKey(b => b.EmployeeEvaluationCurveDetailCode);
            Property(p => p.EmployeeEvaluationCurveCode).IsRequired();
            Property(p => p.EmployeeCode).IsRequired();
            Property(p => p.AppraisallevelCode).IsRequired();
            // Department, section and division codes may be null and hold at most 20 characters.
            Property(p => p.DepartmentCode).IsOptional().HasMaxLength(20);
            Property(p => p.SectionCode).IsOptional().HasMaxLength(20);
            Property(p => p.DivisionCode).IsOptional().HasMaxLength(20);
            Property(p => p.EvaluationPercentage).IsRequired();
            Property(p => p.CreationDate).IsRequired();
            Property(p => p.CreatedBy).IsRequired();

            // Relationships
            HasRequired(r => r.EmployeeEvaluationCurve).WithMany(r => r.EmployeeEvaluationCurveDetails).HasForeignKey(f => f.EmployeeEvaluationCurveCode);
        }
    }
}
