using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Sends a WhatsApp text through the gateway at the appSetting "WhatsAppApiUrl", with the instance
    /// and token the branch configures (WhatsAppInstanceID, WhatsAppToken).
    /// </summary>
    public static class WhatsAppNotificationHandler
    {
        /// <summary>
        /// Sends message to mobileNo and gives the gateway's answer. sendSetting is the branch's
        /// SendWhatsAppMessageSetting: 0 sends nothing (the answer is empty). The client code goes with
        /// the message as its reference.
        /// </summary>
        public static async Task<string> SendWhatsAppMessage(int sendSetting, string mobileNo, string message, int? clientCode)
        {
            if (sendSetting == 0)
            {
                return string.Empty;
            }

            var instanceId = AppBranchProperties.GetConfigParameter("WhatsAppInstanceID")?.ConfigValue;
            var token = AppBranchProperties.GetConfigParameter("WhatsAppToken")?.ConfigValue;
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "token", token },
                { "to", mobileNo },
                { "body", message },
                { "referenceId", clientCode?.ToString() }
            });
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync($"{ConfigurationManager.AppSettings["WhatsAppApiUrl"]}{instanceId}/messages/chat", content);
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
