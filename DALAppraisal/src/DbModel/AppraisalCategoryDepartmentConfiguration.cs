/*
 * Maps AppraisalCategoryDepartment to its table in the Appraisal schema; each row attaches a
 * department code to an appraisal category.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalCategoryDepartmentConfiguration : EntityTypeConfiguration<AppraisalCategoryDepartment>
    {
        public AppraisalCategoryDepartmentConfiguration()
        {
            ToTable("AppraisalCategoryDepartment", "Appraisal");

            HasKey(b => b.AppraisalCategoryDepartmentCode);

            Property(b => b.DepartmentCode).IsRequired().HasMaxLength(20);

            // Required link: every row must carry an AppraisalCategoryCode, and the category
            // exposes its rows through AppraisalCategoryDepartments.
            HasRequired(r => r.AppraisalCategory)
                .WithMany(r => r.AppraisalCategoryDepartments)
                .HasForeignKey(f => f.AppraisalCategoryCode);

        }
    }
}
