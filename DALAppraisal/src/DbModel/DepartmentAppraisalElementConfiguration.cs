/*
 * Maps DepartmentAppraisalElement, which ties a department, and optionally a section and a
 * position, to an appraisal category, with Hijri date strings. Its detail rows link it to
 * individual appraisal elements.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class DepartmentAppraisalElementConfiguration : EntityTypeConfiguration<DepartmentAppraisalElement>
    {
        public DepartmentAppraisalElementConfiguration()
        {
            ToTable("DepartmentAppraisalElement", "Appraisal");

            HasKey(b => b.DepartmentAppraisalElementCode);

            Property(b => b.DepartmentCode).IsRequired().HasMaxLength(20);

            // These string codes have no IsRequired, so their columns are nullable; the lengths
            // match the section and position codes used elsewhere.
            Property(b => b.SectionCode).HasMaxLength(20);

            Property(b => b.PositionCode).HasMaxLength(30);

            HasRequired(r => r.AppraisalCategory)
                .WithMany(r => r.DepartmentAppraisalElements)
                .HasForeignKey(f => f.AppraisalCategoryCode);

            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);
        }

    }
}
