/*
 * Broadcasts workflow notification data to every connected SignalR client; the static method gets
 * the hub context through GlobalHost, so code outside a hub call can send.
 */
using Microsoft.AspNet.SignalR;
using Models.WorkFlow;


namespace ERPWeb.Hubs
{
    public class WorkFlowHub : Hub
    {
        public void Hello()
        {
            Clients.All.hello();
        }

        public static void GetWorkFlowNotifications(WorkFlowNotificationModel data)
        {
            var context = GlobalHost.ConnectionManager.GetHubContext<WorkFlowHub>();

            context.Clients.All.updateWorkFlowNotifications(data);
        }
    }
}
