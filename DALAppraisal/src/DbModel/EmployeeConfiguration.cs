/*
 * Maps Employee onto dbo.Employees, outside the Appraisal schema, keyed by EmployeeCode, with no
 * other column or relationship rules.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeConfiguration : EntityTypeConfiguration<Employee>
    {
        public EmployeeConfiguration()
        {
            ToTable("Employees", "dbo");
            HasKey(b => b.EmployeeCode);
        }
    }
}
