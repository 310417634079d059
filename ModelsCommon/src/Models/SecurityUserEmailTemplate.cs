namespace Models.Common.Models
{
    public enum SecurityUserEmailTemplate
    {
        ForgotPassword = 459 // value not given by the first commit: the type of EmailTemplateTypes.ForgotPassword
    }
}
