/*
 * Maps the CalculationMethod lookup to the Appraisal schema, with a code key and required
 * 150-character Arabic and English names; AppraisalCategoryConfiguration sets up the other end of
 * the relationship.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class CalculationMethodConfiguration: EntityTypeConfiguration<CalculationMethod>
    {
        public CalculationMethodConfiguration()
        {
            ToTable("CalculationMethod", "Appraisal");

            HasKey(b => b.CalculationMethodCode);

            Property(b => b.CalculationMethodCode).IsRequired();

            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);

            Property(b => b.Name).IsRequired().HasMaxLength(150);

        }
    }
}
