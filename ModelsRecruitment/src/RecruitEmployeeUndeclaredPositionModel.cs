using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A position, not published online, an applicant asks to be considered for.
    /// </summary>
    public class RecruitEmployeeUndeclaredPositionModel : IAuditModel
    {
        public int? RecruitEmployeeUndeclaredPositionCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public bool IsAppliedForJob { get; set; }
    }
}
