/*
 * Maps AttendancePointSetup, the parent that the five AttendancePoint child entities reference by
 * AttendancePointSetupCode; the child configurations declare those relationships.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AttendancePointSetupConfiguration : EntityTypeConfiguration<AttendancePointSetup>
    {
        public AttendancePointSetupConfiguration()
        {
            ToTable("AttendancePointSetup", "Appraisal");
            HasKey(b => b.AttendancePointSetupCode);

            Property(b => b.AttendancePointSetupCode).IsRequired();
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
            Property(b => b.Name).IsRequired().HasMaxLength(150);
            Property(b => b.IsActive).IsRequired();
            // Hijri dates are text capped at 10 characters; the creation date is mandatory, while
            // the modification date may stay null.
            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);
        }
    }
}
