using System;
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A past job of an applicant; RecruitJobCode is set when it is the experience stated for one application.
    /// </summary>
    public class RecruitEmployeeExperianceModel : IAuditModel
    {
        public int? RecruitEmployeeExperianceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int? RecruitJobCode { get; set; }
        public string JobCode { get; set; }
        public string JobName { get; set; }
        public string CompanyName { get; set; }
        public int? CompanyDomainCode { get; set; }
        public string CompanyDomainName { get; set; }
        public int? CompanySizeCode { get; set; }
        public string CompanySizeName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
