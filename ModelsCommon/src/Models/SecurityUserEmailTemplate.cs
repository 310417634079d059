/*
 * Security user e-mail templates; ForgotPassword is 1.
 */
namespace Models.Common.Models
{
    public enum SecurityUserEmailTemplate
    {
        ForgotPassword = 1
    }
}
