/*
 * Maps EvaluationTypeSetup to the Appraisal.EvaluationTypeSetup table as the one-to-one settings
 * row of an EvaluationType, sharing that type's key.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class EvaluationTypeSetupConfiguration : EntityTypeConfiguration<EvaluationTypeSetup>
    {
        public EvaluationTypeSetupConfiguration()
        {
            ToTable("EvaluationTypeSetup", "Appraisal");
            HasKey(b => b.EvaluationTypeCode);
            Property(p => p.EvaluationTypeCode).IsRequired();
            // Every percentage, minimum, grade, type and flag column below is only made
            // non-nullable; no range or consistency between them is enforced here.
            Property(p => p.SubordinatesPercentage).IsRequired();
            Property(p => p.ColleaguesOfSameDepartmentPercentage).IsRequired();
            Property(p => p.ColleaguesOfOtherDepartmentPercentage).IsRequired();
            Property(p => p.MinPercentageStaffEvalByOtherDepartment).IsRequired();
            Property(p => p.MinPercentageStaffEvalBySameDepartment).IsRequired();
            Property(p => p.PlacementGradesMinStaffEvalByOtherDepartment).IsRequired();
            Property(p => p.PlacementGradesMinStaffEvalInSameDepartment).IsRequired();
            Property(p => p.NotAllowedEvaluateSameEmployeesPreviouslyEvaluated).IsRequired();
            Property(p => p.NotAllowedEvaluateSameEmployeeWhoEvaluatedYou).IsRequired();
            Property(p => p.MinStaffEvalByOtherDepartmentType).IsRequired();
            Property(p => p.MinStaffEvalBySameDepartmentType).IsRequired();
            Property(p => p.MaxEvalFromOtherDepartmentType).IsRequired();
            Property(p => p.MaxEvalFromOtherDepartment).IsRequired();
            // Both hide flags get a "Default" annotation whose value is the string "0", not the
            // integer used on the comment mapping.
            Property(p => p.HidePromotionStatus).IsRequired().HasColumnAnnotation("Default", "0");
            Property(p => p.HideCourses).IsRequired().HasColumnAnnotation("Default", "0");

            // WithRequiredDependent makes this setup the dependent side, so its key
            // EvaluationTypeCode also serves as the foreign key to EvaluationType and each type
            // has at most one setup row.
            HasRequired(r => r.EvaluationType).WithRequiredDependent(r => r.EvaluationTypeSetup);
        }
    }
}
