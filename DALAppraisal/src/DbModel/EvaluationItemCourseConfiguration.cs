/*
 * Maps EvaluationItemCourse to Appraisal.EvaluationItemCourse, with required employee, evaluator,
 * category and course codes.
 */
using System.Data.Entity.ModelConfiguration;
using Domain.Appraisal.DomainModels;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationItemCourseConfiguration : EntityTypeConfiguration<EvaluationItemCourse>
    {
        public EvaluationItemCourseConfiguration()
        {
            ToTable("EvaluationItemCourse", "Appraisal");

            // Primary key
            HasKey(b => b.EvaluationItemCourseCode);

            // Properties
            Property(p => p.EmployeeCode).IsRequired();
            // These codes are only required scalar columns; this configuration declares no
            // navigation or foreign key for them.
            Property(p => p.EmployeeEvaluationCategoryCode).IsRequired();
            Property(p => p.EvaluatedByEmpCode).IsRequired();
            Property(p => p.CourseCode).IsRequired();
        }
    }
}
