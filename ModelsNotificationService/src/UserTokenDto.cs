namespace Models.NotificationService
{
    /// <summary>
    /// A mobile device token of a user, with the language the device shows.
    /// </summary>
    public class UserTokenDto
    {
        public int SecurityUserCode { get; set; }
        public string Token { get; set; }
        public string MobileLang { get; set; }
    }
}
