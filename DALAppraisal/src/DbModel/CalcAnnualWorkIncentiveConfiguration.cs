/*
 * Maps the stored results of annual work incentive calculations to the Appraisal schema. Each row
 * keeps its inputs beside the computed figures. No navigation is configured, so the codes are
 * plain columns with no foreign keys from this mapping.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class CalcAnnualWorkIncentiveConfiguration : EntityTypeConfiguration<CalcAnnualWorkIncentive>
    {
        public CalcAnnualWorkIncentiveConfiguration()
        {
            ToTable("CalcAnnualWorkIncentive", "Appraisal");
            // Rows are identified by CalcAnnualWorkIncentiveId alone, so nothing here stops two
            // rows for the same employee and period.
            HasKey(b => b.CalcAnnualWorkIncentiveId);
            Property(b => b.EvaluationTypeCode).IsRequired();
            Property(b => b.EvaluationPeriodCode).IsRequired();
            Property(b => b.CurveCode).IsRequired();
            Property(b => b.EmployeeCode).IsRequired();
            Property(b => b.AppraisallevelCode).IsRequired();
            // The percentage, duration, salary and both incentive values are all NOT NULL, so a
            // row can only be saved once every figure has been set.
            Property(b => b.IncentivePercentageForSalary).IsRequired();
            Property(b => b.DurationWorkDuringYear).IsRequired();
            Property(b => b.Salary).IsRequired();
            Property(b => b.CalculatedIncentiveValue).IsRequired();
            Property(b => b.NewIncentiveValue).IsRequired();
            // The audit fields CreationDate and CreatedBy are required, so the code that inserts a
            // row must fill them in first.
            Property(p => p.CreationDate)
                .IsRequired();
            Property(p => p.CreatedBy)
              .IsRequired();

        }
    }
}
