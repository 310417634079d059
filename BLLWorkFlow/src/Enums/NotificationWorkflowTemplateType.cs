namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// The mobile notification type sent after a signature (the codes the overtime signature screen sends
    /// as numbers).
    /// </summary>
    public enum NotificationWorkflowTemplateType
    {
        RequestApproved = 5,
        ApproveRequest = 6,
        RefuseRequest = 7
    }
}
