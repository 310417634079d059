/*
 * Relays a posted chat message to SignalR clients: the room group gets the message, and the
 * receiver's user group gets a toast and a notification refresh.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Infrastructure;
using System;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    [AllowAnonymous]
    public class ChatNotifyController : Controller
    {
        /// <summary>
        /// Group names come from the arguments, e.g. roomId 7 and receiverEmployeeCode 42 target
        /// room-7 and user-42.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult NotifyWebUsers(int roomId,int receiverEmployeeCode,int senderId,string senderName,string message, DateTime sentAt,int chatRoomMessageCode)
        {
            var hub = SignalRConfig.Resolver.Resolve<IConnectionManager>().GetHubContext<Hubs.ChatHub>();

            // Chat window that is open
            hub.Clients.Group($"room-{roomId}").receiveMessage(
                senderId,receiverEmployeeCode,message,sentAt,chatRoomMessageCode);

            // Instant bell-head toast
            hub.Clients.Group($"user-{receiverEmployeeCode}").receiveMessageShowToast(
                senderId,senderName,message,sentAt);

            // Chat notifications refresh
            hub.Clients.Group($"user-{receiverEmployeeCode}").updateChatNotifications();

            // Success is returned even when no client is in either group.
            return Json(new { success = true });
        }
    }
}
