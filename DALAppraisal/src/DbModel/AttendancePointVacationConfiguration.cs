/*
 * Maps AttendancePointVacation as a child of AttendancePointSetup; apart from the key, the only
 * rule set here is the required setup link.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointVacationConfiguration : EntityTypeConfiguration<AttendancePointVacation>
    {
        public AttendancePointVacationConfiguration()
        {
            ToTable("AttendancePointVacation", "Appraisal");
            HasKey(b => b.AttendancePointVacationCode);

            Property(b => b.AttendancePointSetupCode).IsRequired();


            // The setup reaches its vacation rows through AttendancePointVacations.
            HasRequired(r => r.AttendancePointSetup)
                .WithMany(r => r.AttendancePointVacations)
                .HasForeignKey(f => f.AttendancePointSetupCode);
        }
    }
}
