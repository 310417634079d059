/*
 * Maps the promotion status lookup to the Appraisal schema with required names and creation audit
 * fields.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class PromotionStatusConfiguration : EntityTypeConfiguration<PromotionStatus>
    {
        public PromotionStatusConfiguration()
        {
            ToTable("PromotionStatus", "Appraisal");
            HasKey(b => b.PromotionStatusCode);

            Property(b => b.PromotionStatusCode).IsRequired();
            // Both names are required and limited to 250 characters, which sets the column size
            // and EF's length validation on save.
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(250);
            Property(b => b.Name).IsRequired().HasMaxLength(250);

            // CreationDate and CreatedBy must be set on insert.
            Property(p => p.CreationDate)
          .IsRequired();

            Property(p => p.CreatedBy)
                .IsRequired();

        }
    }
}
