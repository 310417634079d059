/*
 * Maps Curve to Appraisal.Curve with required names of up to 150 characters and required audit
 * fields; Curvedlevel rows hang off it by CurveCode.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class CurveConfiguration : EntityTypeConfiguration<Curve>
    {
        public CurveConfiguration()
        {
            ToTable("Curve", "Appraisal");
            HasKey(b => b.CurveCode);

            Property(b => b.CurveCode).IsRequired();
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
            Property(b => b.Name).IsRequired().HasMaxLength(150);

            // Audit fields must be set before a row is saved.
            Property(p => p.CreationDate).IsRequired();
            Property(p => p.CreatedBy).IsRequired();
        }
    }
}
