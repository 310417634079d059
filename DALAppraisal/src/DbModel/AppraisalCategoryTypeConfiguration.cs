/*
 * Maps AppraisalCategoryType, a keyed join row between AppraisalCategory and CategoryType, so a
 * category can have many types and a type many categories.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalCategoryTypeConfiguration : EntityTypeConfiguration<AppraisalCategoryType>
    {
        public AppraisalCategoryTypeConfiguration()
        {
            ToTable("AppraisalCategoryType", "Appraisal");

            HasKey(b => b.AppraisalCategoryTypeCode);

            // Both foreign keys are required, so a row cannot be saved without both a category and
            // a type.
            HasRequired(r => r.AppraisalCategory)
                .WithMany(r => r.AppraisalCategoryTypes)
                .HasForeignKey(f => f.AppraisalCategoryCode);

            HasRequired(r => r.CategoryType)
                .WithMany(r => r.AppraisalCategoryTypes)
                .HasForeignKey(f => f.CategoryTypeCode);
        }

    }
}
