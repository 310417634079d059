namespace Models.Recruitment
{
    public class RecruitEmployeeExperianceModel
    {
    }
}
