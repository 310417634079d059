/*
 * Broadcasts a training-notification event with no data to all connected clients through the
 * global hub context, so server code outside a hub call can trigger it.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System.Web;

namespace ERPWeb.Hubs
{
    public class TrainingHub : Hub
    {
        public void Hello()
        {
            Clients.All.hello();
        }

        public static void GetTrainingNotifications()
        {
            IHubContext context = GlobalHost.ConnectionManager.GetHubContext<TrainingHub>();
            context.Clients.All.updateTrainingNotifications();
        }
    }
}
