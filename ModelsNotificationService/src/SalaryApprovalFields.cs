namespace Models.NotificationService
{
    /// <summary>
    /// The values a salary-approval (month closing) template can show.
    /// </summary>
    public class SalaryApprovalFields
    {
        public string Period { get; set; }
        public string PYear { get; set; }
        public string CloseDate { get; set; }
    }
}
