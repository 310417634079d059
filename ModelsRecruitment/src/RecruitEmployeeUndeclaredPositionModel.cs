namespace Models.Recruitment
{
    public class RecruitEmployeeUndeclaredPositionModel
    {
    }
}
