/*
 * Maps EvaluationPeriod to table Appraisal.EvaluationPeriod, keyed on EvaluationPeriodCode. It
 * makes its columns required, caps the Hijri date strings at 10 characters, and tags Status and
 * StepNumber with a "Default" annotation of 0. Each period must reference an EvaluationType
 * through EvaluationTypeCode, and with cascade delete off, that type cannot be deleted while
 * periods reference it.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    #region Evaluation
    public class EvaluationPeriodConfiguration : EntityTypeConfiguration<EvaluationPeriod>
    {
        public EvaluationPeriodConfiguration()
        {

            ToTable("EvaluationPeriod", "Appraisal");
            HasKey(b => b.EvaluationPeriodCode);
            Property(p => p.EvaluationTypeCode).IsRequired();
            Property(p => p.PeriodFromDate).IsRequired();
            Property(p => p.PeriodToDate).IsRequired();
            Property(p => p.PeriodFromDateHijri).HasMaxLength(10).IsRequired();
            Property(p => p.PeriodToDateHijri).HasMaxLength(10).IsRequired();
            Property(p => p.Status).IsRequired().HasColumnAnnotation("Default", 0);
            Property(p => p.StepNumber).IsRequired().HasColumnAnnotation("Default", 0);

            HasRequired(r => r.EvaluationType)
                .WithMany(r => r.EvaluationPeriods)
                .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
    #endregion
}
