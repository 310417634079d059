using System.ComponentModel.DataAnnotations;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    ///كيان غئر معرف لعرض السياق النموذجي في كيان نطاق الكيان 
    ///الرجاء إضافة هذا الكيان إلى طريقة ConfigureMapping لسياق قاعدة البيانات الخاصة بك بهذه الكلمة الرئيسية
    ///        modelBuilder.Entity<NotifEvaluationStage>.ToTable("NotifEvaluationStage");
    /// </summary>
    public class NotifEvaluationStage
    {
        /// <summary>
        /// المفتاح الرئيسي لكيان
        /// </summary>
        [Key]
        public int NotifEvaluationStageCode { get; set; }

        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Flag kept per stage for whether that notification stage goes to HR.
        /// </summary>
        public bool IsSendToHr { get; set; }

    }
}
