namespace Models.WorkFlow
{
    /// <summary>
    /// The count of requests of one type waiting for the user, with the screen that signs them.
    /// </summary>
    public class WorkFlowRequestTypeNotificationModel
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameAr { get; set; }
        public int RequestTypeCount { get; set; }
        public string NotifSignCountArea { get; set; }
        public string NotifSignCountController { get; set; }
        public string NotifSignCountAction { get; set; }
    }
}
