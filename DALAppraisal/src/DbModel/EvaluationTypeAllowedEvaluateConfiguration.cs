/*
 * Maps EvaluationTypeAllowedEvaluate to Appraisal.EvaluationTypeAllowedEvaluate, with each row
 * belonging to one evaluation type through a required foreign key.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeAllowedEvaluateConfiguration : EntityTypeConfiguration<EvaluationTypeAllowedEvaluate>
    {
        public EvaluationTypeAllowedEvaluateConfiguration()
        {
            ToTable("EvaluationTypeAllowedEvaluate", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationTypeAllowedEvaluateCode);
            // Properties
            Property(b => b.IsSupervisor).IsRequired().HasColumnAnnotation("Default", "0");
            // EvaluationTypeCode cannot be null, so every row must point at an existing evaluation
            // type.
            HasRequired(r => r.EvaluationType).WithMany(r => r.EvaluationTypeAllowedEvaluate).HasForeignKey(f => f.EvaluationTypeCode);
        }
    }
}
