using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A person who can give a reference for an applicant.
    /// </summary>
    public class RecruitEmployeeReferenceModel : IAuditModel
    {
        public int? RecruitEmployeeReferenceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }
}
