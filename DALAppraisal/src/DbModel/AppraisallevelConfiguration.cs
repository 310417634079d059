/*
 * Maps Appraisallevel to Appraisal.Appraisallevel, keyed by AppraisallevelCode; Curvedlevel rows
 * elsewhere in this model point at these rows through that key.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisallevelConfiguration : EntityTypeConfiguration<Appraisallevel>
    {
        public AppraisallevelConfiguration()
        {
            ToTable("Appraisallevel", "Appraisal");
            HasKey(b => b.AppraisallevelCode);

            Property(b => b.AppraisallevelCode).IsRequired();
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
            Property(b => b.Name).IsRequired().HasMaxLength(150);

            // Audit fields: the creation date and creator must both be set before a row can be
            // saved.
            Property(p => p.CreationDate).IsRequired();
            Property(p => p.CreatedBy).IsRequired();
        }
    }
}
