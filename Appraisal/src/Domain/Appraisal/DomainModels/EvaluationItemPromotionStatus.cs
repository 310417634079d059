using System.ComponentModel.DataAnnotations;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    ///كيان غئر معرف لعرض السياق النموذجي في كيان نطاق الكيان 
    ///الرجاء إضافة هذا الكيان إلى طريقة ConfigureMapping لسياق قاعدة البيانات الخاصة بك بهذه الكلمة الرئيسية
    ///        modelBuilder.Entity<EvaluationItemPromotionStatus>.ToTable("EvaluationItemPromotionStatus");
    /// </summary>
    public class EvaluationItemPromotionStatus
    {
        /// <summary>
        /// المفتاح الرئيسي لكيان
        /// </summary>
        [Key]
        public int EvaluationItemPromotionStatusCode { get; set; }

        /// <summary>
        /// Together with EvaluatedByEmpCode and EmployeeCode this forms the key the save logic
        /// replaces on, so one row exists per reviewer, category and employee.
        /// </summary>
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int EmployeeCode { get; set; }

        /// <summary>
        /// Saving keeps a row only when this is above zero; zero or below clears the status.
        /// </summary>
        public int PromotionStatusCode { get; set; }
        public virtual PromotionStatus PromotionStatus { get; set; }
        public virtual EmployeeEvaluationCategory EmployeeEvaluationCategory { get; set; }

    }
}
