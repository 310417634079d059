namespace Models.Recruitment
{
    public class ApiRecruitEmployeeModel
    {
    }
}
