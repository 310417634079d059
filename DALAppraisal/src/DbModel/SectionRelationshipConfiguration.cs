/*
 * Maps SectionRelationship, which pairs a SectionCode with a RelatedSectionCode under a
 * DepartmentRelationship parent.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class SectionRelationshipConfiguration : EntityTypeConfiguration<SectionRelationship>
    {
        public SectionRelationshipConfiguration()
        {
            ToTable("SectionRelationship", "Appraisal");
            HasKey(b => b.SectionRelationshipCode);

            // Both section codes are required and capped at 20 characters.
            Property(b => b.SectionCode)
                .IsRequired()
                .HasMaxLength(20);
            Property(b => b.RelatedSectionCode)
                .IsRequired()
                .HasMaxLength(20);

            // Each pair must belong to a DepartmentRelationship, which lists its pairs in
            // SectionRelationships.
            HasRequired(r => r.DepartmentRelationship)
                .WithMany(r => r.SectionRelationships)
                .HasForeignKey(f => f.DepartmentRelationshipCode);
        }
    }
}
