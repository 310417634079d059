namespace Models.AdminComm
{
    /// <summary>
    /// The badge of the user's unread transaction enquiries that the hub pushes to the pages.
    /// </summary>
    public class EnquiryNotificationModel
    {
        public int TotalCount { get; set; }
    }
}
