/*
 * Maps AppraisalElement to its table in the Appraisal schema. It has required 500-character Arabic
 * and English names, optional descriptions in both languages, four required flag columns, Hijri
 * date strings, and an optional link to an element group. Positions, sections, category links and
 * department details each reference an element through their own configurations.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementConfiguration : EntityTypeConfiguration<AppraisalElement>
    {
        public AppraisalElementConfiguration()
        {
            ToTable("AppraisalElement", "Appraisal");

            HasKey(b => b.AppraisalElementCode);

            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(500);
            Property(b => b.Name).IsRequired().HasMaxLength(500);
            // Ten characters holds a Hijri date kept as text; the creation date is mandatory,
            // while the modification date may be null.
            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);

            // Declared optional here and again through HasOptional below, so the group key column
            // is nullable.
            Property(b => b.AppraisalElementGroupCode).IsOptional();
            Property(b => b.DescriptionAr)
                .IsOptional()
                .HasMaxLength(500);

            Property(b => b.DescriptionEn)
                .IsOptional()
                .HasMaxLength(500);

            Property(b => b.DependOnEmployee)
                .IsRequired()
                .HasColumnAnnotation("Default", 0);
            Property(b => b.ElementDescriptionByLevel)
                .IsRequired()
                .HasColumnAnnotation("Default", 0);
            Property(b => b.ForAllCompany)
                .IsRequired()
                .HasColumnAnnotation("Default", 0);
            Property(b => b.IsClosed)
                .IsRequired()
                .HasColumnAnnotation("Default", 0);

            HasOptional(r => r.AppraisalElementGroup)
                .WithMany(r => r.AppraisalElements)
                .HasForeignKey(f => f.AppraisalElementGroupCode);
        }
    }
}
