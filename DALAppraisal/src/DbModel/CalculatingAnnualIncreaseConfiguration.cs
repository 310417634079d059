/*
 * Maps annual increase calculation results to the Appraisal schema with every input and result
 * column required. It configures no relationships, so evaluation, curve and employee codes are
 * stored as plain values with no foreign keys from this mapping.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class CalculatingAnnualIncreaseConfiguration : EntityTypeConfiguration<CalculatingAnnualIncrease>
    {
        public CalculatingAnnualIncreaseConfiguration()
        {
            ToTable("CalculatingAnnualIncrease", "Appraisal");
            // CalculatingAnnualIncreaseId is the only key, so this mapping allows repeated
            // calculations for the same employee and period.
            HasKey(b => b.CalculatingAnnualIncreaseId);
            Property(b => b.EvaluationTypeCode).IsRequired();
            Property(b => b.EvaluationPeriodCode).IsRequired();
            Property(b => b.CurveCode).IsRequired();
            Property(b => b.EmployeeCode).IsRequired();
            Property(b => b.AppraisallevelCode).IsRequired();
            // The bonus percentage, work duration and salary are kept next to
            // CalculatedBonusValue, so a stored result can be traced back to its inputs.
            Property(b => b.AnnualBonusPercentage).IsRequired();
            Property(b => b.DurationWorkDuringYear).IsRequired();
            Property(b => b.Salary).IsRequired();
            Property(b => b.CalculatedBonusValue).IsRequired();
            // CreationDate and CreatedBy must be set before insert, or EF validation rejects the
            // row.
            Property(p => p.CreationDate)
                .IsRequired();
            Property(p => p.CreatedBy)
              .IsRequired();

        }
    }
}
