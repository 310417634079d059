/*
 * Maps AppraisalElementSection to its table in the Appraisal schema; each row ties a section code
 * to an appraisal element.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel {
    public class AppraisalElementSectionConfiguration : EntityTypeConfiguration<AppraisalElementSection> {
        public AppraisalElementSectionConfiguration() {
            ToTable("AppraisalElementSection", "Appraisal");

            HasKey(b => b.AppraisalElementSectionCode);

            Property(p => p.SectionCode)
                .IsRequired()
                .HasMaxLength(20);

            // Required column whose Default annotation of 0 is model metadata only; an element
            // reaches its section rows through AppraisalElementSections.
            Property(b => b.ForAllPosition)
                .IsRequired()
                .HasColumnAnnotation("Default", 0);

            HasRequired(r => r.AppraisalElement)
                .WithMany(r => r.AppraisalElementSections)
                .HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
