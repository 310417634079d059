/*
 * Broadcasts admin-communication notifications to every connected SignalR client. The static
 * methods get the hub context from the global connection manager, so server code that is not
 * handling a hub call can still push updates.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System.Web;

namespace ERPWeb.Hubs
{
    public class AdminCommHub : Hub
    {
        public void Hello()
        {
            Clients.All.hello();
        }

        /// <summary>
        /// The isNewTrans flag, true by default, is passed unchanged to each client's
        /// updateAdminCommNotifications handler.
        /// </summary>
        public static void GetActiveInOutTransactions(bool isNewTrans = true)
        {
            IHubContext context = GlobalHost.ConnectionManager.GetHubContext<AdminCommHub>();
            context.Clients.All.updateAdminCommNotifications(isNewTrans);
        }

        public static void GetEnquiryNotification(Models.AdminComm.EnquiryNotificationModel data)
        {
            IHubContext context = GlobalHost.ConnectionManager.GetHubContext<AdminCommHub>();
            context.Clients.All.updateEnquiryNotifications(data);
        }
    }
}
