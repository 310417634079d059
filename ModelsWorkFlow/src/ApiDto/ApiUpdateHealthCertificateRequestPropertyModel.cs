/*
 * Health certificate values a signer sends inside ApiUpdateRequestExtraPropertyModel, with each
 * date given both as a nullable DateTime and as Hijri text.
 */
using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The health certificate data an approver enters with the signature.
    /// </summary>
    public class ApiUpdateHealthCertificateRequestPropertyModel
    {
        public int HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        /// <summary>
        /// The Hijri texts are kept apart from the DateTime values above, and nothing here keeps
        /// the two in step.
        /// </summary>
        public string ExpireDateHijri { get; set; }
        public string IssueDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}
