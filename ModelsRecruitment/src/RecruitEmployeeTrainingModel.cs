using System;
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A training course an applicant attended, with its certificate file.
    /// </summary>
    public class RecruitEmployeeTrainingModel : IAuditModel
    {
        public int? RecruitEmployeeTrainingCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string CourseName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string CertificateFilePath { get; set; }
    }
}
