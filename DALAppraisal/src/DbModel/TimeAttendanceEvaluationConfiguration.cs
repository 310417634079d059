/*
 * Maps TimeAttendanceEvaluation to the Appraisal.TimeAttendanceEvaluation table with its own key.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class TimeAttendanceEvaluationConfiguration : EntityTypeConfiguration<TimeAttendanceEvaluation>
    {
        public TimeAttendanceEvaluationConfiguration()
        {
            ToTable("TimeAttendanceEvaluation", "Appraisal");
            HasKey(b => b.TimeAttendanceEvaluationCode);
            // The evaluation type and period codes are required, but no relationships are
            // configured for them here.
            Property(b => b.EvaluationTypeCode).IsRequired();
            Property(b => b.EvaluationPeriodCode).IsRequired();
        }
    }
}
