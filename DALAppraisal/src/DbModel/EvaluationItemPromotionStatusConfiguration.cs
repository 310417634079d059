/*
 * Maps the EvaluationItemPromotionStatus entity to the Appraisal.EvaluationItemPromotionStatus
 * table through Entity Framework's fluent API. It marks the employee, category, evaluator and
 * status codes as required and declares two required many-to-one links that match the table built
 * by AddEvaluationItemPromotion.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationItemPromotionStatusConfiguration:EntityTypeConfiguration<EvaluationItemPromotionStatus>
    {
        public EvaluationItemPromotionStatusConfiguration()
        {
            ToTable("EvaluationItemPromotionStatus", "Appraisal");
            HasKey(b => b.EvaluationItemPromotionStatusCode);

            Property(p => p.EmployeeCode).IsRequired();
            Property(p => p.EmployeeEvaluationCategoryCode).IsRequired();
            Property(p => p.EvaluatedByEmpCode).IsRequired();
            Property(p => p.PromotionStatusCode).IsRequired();

            // Because this link is required, PromotionStatusCode cannot be null, and one
            // PromotionStatus row can own many rows through its EvaluationItemPromotionStatus
            // collection.
            HasRequired(r => r.PromotionStatus)
                .WithMany(r => r.EvaluationItemPromotionStatus)
                .HasForeignKey(f => f.PromotionStatusCode);

            HasRequired(r => r.EmployeeEvaluationCategory)
            .WithMany(r => r.EvaluationItemPromotionStatus)
            .HasForeignKey(f => f.EmployeeEvaluationCategoryCode);
        }
    }
}
