/*
 * Maps DepartmentAppraisalElementDetail, the rows that list which appraisal elements belong to a
 * DepartmentAppraisalElement. Each row points at one parent record and one element.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class DepartmentAppraisalElementDetailConfiguration : EntityTypeConfiguration<DepartmentAppraisalElementDetail>
    {
        public DepartmentAppraisalElementDetailConfiguration()
        {
            ToTable("DepartmentAppraisalElementDetail", "Appraisal");

            HasKey(b => b.DepartmentAppraisalElementDetailCode);

            HasRequired(r => r.DepartmentAppraisalElement)
                .WithMany(r => r.DepartmentAppraisalElementDetails)
                .HasForeignKey(f => f.DepartmentAppraisalElementCode);

            // Both relationships are required, so a detail needs a parent record and an element
            // before it can be saved.
            HasRequired(r => r.AppraisalElement)
               .WithMany(r => r.DepartmentAppraisalElementDetails)
               .HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
