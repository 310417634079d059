namespace Models.Recruitment
{
    public class ApplyForJobApiModel
    {
    }
}
