namespace Models.Recruitment
{
    /// <summary>
    /// The job offer mail to send to a candidate: the address and name it goes to, and the offer.
    /// </summary>
    public class JobOfferRequestSendEmailModel
    {
        public string Email { get; set; }
        public string ForeignerUserName { get; set; }
        public int JobOfferCode { get; set; }
        public int ForeignerUserCode { get; set; }
    }
}
