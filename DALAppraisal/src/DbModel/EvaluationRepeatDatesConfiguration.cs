/*
 * Maps EvaluationRepeatDates, the date windows attached to an EvaluationType, each with a
 * FromDate, ToDate, DateType and StepNumber that must all be present.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationRepeatDatesConfiguration : EntityTypeConfiguration<EvaluationRepeatDates>
    {
        public EvaluationRepeatDatesConfiguration()
        {
            ToTable("EvaluationRepeatDates", "Appraisal");
            HasKey(b => b.EvaluationRepeatDateCode);

            Property(b => b.EvaluationTypeCode).IsRequired();
            Property(b => b.FromDate).IsRequired();
            Property(b => b.ToDate).IsRequired();
            Property(b => b.DateType).IsRequired();
            Property(b => b.StepNumber).IsRequired();

            // The evaluation type lists these windows in EvaluationRepeatDates; EvaluationTypeCode
            // is the NOT NULL foreign key.
            HasRequired(r => r.EvaluationType)
                .WithMany(r => r.EvaluationRepeatDates)
                .HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
