namespace Models.WorkFlow
{
    /// <summary>
    /// The candidate's values a job offer mail template shows.
    /// </summary>
    public class JobOfferRequestFields
    {
        public string ForeignerName { get; set; }
        public string ForeignerArabic_Name { get; set; }
        public string ForeignerPhoneNumber { get; set; }
        public string ForeignerEmail { get; set; }
    }
}
