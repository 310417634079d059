/*
 * Maps the detail rows under an EvaluationTypeElementCategory header. Each row pairs one appraisal
 * element with one appraisal category. It does so through three required foreign keys, and each
 * referenced entity exposes the rows in its EvaluationTypeElementCategoryDetails collection.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeElementCategoryDetailConfiguration : EntityTypeConfiguration<EvaluationTypeElementCategoryDetail>
    {
        public EvaluationTypeElementCategoryDetailConfiguration()
        {
            ToTable("EvaluationTypeElementCategoryDetail", "Appraisal");
            HasKey(b => b.EvaluationTypeElementCategoryDetailCode);

            // The three required codes are the foreign keys that back the relationships configured
            // below.
            Property(b => b.EvaluationTypeElementCategoryCode).IsRequired();
            Property(b => b.AppraisalElementCode).IsRequired();
            Property(b => b.AppraisalCategoryCode).IsRequired();
            
            // This detail row cannot exist without its header; the header reaches its rows through
            // EvaluationTypeElementCategoryDetails.
            HasRequired(r => r.EvaluationTypeElementCategory).WithMany(d => d.EvaluationTypeElementCategoryDetails)
              .HasForeignKey(f => f.EvaluationTypeElementCategoryCode);
            
            // Because the element and the category are separate required links, one header can
            // hold many element and category pairs.
            HasRequired(r => r.AppraisalElement).WithMany(d => d.EvaluationTypeElementCategoryDetails)
             .HasForeignKey(f => f.AppraisalElementCode);

            HasRequired(r => r.AppraisalCategory).WithMany(d => d.EvaluationTypeElementCategoryDetails)
            .HasForeignKey(f => f.AppraisalCategoryCode);
        }
    }
}
