/*
 * Maps the EvaluationItemComment entity to the Appraisal.EvaluationItemComment table with a single
 * key and non-nullable employee, category, evaluator, comment and visibility columns.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationItemCommentConfiguration : EntityTypeConfiguration<EvaluationItemComment>
    {
        public EvaluationItemCommentConfiguration()
        {
            ToTable("EvaluationItemComment", "Appraisal");
            HasKey(b => b.EvaluationItemCommentCode);
            Property(p => p.EmployeeCode).IsRequired();
            Property(p => p.EmployeeEvaluationCategoryCode).IsRequired();
            Property(p => p.EvaluatedByEmpCode).IsRequired();
            Property(p => p.Comment).IsRequired();
            // The "Default" column annotation carries the integer 0 in the model metadata,
            // alongside IsRequired, which keeps the visibility flag non-nullable.
            Property(p => p.IsShowForEmployee).IsRequired().HasColumnAnnotation("Default", 0);
        }
    }
}
