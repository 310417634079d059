namespace Models.Recruitment
{
    public class ApplyForJobModel
    {
    }
}
