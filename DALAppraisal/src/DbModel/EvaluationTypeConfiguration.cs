/*
 * Configures two entities stored in the Appraisal schema. EvaluationType gets required names, a
 * year and a Hijri creation date, along with optional From/To code pairs for division, department,
 * section and position. It also gets multi-code text fields and non-null flags that carry Default
 * annotations. DepartmentRelationship pairs a department code with a related department code and
 * records a Hijri creation date. Neither configuration declares a relationship; other
 * configurations point at EvaluationType from the many side.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeConfiguration : EntityTypeConfiguration<EvaluationType>
    {
        public EvaluationTypeConfiguration()
        {
            ToTable("EvaluationType", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationTypeCode);

            // Properties
            Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
            // Both name columns are required and hold at most 150 characters each.
            Property(b => b.Name).IsRequired().HasMaxLength(150);
            Property(b => b.EvaluationYear).IsRequired();
            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(b => b.ModificationDateHijri).IsOptional().HasMaxLength(10);

            // Each From/To pair is optional. Position codes allow 30 characters, while division,
            // department and section codes allow 20.
            Property(b => b.FromDivisionCode).IsOptional().HasMaxLength(20);
            Property(b => b.ToDivisionCode).IsOptional().HasMaxLength(20);

            Property(b => b.FromDepartmentCode).IsOptional().HasMaxLength(20);
            Property(b => b.ToDepartmentCode).IsOptional().HasMaxLength(20);

            Property(b => b.FromSectionCode).IsOptional().HasMaxLength(20);
            Property(b => b.ToSectionCode).IsOptional().HasMaxLength(20);

            Property(b => b.FromPositionCode).IsOptional().HasMaxLength(30);
            Property(b => b.ToPositionCode).IsOptional().HasMaxLength(30);

            // These columns hold up to 500 characters each; this mapping does not fix how codes
            // are laid out inside them.
            Property(b => b.LocationCodes).IsOptional().HasMaxLength(500);
            Property(b => b.DivisionCodes).IsOptional().HasMaxLength(500);
            Property(b => b.DepartmentCodes).IsOptional().HasMaxLength(500);
            Property(b => b.SectionCodes).IsOptional().HasMaxLength(500);
            Property(b => b.PositionCodes).IsOptional().HasMaxLength(500);
            Property(b => b.LevelCodes).IsOptional().HasMaxLength(500);
            // ReportCode and CurveCode are optional scalars with no relationship configured.
            Property(b => b.ReportCode).IsOptional();
            Property(b => b.CurveCode).IsOptional();
            // These four flags are non-null. Their Default annotation value is the string "0",
            // which is recorded in the model metadata rather than applied by EF6 on insert.
            Property(b => b.UntilEndMontContract).IsRequired().HasColumnAnnotation("Default", "0");
            Property(b => b.UntilEndMontHiring).IsRequired().HasColumnAnnotation("Default", "0");
            Property(b => b.UntilEndMontProbation).IsRequired().HasColumnAnnotation("Default", "0");
            Property(b => b.DisplayElementsInGroups).IsRequired().HasColumnAnnotation("Default", "0");
        }
    }

    /// <summary>
    /// Maps DepartmentRelationship to Appraisal.DepartmentRelationship. Both department codes are
    /// required plain strings without a foreign key, so this mapping does not stop a department
    /// relating to itself or the same pair appearing twice.
    /// </summary>
    public class DepartmentRelationshipConfiguration : EntityTypeConfiguration<DepartmentRelationship>
    {
        public DepartmentRelationshipConfiguration()
        {
            ToTable("DepartmentRelationship", "Appraisal");

            // Primary key
            HasKey(b => b.DepartmentRelationshipCode);

            // Properties
            Property(b => b.DepartmentCode).IsRequired().HasMaxLength(20);
            Property(b => b.RelatedDepartmentCode).IsRequired().HasMaxLength(20);
            
            // The creation date is kept only as Hijri text of up to 10 characters.
            Property(b => b.CreationDateHijri).IsRequired().HasMaxLength(10);
        }
    }
}
