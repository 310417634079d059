/*
 * Maps AttendancePointMissingFingerprint to its Appraisal table as a child row of
 * AttendancePointSetup, each row pairing one setup with a MissingFingerprintCode.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointMissingFingerprintConfiguration : EntityTypeConfiguration<AttendancePointMissingFingerprint>
    {
        public AttendancePointMissingFingerprintConfiguration()
        {
            ToTable("AttendancePointMissingFingerprint", "Appraisal");
            HasKey(b => b.AttendancePointMissingFingerprintCode);

            Property(b => b.MissingFingerprintCode).IsRequired();
            Property(b => b.AttendancePointSetupCode).IsRequired();


            // Required one-to-many: AttendancePointSetupCode is the NOT NULL foreign key, and the
            // setup lists these rows in AttendancePointMissingFingerprints.
            HasRequired(r => r.AttendancePointSetup)
                .WithMany(r => r.AttendancePointMissingFingerprints)
                .HasForeignKey(f => f.AttendancePointSetupCode);
        }
    }
}
