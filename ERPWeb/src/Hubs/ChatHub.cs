/*
 * Relays chat messages between employees over SignalR. SendMessage stores the message through the
 * personal API service, notifies mobile users, looks up the sender's name, and then pushes events
 * to the receiver's "user-" group and the chat's "room-" group. A connection only receives these
 * events after it has called JoinRoom or JoinUserNotificationGroup. The personal API setting is
 * looked up once and kept in a static property that all hub instances share.
 */
using ERPWeb.Areas.Personal.IServices;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Models.Personal.PersonalApi;
using Newtonsoft.Json;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using System.Web;

namespace ERPWeb.Hubs
{
    public class ChatHub : Hub
    {
        private readonly IApiPersonalService _apiPersonlaService;
        public ChatHub(IApiPersonalService apiPersonlaService, IntegrationManager integrationManager)
        {
            _apiPersonlaService = apiPersonlaService;

            // SignalR builds a new hub for each call, so this static check means the client
            // repository is queried only while the value is still null or empty.
            if(string.IsNullOrEmpty(ClientApiPersonal))
            {
                ClientApiPersonal = new ErpClientRepository(ERPWeb.Helper.CommonHelper.AppConnectionString)
    .GetClientByCode(Convert.ToString(ConfigurationManager.AppSettings["ClientCode"]), false)
    .GetApiByKey(Models.DALTATOWebClients.ClientApi.PersonalApi);

            }
        }

        public async Task SendMessage(int chatRoomCode, int receiverEmployeeCode, int senderId, string message, string dic)
        {
            try
            {
                // The dic argument is a JSON object of request headers. HTML-encoded quotes are
                // turned into single quotes, which Json.NET also accepts as string delimiters.
                Dictionary<string, string> headersDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(dic.Replace("&quot;", "'"));
                // The Culture header is stored encrypted; when it is absent, the culture defaults
                // to "en".
                var culture = headersDictionary.ContainsKey("Culture") ? BLL.Base.EncryptionManager.Decrypt(headersDictionary["Culture"]) : "en";

                // Save message
                WebApiResponse<Models.Personal.Chat.ChatRoomMessageModel> chatRoomMessageResponse = await _apiPersonlaService.SendMessage(chatRoomCode, senderId, message, ClientApiPersonal, headersDictionary);
                // The mobile notification reuses SentAt from the save response, so the message
                // must be saved first.
                await _apiPersonlaService.NotifyFlutterUsers(chatRoomCode, senderId, receiverEmployeeCode, message, chatRoomMessageResponse.Response.SentAt, ClientApiPersonal, headersDictionary);


                // Get sender name
                WebApiResponse<EmployeeApiModel> employee = await _apiPersonlaService.GetEmployee(senderId, ClientApiPersonal, headersDictionary);
                // The English name is used only when the lookup succeeded and the culture is
                // exactly "en"; in every other case the Arabic name is used.
                string senderName = (employee.IsSucceded && culture == "en") ? employee.Response.Name : employee.Response.Arabic_Name;

                // Send update to specific user group
                Clients.Group(string.Format("user-{0}", receiverEmployeeCode))
                    .updateChatNotifications();

                // Send to specific user group
                Clients.Group(string.Format("user-{0}", receiverEmployeeCode))
                    .receiveMessageShowToast(senderId, senderName, message, chatRoomMessageResponse.Response.SentAt);

                // Send to all users in the room group
                Clients.Group(string.Format("room-{0}", chatRoomCode))
                    .receiveMessage(senderId, receiverEmployeeCode, message, chatRoomMessageResponse.Response.SentAt, chatRoomMessageResponse.Response.ChatRoomMessageCode);
                
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public Task JoinRoom(int chatRoomCode)
        {
            try
            {
                Console.WriteLine($"User joined room {chatRoomCode}");

                // For example, chatRoomCode 7 adds this connection to "room-7", which receives the
                // receiveMessage events sent by SendMessage.
                return Groups.Add(Context.ConnectionId, $"room-{chatRoomCode}");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// For example, employee 42 joins "user-42", the group that gets updateChatNotifications
        /// and receiveMessageShowToast.
        /// </summary>
        public Task JoinUserNotificationGroup(int employeeCode)
        {
            // Each employee gets a unique notification group
            return Groups.Add(Context.ConnectionId, $"user-{employeeCode}");
        }

        public static string ClientApiPersonal { get; set; }
    }
}
