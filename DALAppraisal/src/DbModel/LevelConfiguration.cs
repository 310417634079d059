/*
 * Maps the Level entity onto the dbo.Levels table keyed by LevelCode, with no further column
 * rules.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class LevelConfiguration : EntityTypeConfiguration<Level>
    {
        public LevelConfiguration()
        {
            ToTable("Levels", "dbo");
            HasKey(b => b.LevelCode);
        }
    }
}
