namespace BLL.Personal
{
    /// <summary>
    /// The mobile notification templates as the older request screens name them; each is the
    /// template of NotificationTemplateCodes that the newer screens send for the same event.
    /// </summary>
    public enum NotificationTemplateCode : short
    {
        StandardTemplate = NotificationTemplateCodes.SendRequestToEmployee,
        Cancel = NotificationTemplateCodes.CancelRequestByEmployee
    }
}
