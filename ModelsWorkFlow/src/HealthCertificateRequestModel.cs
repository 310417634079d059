using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// The health certificate part of a master request: the certificate type, the new certificate data
    /// the approvers enter, and the employee's certificate data before the request (Old...).
    /// </summary>
    public class HealthCertificateRequestModel
    {
        public int? MasterRequestCode { get; set; }
        public int HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string OldCardNumber { get; set; }
        public string OldIssuePlace { get; set; }
        public DateTime? OldExpireDate { get; set; }
        public DateTime? OldIssueDate { get; set; }
        public DateTime? OldEndTrainingDate { get; set; }
        public string OldExpireDateHijri { get; set; }
        public string OldIssueDateHijri { get; set; }
        public string OldEndTrainingDateHijri { get; set; }
    }
}
