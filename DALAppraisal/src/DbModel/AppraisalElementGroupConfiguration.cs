/*
 * Maps AppraisalElementGroup to the Appraisal.AppraisalElementGroup table, keyed by
 * AppraisalElementGroupCode, with both name columns NOT NULL and capped at 150 characters.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalElementGroupConfiguration : EntityTypeConfiguration<AppraisalElementGroup>
    {
        public AppraisalElementGroupConfiguration()
        {
            ToTable("AppraisalElementGroup", "Appraisal");
            HasKey(b => b.AppraisalElementGroupCode);
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
            Property(b => b.Name).IsRequired().HasMaxLength(150);
        }
    }
}
