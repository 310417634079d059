/*
 * Pushes performance-management refresh and notification events to all connected clients, using
 * the global hub context so that non-hub server code can trigger them.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System.Web;

namespace ERPWeb.Hubs
{
    public class PMSHub : Hub
    {
        public void Hello()
        {
            Clients.All.hello();
        }

        /// <summary>
        /// Neither broadcast carries data, so clients must reload whatever they show.
        /// </summary>
        public static void PMSRefreshOnScreen()
        {
            IHubContext context = GlobalHost.ConnectionManager.GetHubContext<PMSHub>();
            context.Clients.All.updateRefreshOnScreen();
        }

        public static void GetPerformanceNotifications()
        {
            IHubContext context = GlobalHost.ConnectionManager.GetHubContext<PMSHub>();
            context.Clients.All.updatePerformanceNotifications();
        }
    }
}
