/*
 * Maps AppraisalElementPosition to its table in the Appraisal schema; each row ties a position
 * code to an appraisal element.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementPositionConfiguration : EntityTypeConfiguration<AppraisalElementPosition>
    {
        public AppraisalElementPositionConfiguration()
        {
            ToTable("AppraisalElementPosition", "Appraisal");

            HasKey(b => b.AppraisalElementPositionCode);

            // Position codes allow 30 characters, wider than the 20 used for department and
            // section codes.
            Property(p => p.PositionCode).IsRequired().HasMaxLength(30);

            HasRequired(r => r.AppraisalElement)
                .WithMany(r => r.AppraisalElementPositions)
                .HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
