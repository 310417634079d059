/*
 * Maps EmployeeEvaluationCurve, the header row that EmployeeEvaluationCurveDetails rows belong to,
 * with required period, evaluation type and curve codes.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeEvaluationCurveConfiguration : EntityTypeConfiguration<EmployeeEvaluationCurve>
    {
        public EmployeeEvaluationCurveConfiguration()
        {
            ToTable("EmployeeEvaluationCurve", "Appraisal");
            HasKey(b => b.EmployeeEvaluationCurveCode);
            Property(b => b.EvaluationPeriodCode).IsRequired();
            Property(b => b.EvaluationTypeCode).IsRequired();
            Property(b => b.CurveCode).IsRequired();

            // Default 0 is a column annotation, metadata that takes effect only through code that
            // reads annotations.
            Property(p => p.CurveStatus).IsRequired().HasColumnAnnotation("Default", 0);

            Property(p => p.CreationDate).IsRequired();
            Property(p => p.CreatedBy).IsRequired();
        }
    }
}
