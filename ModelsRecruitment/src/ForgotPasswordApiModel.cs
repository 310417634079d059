/*
 * Carries a foreigner user's code together with a password in plain form and in hashed form.
 */
namespace Models.Recruitment
{
    public class ForgotPasswordApiModel
    {
        public int ForeignerUserCode { get; set; }

        public string PasswordPlain { get; set; }

        public string PasswordHashed { get; set; }
    }
}
