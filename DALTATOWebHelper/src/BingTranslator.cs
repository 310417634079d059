/*
 * Translates one text between two languages. It posts the text as a one-element JSON array to the
 * service's translate endpoint, with the subscription key in a request header, and deserializes
 * the JSON reply. Language names are turned into codes through a fixed table. Names not in the
 * table are sent unchanged.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Translates text through the translator service (version 3 of its REST API) whose address and key
    /// are the appSettings "TranslatorApiUrl" and "TranslatorKey".
    /// </summary>
    public static class BingTranslator
    {
        /// <summary>
        /// One translated text and the code of the language it was translated into, as read from
        /// the reply.
        /// </summary>
        public class Translation
        {
            public string Text { get; set; }
            public string To { get; set; }
        }

        public class TranslationResult
        {
            public List<Translation> Translations { get; set; }
        }

        private static readonly Dictionary<string, string> LanguageCodes = new Dictionary<string, string>
        {
            { "Arabic", "ar" },
            { "English", "en" },
            { "Greek", "el" }
        };

        /// <summary>
        /// An unknown name passes through as it is, so a caller may give a code such as "fr"
        /// directly.
        /// </summary>
        private static string LanguageCode(string language)
        {
            return LanguageCodes.TryGetValue(language, out var code) ? code : language;
        }

        /// <summary>
        /// The translations of text from one language to another (given by name, such as "Arabic").
        /// </summary>
        public static async Task<List<TranslationResult>> Translate(string text, string sourceLanguage, string targetLanguage)
        {
            // "translate" is appended to the TranslatorApiUrl setting with no separator, so the
            // setting must end in "/".
            var url = $"{ConfigurationManager.AppSettings["TranslatorApiUrl"]}translate?api-version=3.0&from={LanguageCode(sourceLanguage)}&to={LanguageCode(targetLanguage)}";
            // The body holds one object, so the reply list holds one result, whose Translations
            // carry the text.
            var body = JsonConvert.SerializeObject(new[] { new { Text = text } });
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Ocp-Apim-Subscription-Key", ConfigurationManager.AppSettings["TranslatorKey"]);
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                var response = await client.SendAsync(request);
                var result = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<TranslationResult>>(result);
            }
        }
    }
}
