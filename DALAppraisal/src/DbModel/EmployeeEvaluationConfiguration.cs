/*
 * Maps EmployeeEvaluation to Appraisal.EmployeeEvaluation. It sets which columns are required,
 * caps the lengths of the organisational and Hijri-date text columns, and adds required links to
 * an evaluation type and an evaluation period. The employee, department, section and division are
 * held as plain codes, and no relationship is declared for them here.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeEvaluationConfiguration : EntityTypeConfiguration<EmployeeEvaluation>
    {
        public EmployeeEvaluationConfiguration()
        {
            ToTable("EmployeeEvaluation", "Appraisal");

            //  key
            HasKey(b => b.EmployeeEvaluationCode);

            //Properties
            Property(p => p.EvaluationTypeCode).IsRequired();
            Property(p => p.EmployeeCode).IsRequired();
            // Department, section and division codes are capped at 20 characters.
            // DepartmentRelationship uses the same limit for department codes, and EvaluationType
            // uses it for its division, department and section bounds.
            Property(p => p.DepartmentCode).IsRequired().HasMaxLength(20);
            Property(p => p.SectionCode).IsRequired().HasMaxLength(20);
            Property(p => p.DivisionCode).IsRequired().HasMaxLength(20);

            Property(p => p.EvaluationPeriodCode).IsRequired();
            Property(p => p.CreationDate).IsRequired();
            // Status and Percentage may be null. Their Default annotation of 0 is model metadata
            // only; it takes effect only if something reading the annotations emits it.
            Property(p => p.Status).IsOptional().HasColumnAnnotation("Default", 0);
            Property(p => p.Percentage).IsOptional().HasColumnAnnotation("Default", 0);
            Property(p => p.CreationDateHijri).IsRequired().HasMaxLength(10);
            Property(p => p.ModificationDateHijri).IsOptional().HasMaxLength(10);
            // Neither foreign key can be null, so every evaluation must reference an existing
            // evaluation type and an existing evaluation period.
            HasRequired(r => r.EvaluationType).WithMany(r => r.EmployeeEvaluations).HasForeignKey(f => f.EvaluationTypeCode);
            HasRequired(r => r.EvaluationPeriod).WithMany(r => r.EmployeeEvaluations).HasForeignKey(f => f.EvaluationPeriodCode);
        }
    }
}
