namespace Models.Common
{
    /// <summary>
    /// The job applicant signed in to the recruitment portal, as the web site keeps it in the
    /// session ("ForeignerLoggedUser"); Email and Password are what the sign-in form posts.
    /// </summary>
    public class ForeignerLoggedUser
    {
        public int ForeignerUserCode { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public string PersonalPhoto { get; set; }
    }
}
