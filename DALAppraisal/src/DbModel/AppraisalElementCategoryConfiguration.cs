/*
 * Maps AppraisalElementCategory, the keyed join row between AppraisalCategory and
 * AppraisalElement, which carries a required SortNumber.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementCategoryConfiguration : EntityTypeConfiguration<AppraisalElementCategory>
    {
        public AppraisalElementCategoryConfiguration()
        {
            ToTable("AppraisalElementCategory", "Appraisal");

            HasKey(b => b.AppraisalElementCategoryCode);

            // On the category side the collection is named AppraisalCategoryElements, not
            // AppraisalElementCategories.
            HasRequired(r => r.AppraisalCategory)
                .WithMany(r => r.AppraisalCategoryElements)
                .HasForeignKey(f => f.AppraisalCategoryCode);

            HasRequired(r => r.AppraisalElement)
                .WithMany(r => r.AppraisalElementCategories)
                .HasForeignKey(f => f.AppraisalElementCode);


            // Required, with a Default annotation of 0 that is kept only as model metadata.
            Property(p => p.SortNumber).IsRequired().HasColumnAnnotation("Default", 0);
        }
    }
}
