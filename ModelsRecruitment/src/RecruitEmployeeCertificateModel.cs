using System;
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A certificate an applicant holds, with its uploaded file.
    /// </summary>
    public class RecruitEmployeeCertificateModel : IAuditModel
    {
        public int? RecruitEmployeeCertificateCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string CertificateName { get; set; }
        public DateTime? CertificateDate { get; set; }
        public string CertificateFilePath { get; set; }
    }
}
