using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DALTATO.Firebase.Models;
using Newtonsoft.Json;

namespace DALTATO.Firebase
{
    /// <summary>
    /// Sends push notifications to users' mobile devices through the Firebase Cloud Messaging HTTP
    /// endpoint named by the appSetting "FirebaseSendUrl", authorised with the server key in
    /// "FirebaseServerKey".
    /// </summary>
    public static class FirebaseNotification
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Posts one message a notification to all the device tokens it names; a notification with no
        /// token is skipped. Throws when the endpoint is not configured or answers with an error.
        /// </summary>
        public static async Task SendNotification(List<FirebaseNotificationModel> notifications)
        {
            var url = ConfigurationManager.AppSettings["FirebaseSendUrl"];
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("The appSetting FirebaseSendUrl (the push endpoint) is not set.");
            }
            var serverKey = ConfigurationManager.AppSettings["FirebaseServerKey"];

            foreach (var notification in notifications.Where(p => p.UserFcmTokenLst != null && p.UserFcmTokenLst.Count > 0))
            {
                var message = new
                {
                    registration_ids = notification.UserFcmTokenLst,
                    notification = new { title = notification.Title, body = notification.Message },
                    data = new { status = notification.Status }
                };
                using (var request = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
                    if (!string.IsNullOrEmpty(serverKey))
                    {
                        request.Headers.TryAddWithoutValidation("Authorization", "key=" + serverKey);
                    }
                    using (var response = await Client.SendAsync(request).ConfigureAwait(false))
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }
            }
        }
    }
}
