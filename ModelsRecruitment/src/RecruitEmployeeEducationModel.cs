namespace Models.Recruitment
{
    public class RecruitEmployeeEducationModel
    {
    }
}
