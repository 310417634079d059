namespace Models.Recruitment
{
    public class InterviewDetailslModel
    {
    }
}
