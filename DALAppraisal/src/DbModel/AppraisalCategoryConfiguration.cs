/*
 * Maps AppraisalCategory to the Appraisal.AppraisalCategory table, keyed on its code. It has
 * required Arabic and English names, required flags, Hijri date strings, and an optional
 * many-to-one link to CalculationMethod.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalCategoryConfiguration : EntityTypeConfiguration<AppraisalCategory>
    {
        public AppraisalCategoryConfiguration()
        {
            ToTable("AppraisalCategory", "Appraisal");

            HasKey(b => b.AppraisalCategoryCode);

            Property(b => b.AppraisalCategoryCode).IsRequired();

            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);

            // Stores a named Default annotation of 0 in the model metadata only; EF does not
            // assign that value to new entities.
            Property(b => b.CategoryNature).IsRequired().HasColumnAnnotation("Default", 0);

            Property(b => b.ForManagers).IsRequired().HasColumnAnnotation("Default", 0); ;

            Property(b => b.Name).IsRequired().HasMaxLength(150);

            HasOptional(r => r.CalculationMethod)
             .WithMany(r => r.AppraisalCategories)
             .HasForeignKey(f => f.CalculationMethodCode);

            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);
        }

    }
}
