namespace Models.Recruitment
{
    public class InterviewScheduleModel
    {
    }
}
