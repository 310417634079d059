/*
 * Maps AttendancePointPenalty to Appraisal.AttendancePointPenalty as a child of
 * AttendancePointSetup; beyond its key, only the setup foreign key gets a rule here.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointPenaltyConfiguration : EntityTypeConfiguration<AttendancePointPenalty>
    {
        public AttendancePointPenaltyConfiguration()
        {
            ToTable("AttendancePointPenalty", "Appraisal");
            HasKey(b => b.AttendancePointPenaltyCode);

            Property(b => b.AttendancePointSetupCode).IsRequired();


            // Each penalty must belong to exactly one setup, which reaches it back through
            // AttendancePointPenalties.
            HasRequired(r => r.AttendancePointSetup)
                .WithMany(r => r.AttendancePointPenalties)
                .HasForeignKey(f => f.AttendancePointSetupCode);
        }
    }
}
