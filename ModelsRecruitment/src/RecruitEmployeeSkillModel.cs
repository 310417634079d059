using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A skill an applicant states, with its level.
    /// </summary>
    public class RecruitEmployeeSkillModel : IAuditModel
    {
        public int? RecruitEmployeeSkillCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string SkillName { get; set; }
        public int? SkillLevelCode { get; set; }
        public string SkillLevelName { get; set; }
    }
}
