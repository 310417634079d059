namespace Models.Recruitment
{
    public class RecruitEmployeeModel
    {
    }
}
