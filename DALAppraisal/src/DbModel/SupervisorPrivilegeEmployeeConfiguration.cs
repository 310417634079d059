/*
 * Maps SupervisorPrivilegeEmployee, rows that each name one employee under a
 * SupervisorPrivilegeSection parent.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class SupervisorPrivilegeEmployeeConfiguration : EntityTypeConfiguration<SupervisorPrivilegeEmployee>
    {
        public SupervisorPrivilegeEmployeeConfiguration()
        {
            ToTable("SupervisorPrivilegeEmployee", "Appraisal");
            HasKey(b => b.SupervisorPrivilegeEmployeeCode);

            Property(b => b.EmployeeCode).IsRequired();

            // Required link: each employee row needs its section row, and the section lists these
            // rows in SupervisorPrivilegeEmployees.
            HasRequired(r => r.SupervisorPrivilegeSection)
                .WithMany(r => r.SupervisorPrivilegeEmployees)
                .HasForeignKey(f => f.SupervisorPrivilegeSectionCode);
        }
    }
}
