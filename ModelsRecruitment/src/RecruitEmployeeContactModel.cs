namespace Models.Recruitment
{
    public class RecruitEmployeeContactModel
    {
    }
}
