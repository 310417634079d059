/*
 * Maps AttendancePointShortAndLate, a child of AttendancePointSetup holding a MinuteFrom to
 * MinuteTo range per row.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointShortAndLateConfiguration : EntityTypeConfiguration<AttendancePointShortAndLate>
    {
        public AttendancePointShortAndLateConfiguration()
        {
            ToTable("AttendancePointShortAndLate", "Appraisal");
            HasKey(b => b.AttendancePointShortAndLateCode);

            // Both minute bounds are NOT NULL; this mapping does not relate them to each other, so
            // their ordering is up to the code that writes them.
            Property(b => b.MinuteFrom).IsRequired();
            Property(b => b.MinuteTo).IsRequired();
            Property(b => b.AttendancePointSetupCode).IsRequired();


            HasRequired(r => r.AttendancePointSetup)
                .WithMany(r => r.AttendancePointShortAndLate)
                .HasForeignKey(f => f.AttendancePointSetupCode);
        }
    }
}
