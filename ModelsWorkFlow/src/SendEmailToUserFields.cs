namespace Models.WorkFlow
{
    /// <summary>
    /// The values the mail templates sent to a new or updated user can show.
    /// </summary>
    public class SendEmailToUserFields
    {
        public string UserNameEn { get; set; }
        public string UserNameAr { get; set; }
        public string UserName { get; set; }
    }
}
