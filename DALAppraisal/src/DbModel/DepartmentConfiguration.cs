/*
 * Maps the Department entity onto the existing dbo.Departments table keyed by DepartmentCode, with
 * no further column rules.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class DepartmentConfiguration : EntityTypeConfiguration<Department>
    {
        public DepartmentConfiguration()
        {
            ToTable("Departments", "dbo");
            HasKey(b => b.DepartmentCode);
        }
    }
}
