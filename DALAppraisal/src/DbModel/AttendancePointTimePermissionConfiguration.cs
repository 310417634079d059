/*
 * Maps AttendancePointTimePermission, linking a TimePermissionCode to an AttendancePointSetup as a
 * required child row.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointTimePermissionConfiguration : EntityTypeConfiguration<AttendancePointTimePermission>
    {
        public AttendancePointTimePermissionConfiguration()
        {
            ToTable("AttendancePointTimePermission", "Appraisal");
            HasKey(b => b.AttendancePointTimePermissionCode);

            // Both codes are NOT NULL; in this mapping only the setup code is tied to a
            // navigation, through the relationship below, which the setup exposes as
            // AttendancePointTimePermissions.
            Property(b => b.TimePermissionCode).IsRequired();
            Property(b => b.AttendancePointSetupCode).IsRequired();


            HasRequired(r => r.AttendancePointSetup)
                .WithMany(r => r.AttendancePointTimePermissions)
                .HasForeignKey(f => f.AttendancePointSetupCode);
        }
    }
}
