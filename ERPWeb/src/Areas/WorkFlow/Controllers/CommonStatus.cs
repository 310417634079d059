namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The Turn of a new request signature: the step that signs now, or a later step that waits
    /// (the values the other request screens store).
    /// </summary>
    public enum CommonStatus
    {
        Activated = 0,
        Deactivated = 2
    }
}
