/*
 * Maps the CategoryType lookup to the Appraisal schema, with a code key and required 150-character
 * names; categories reach it through AppraisalCategoryType join rows.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class CategoryTypeConfiguration : EntityTypeConfiguration<CategoryType>
    {
        public CategoryTypeConfiguration()
        {
            ToTable("CategoryType", "Appraisal");

            HasKey(b => b.CategoryTypeCode);

            Property(b => b.CategoryTypeCode).IsRequired();

            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);

            Property(b => b.Name).IsRequired().HasMaxLength(150);

        }
    }
}
