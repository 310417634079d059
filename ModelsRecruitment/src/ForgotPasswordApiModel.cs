namespace Models.Recruitment
{
    public class ForgotPasswordApiModel
    {
    }
}
