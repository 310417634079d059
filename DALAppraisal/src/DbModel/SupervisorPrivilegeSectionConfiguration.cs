/*
 * Maps SupervisorPrivilegeSection, which pairs a supervisor employee code with a section code and
 * is the parent of SupervisorPrivilegeEmployee rows.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class SupervisorPrivilegeSectionConfiguration : EntityTypeConfiguration<SupervisorPrivilegeSection>
    {
        public SupervisorPrivilegeSectionConfiguration()
        {
            ToTable("SupervisorPrivilegeSection", "Appraisal");
            HasKey(b => b.SupervisorPrivilegeSectionCode);

            Property(b => b.SupervisorEmployeeCode).IsRequired();
            Property(b => b.SectionCode).IsRequired();
            // AllEmployee is NOT NULL; Default 0 is annotation metadata only.
            Property(b => b.AllEmployee).IsRequired().HasColumnAnnotation("Default", 0);
        }
    }
}
