/*
 * Maps EmployeeEvaluationItem to Appraisal.EmployeeEvaluationItem. Each item sits under one
 * employee evaluation category and names one appraisal element, both through required foreign
 * keys.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EmployeeEvaluationItemConfiguration : EntityTypeConfiguration<EmployeeEvaluationItem>
    {
        public EmployeeEvaluationItemConfiguration()
        {
            ToTable("EmployeeEvaluationItem", "Appraisal");

            // Primary key
            HasKey(b => b.EmployeeEvaluationItemCode);

            //Properties
            Property(p => p.EmployeeEvaluationCategoryCode).IsRequired();
           
            Property(p => p.AppraisalElementCode).IsRequired();
            // Holds up to 10 characters of Hijri text and is optional.
            Property(p => p.ModificationDateHijri)
                .HasMaxLength(10)
                .IsOptional();
            // Together with EmployeeEvaluationCategoryConfiguration, this forms a chain from an
            // evaluation to its categories and from each category to its items.
            HasRequired(r => r.EmployeeEvaluationCategory).WithMany(r => r.EmployeeEvaluationItems)
                .HasForeignKey(f => f.EmployeeEvaluationCategoryCode);
            HasRequired(r => r.AppraisalElement).WithMany(r => r.EmployeeEvaluationItems).HasForeignKey(f => f.AppraisalElementCode);
        }
    }
}
