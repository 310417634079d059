namespace Models.Recruitment
{
    public class RecruitEmployeeTrainingModel
    {
    }
}
