namespace Models.WorkFlow
{
    /// <summary>
    /// The work-flow notification the hub pushes to the users' pages: which request type changed.
    /// </summary>
    public class WorkFlowNotificationModel
    {
        public int RequestTypeId { get; set; }
        public System.Collections.Generic.List<WorkFlowRequestTypeNotificationModel> WorkFlowRequestTypesList { get; set; } = new System.Collections.Generic.List<WorkFlowRequestTypeNotificationModel>();
    }
}
