using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    ///كيان غئر معرف لعرض السياق النموذجي في كيان نطاق الكيان 
    ///الرجاء إضافة هذا الكيان إلى طريقة ConfigureMapping لسياق قاعدة البيانات الخاصة بك بهذه الكلمة الرئيسية
    ///        modelBuilder.Entity<PromotionStatus>.ToTable("PromotionStatus");
    /// </summary>
    public class PromotionStatus
    {
        /// <summary>
        /// المفتاح الرئيسي لكيان
        /// </summary>
        [Key]
        public int PromotionStatusCode { get; set; }

        /// <summary>
        /// Holds the Arabic display name, with Name alongside it.
        /// </summary>
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Null until the record is first modified; CreatedBy and CreationDate are always set.
        /// </summary>
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Per-reviewer status rows that point at this status through PromotionStatusCode.
        /// </summary>
        public virtual ICollection<EvaluationItemPromotionStatus> EvaluationItemPromotionStatus { get; set; }

    }
}
