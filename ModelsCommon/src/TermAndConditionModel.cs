using System;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// Terms and conditions users accept (TermsAndConditions), in English and Arabic, with an
    /// optional attached file.
    /// </summary>
    public class TermAndConditionModel : IAuditModel
    {
        public int? TermsAndConditionsId { get; set; }
        public string TermsAndConditions { get; set; }
        public string Arabic_TermsAndConditions { get; set; }
        public string Attachment { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
