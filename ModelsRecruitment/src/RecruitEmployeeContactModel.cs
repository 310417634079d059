using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A way to reach an applicant (phone, e-mail, ...); one of them is the default.
    /// </summary>
    public class RecruitEmployeeContactModel : IAuditModel
    {
        public int? RecruitEmployeeContactCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int ContactTypeCode { get; set; }
        public string ContactTypeName { get; set; }
        public string ContactValue { get; set; }
        public bool IsDefault { get; set; }
    }
}
