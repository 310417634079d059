namespace Models.Recruitment
{
    public class RecruitEmployeeSkillModel
    {
    }
}
