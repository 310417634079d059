namespace BLL.Personal
{
    /// <summary>
    /// The mobile notification templates of the older request screens, named by event; each is the
    /// template of NotificationTemplateCodes that the newer screens send for the same event.
    /// </summary>
    public enum FirebaseNotificationTemplates : short
    {
        WorkFlowRequestCreated = NotificationTemplateCodes.SendRequestToEmployee,
        WFRequestCancelNotification = NotificationTemplateCodes.CancelRequestByEmployee
    }
}
