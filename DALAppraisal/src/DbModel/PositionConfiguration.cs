/*
 * Maps the Position entity onto the dbo.Positions table keyed by PositionCode, with no further
 * column rules.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class PositionConfiguration : EntityTypeConfiguration<Position>
    {
        public PositionConfiguration()
        {
            ToTable("Positions", "dbo");
            HasKey(b => b.PositionCode);
        }
    }
}
