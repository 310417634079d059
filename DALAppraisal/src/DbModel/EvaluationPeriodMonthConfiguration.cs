/*
 * Maps EvaluationPeriodMonth to Appraisal.EvaluationPeriodMonth. Each row holds a month and a year
 * and belongs to one required evaluation period.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationPeriodMonthConfiguration : EntityTypeConfiguration<EvaluationPeriodMonth>
    {
        public EvaluationPeriodMonthConfiguration()
        {
            ToTable("EvaluationPeriodMonth", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationPeriodMonthCode);

            // Properties
            Property(p => p.EvaluationPeriodMonthCode).IsRequired();
            // EvaluationPeriodCode is the foreign key for the required period link declared below,
            // so it can never be null.
            Property(p => p.EvaluationPeriodCode).IsRequired();
            Property(p => p.Month).IsRequired();
            // Year is non-null. Its Default annotation of 0 is model metadata and does not by
            // itself give the column a SQL default.
            Property(p => p.Year).IsRequired().HasColumnAnnotation("Default", 0);
            //Requireds and Withs
            HasRequired(r => r.EvaluationPeriod).WithMany(r => r.EvaluationPeriodMonths).HasForeignKey(f => f.EvaluationPeriodCode);
        }
    }
}
