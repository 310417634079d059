namespace Models.Recruitment
{
    public class JobModel
    {
    }
}
