using System;
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A qualification of an applicant: graduated on a date, or still studying (TillNow).
    /// </summary>
    public class RecruitEmployeeEducationModel : IAuditModel
    {
        public int? RecruitEmployeeEducationCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int? CountryCode { get; set; }
        public int? EducationStatusCode { get; set; }
        public int? GradeCode { get; set; }
        public string Major { get; set; }
        public bool TillNow { get; set; }
        public DateTime? GraduationDate { get; set; }
        public string CertificateFilePath { get; set; }
    }
}
