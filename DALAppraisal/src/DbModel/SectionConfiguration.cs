/*
 * Maps Section onto the Sections table in dbo, configuring only its key.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;
namespace DAL.Appraisal.DbModel
{
    /// <summary>
    /// With no access modifier the class is internal, so only code inside this assembly can
    /// register it with the model builder.
    /// </summary>
    class SectionConfiguration : EntityTypeConfiguration<Section>
    {
        public SectionConfiguration()
        {
            ToTable("Sections", "dbo");
            HasKey(b => b.SectionCode);
        }
    }
}
