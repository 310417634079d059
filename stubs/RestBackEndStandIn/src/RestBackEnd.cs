// Plain stand-in for the REST back ends that the site reaches through IntegrationManager. Their servers are not in
// this repository; this one keeps what the site sends and gives it back, and computes nothing else.
// Paths are <ApiKey>/<Resource>[/<action or id>] (the seeded API list points every key at <base>/<ApiKey>/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestBackEndStandIn
{
    public class RestBackEnd
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, List<JObject>> _resources = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        public RestBackEnd(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    Answer(context);
                }
            });
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var segments = context.Request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            JToken result;
            lock (_resources)
            {
                result = Handle(context.Request.HttpMethod, segments, context.Request.QueryString, body);
            }
            var bytes = Encoding.UTF8.GetBytes(result.ToString(Formatting.None));
            context.Response.StatusCode = result.Type == JTokenType.Null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// segments: the API key, the resource (the controller segment), then an action name or an id.
        /// </summary>
        private JToken Handle(string verb, string[] segments, System.Collections.Specialized.NameValueCollection query, string body)
        {
            if (segments.Length >= 2 && segments[segments.Length - 2].Equals("WeatherForecast", StringComparison.OrdinalIgnoreCase)
                && segments[segments.Length - 1].Equals("GetTrue", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (segments.Length < 2)
            {
                return JValue.CreateNull();
            }
            var resource = segments[1];
            var rest = segments.Skip(2).ToArray();
            if (!_resources.TryGetValue(resource, out var items))
            {
                _resources[resource] = items = new List<JObject>();
            }
            var id = rest.Length > 0 && !IsActionName(rest[rest.Length - 1]) ? rest[rest.Length - 1] : query["id"] ?? query["key"];
            var isRead = rest.Any(IsReadAction);

            switch (verb)
            {
                case "POST":
                case "PUT":
                    if (isRead)
                    {
                        return List(items, rest, query, body);
                    }
                    var token = string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body);
                    if (!(token is JObject item))
                    {
                        return true;
                    }
                    Save(resource, items, item, id);
                    return item;
                case "DELETE":
                    return items.RemoveAll(x => IdOf(resource, x)?.ToString() == id) > 0;
                default:
                    if (id != null)
                    {
                        return (JToken)items.FirstOrDefault(x => IdOf(resource, x)?.ToString() == id) ?? JValue.CreateNull();
                    }
                    return List(items, rest, query, body);
            }
        }

        private static bool IsActionName(string segment) => segment.Length > 0 && char.IsLetter(segment[0]);

        private static bool IsReadAction(string segment) => segment.StartsWith("Get", StringComparison.OrdinalIgnoreCase)
            || segment.IndexOf("Search", StringComparison.OrdinalIgnoreCase) >= 0 || segment.IndexOf("Read", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// The items as a list, or as a page (Items and Count, as PagingResult) where the path or its parameters ask for
        /// one: a path naming a page or a search, or a page number or a paging request among the parameters or in the body, unless the body's
        /// paging request is left empty.
        /// </summary>
        private static JToken List(List<JObject> items, string[] rest, System.Collections.Specialized.NameValueCollection query, string body)
        {
            var path = string.Join("/", rest);
            JObject request = null;
            try { request = JToken.Parse(string.IsNullOrWhiteSpace(body) ? "null" : body) as JObject; } catch (JsonException) { }
            // a search model whose paging request is left empty asks for the plain list
            var pagingLeftEmpty = request?.Properties().Any(p => p.Name.IndexOf("Paging", StringComparison.OrdinalIgnoreCase) >= 0 && p.Value.Type == JTokenType.Null) ?? false;
            var asksPage = !pagingLeftEmpty && (path.IndexOf("Page", StringComparison.OrdinalIgnoreCase) >= 0 || path.IndexOf("Search", StringComparison.OrdinalIgnoreCase) >= 0
                || query.AllKeys.Any(k => k != null && k.IndexOf("page", StringComparison.OrdinalIgnoreCase) >= 0)
                || (request?.Properties().Any(p => p.Name.IndexOf("pag", StringComparison.OrdinalIgnoreCase) >= 0) ?? false));
            var list = new JArray(items);
            if (!asksPage)
            {
                return list;
            }
            return new JObject { ["Items"] = list, ["Count"] = items.Count };
        }

        private static void Save(string resource, List<JObject> items, JObject item, string id)
        {
            var idProperty = IdProperty(resource, item);
            var value = item[idProperty];
            if (value == null || value.Type == JTokenType.Null || value.ToString() == "0" || value.ToString() == "")
            {
                value = id != null && !long.TryParse(id, out _) ? (JToken)id
                    : id != null ? long.Parse(id)
                    : items.Select(x => x[idProperty]).Where(x => x?.Type == JTokenType.Integer).Select(x => (long)x).DefaultIfEmpty(0).Max() + 1;
                item[idProperty] = value;
            }
            items.RemoveAll(x => x[idProperty]?.ToString() == value.ToString());
            items.Add(item);
        }

        private static JToken IdOf(string resource, JObject item) => item[IdProperty(resource, item)];

        /// <summary>
        /// The key of a record: Id, else &lt;Resource&gt;Id or &lt;Resource&gt;Code, else Code, else the first property ending in
        /// Id; "Id" where it has none.
        /// </summary>
        private static string IdProperty(string resource, JObject item)
        {
            var names = item.Properties().Select(p => p.Name).ToList();
            return new[] { "Id", resource + "Id", resource + "Code", "Code" }
                       .Select(n => names.FirstOrDefault(x => x.Equals(n, StringComparison.OrdinalIgnoreCase)))
                       .FirstOrDefault(x => x != null)
                   ?? names.FirstOrDefault(x => x.EndsWith("Id", StringComparison.Ordinal))
                   ?? "Id";
        }
    }
}
