namespace Models.Recruitment
{
    public class InterviewScheduleViewDataModel
    {
    }
}
