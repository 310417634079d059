/*
 * Maps the AppraisalElementEmployee entity to its table in the Appraisal schema and links each
 * employee row to exactly one appraisal element through a required foreign key.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementEmployeeConfiguration: EntityTypeConfiguration<AppraisalElementEmployee>
    {
        public AppraisalElementEmployeeConfiguration()
        {
            ToTable("AppraisalElementEmployee", "Appraisal");
            HasKey(b => b.AppraisalElementEmployeeCode);
            Property(p => p.EmployeeCode)
           .IsRequired();

            // This is a required one-to-many link, so every row's AppraisalElementCode must name
            // an existing element, and that element lists these rows in AppraisalElementEmployees.
            HasRequired(r => r.AppraisalElement).WithMany(d => d.AppraisalElementEmployees).HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
