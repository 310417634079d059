namespace Models.Recruitment
{
    public class HirinigDetailsModel
    {
    }
}
