/*
 * Maps appraisal element levels to the Appraisal schema and hangs each level off one appraisal
 * element, so an element owns its set of levels.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementLevelConfiguration : EntityTypeConfiguration<AppraisalElementLevel>
    {
        public AppraisalElementLevelConfiguration()
        {
            ToTable("AppraisalElementLevel", "Appraisal");
            HasKey(b => b.AppraisalElementLevelCode);
            Property(p => p.LevelCode)
          .IsRequired();
            // Both descriptions may be null; a value that is present is capped at 500 characters,
            // which sets the column length and is checked by EF validation on save.
            Property(b => b.DescriptionAr).IsOptional().HasMaxLength(500);
            Property(b => b.DescriptionEn).IsOptional().HasMaxLength(500);


            // AppraisalElementCode is the foreign key to the owning element, which exposes its
            // levels in AppraisalElementLevels.
            HasRequired(r => r.AppraisalElement).WithMany(d => d.AppraisalElementLevels).HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
