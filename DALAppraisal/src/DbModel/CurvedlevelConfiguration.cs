/*
 * Maps Curvedlevel, linking one Curve to one Appraisallevel; both parents list these rows in their
 * Curvedlevels collections.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class CurvedlevelConfiguration : EntityTypeConfiguration<Curvedlevel>
    {
        public CurvedlevelConfiguration()
        {
            ToTable("Curvedlevel", "Appraisal");
            // The key is the row's own code, not the (CurveCode, AppraisallevelCode) pair, so the
            // same pair can appear in more than one row.
            HasKey(b => b.CurvedlevelCode);

            Property(b => b.CurvedlevelCode).IsRequired();
            Property(b => b.CurveCode).IsRequired();
            Property(b => b.AppraisallevelCode).IsRequired();


            HasRequired(r => r.Curve)
                .WithMany(r => r.Curvedlevels)
                .HasForeignKey(f => f.CurveCode);
            HasRequired(r => r.Appraisallevel)
                .WithMany(r => r.Curvedlevels)
                .HasForeignKey(f => f.AppraisallevelCode);
        }
    }
}
