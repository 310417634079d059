// Plain stand-in for the REST back ends that the site reaches through IntegrationManager. Their servers are not in
// this repository; this one keeps what the site sends and gives it back in the shape its caller reads, and computes
// nothing else. Paths are <ApiId>/<Resource>[/<action>][/<id>] (the seeded API list points every key at <base>/<ApiId>/).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestBackEndStandIn
{
    public class RestBackEnd
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, List<JObject>> _resources = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _listResources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string[]> _shapes = new List<string[]>();
        private readonly Dictionary<string, string> _keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// shapesFile: what each path's callers read (shapes.tsv, made by scripts/rest-shapes.py); seedFolder: the
        /// items each resource starts with, one JSON array a resource in &lt;Resource&gt;.json.
        /// </summary>
        public RestBackEnd(string prefix, string shapesFile, string seedFolder)
        {
            _listener.Prefixes.Add(prefix);
            foreach (var cells in File.ReadAllLines(shapesFile).Where(l => !l.StartsWith("#")).Select(l => l.Split('\t')))
            {
                if (cells[0] == "key")
                    _keys[cells[1]] = cells[2];
                else
                    _shapes.Add(cells);
            }
            if (Directory.Exists(seedFolder))
            {
                foreach (var file in Directory.GetFiles(seedFolder, "*.json"))
                {
                    _resources[Path.GetFileNameWithoutExtension(file)] = JArray.Parse(File.ReadAllText(file)).OfType<JObject>().ToList();
                }
            }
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
            var segments = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            JToken result;
            lock (_resources)
            {
                result = Handle(context.Request.HttpMethod, segments, context.Request.QueryString, body);
            }
            var bytes = Encoding.UTF8.GetBytes(result.ToString(Formatting.None));
            context.Response.StatusCode = result.Type == JTokenType.Null ? 404 : 200;
            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {context.Response.StatusCode}");
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// segments: the ApiId, the resource (the controller segment), then an action name and/or an id. A save (a post
        /// or put of an item to the resource, or to its Add/Save/Edit/Update/Insert/Create action) stores the item (each
        /// item of a posted list) and a delete removes it; then the path's shape is answered.
        /// </summary>
        private JToken Handle(string verb, string[] segments, NameValueCollection query, string body)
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
            // a list posted to Save<X> (Add..., Edit...) is kept as resource X, which a Get<X>[s] read then answers from
            var named = segments.Length > 2 ? Regex.Match(segments[2], "^(?:Add|Save|Edit|Update|Insert|Create|Get)(\\w+?)s?$") : Match.Empty;
            var posted = verb == "POST" || verb == "PUT" ? Parse(body) : null;
            if (named.Success && posted is JArray)
                _listResources.Add(named.Groups[1].Value);
            if (named.Success && _listResources.Contains(named.Groups[1].Value))
                resource = named.Groups[1].Value;
            if (!_resources.TryGetValue(resource, out var items))
            {
                _resources[resource] = items = new List<JObject>();
            }
            var id = segments.Length > 2 && !IsActionName(segments[segments.Length - 1]) ? segments[segments.Length - 1]
                : new[] { query["id"], query["key"] }.FirstOrDefault(v => !string.IsNullOrEmpty(v));
            JObject saved = null;
            var removed = 0;
            if ((verb == "POST" || verb == "PUT") && segments.Skip(2).All(x => !IsActionName(x) || Regex.IsMatch(x, "^(Add|Save|Edit|Update|Insert|Create)")))
            {
                saved = posted as JObject;
                if (saved != null)
                    Save(resource, items, saved, id);
                // a posted list: each of its items is stored
                foreach (var each in (posted as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                    Save(resource, items, each, null);
            }
            else if (verb == "DELETE")
            {
                removed = items.RemoveAll(x => IdOf(resource, x)?.ToString() == id);
            }
            var stored = saved == null ? new JArray(Asked(items, segments)) : new JArray();
            switch (Shape(verb, segments))
            {
                case "bool":
                    // whether something exists: nothing does; any other question or action: yes, done
                    return segments.Last().IndexOf("Exist", StringComparison.OrdinalIgnoreCase) < 0;
                case "number":
                    return saved != null ? IdOf(resource, saved) : verb == "DELETE" ? removed
                        : Regex.IsMatch(string.Join("/", segments), "Next|Serial", RegexOptions.IgnoreCase) ? NextSerial(resource, items) : 0;
                case "list":
                    return stored;
                case "page":
                    return new JObject { ["Items"] = stored, ["Count"] = stored.Count };
                case "text":
                    return "";
                case "date":
                    return DateTime.UtcNow.ToString("s");
                default:
                    // the item with the id (none: null), else the first; a form for a new item (an empty id) gets an empty one
                    if (saved != null || id == null && query.AllKeys.Contains("id"))
                        return saved ?? new JObject();
                    if (id != null)
                        return (JToken)items.FirstOrDefault(x => IdOf(resource, x)?.ToString() == id) ?? JValue.CreateNull();
                    return (JToken)items.FirstOrDefault() ?? new JObject();
            }
        }

        /// <summary>
        /// The shape the path's callers read: shapes.tsv's row for it (the one with fewest wildcards), else DefaultShape.
        /// </summary>
        private string Shape(string verb, string[] segments)
        {
            var row = _shapes.Where(r => r[0].Equals(verb, StringComparison.OrdinalIgnoreCase) && Matches(r[1].Split('/'), segments))
                .OrderBy(r => r[1].Count(c => c == '*')).FirstOrDefault();
            return row?[2] ?? DefaultShape(verb, segments.Skip(1).ToArray());
        }

        private static bool Matches(string[] pattern, string[] segments) => pattern.Length == segments.Length
            && pattern.Zip(segments, (p, s) => p.StartsWith("*") ? s.EndsWith(p.Substring(1), StringComparison.OrdinalIgnoreCase) : p.Equals(s, StringComparison.OrdinalIgnoreCase)).All(x => x);

        /// <summary>
        /// A delete answers a bool; a resource, or one item of it, an object (a read of the whole resource a list); an
        /// action's read a list, a posted one a page. scripts/rest-shapes.py applies the same rule.
        /// </summary>
        private static string DefaultShape(string verb, string[] path)
        {
            var one = path.Length == 1 || path.Length == 2 && !IsActionName(path[1]);
            switch (verb)
            {
                case "DELETE": return "bool";
                case "GET": return path.Length == 1 || !one ? "list" : "object";
                default: return one || verb == "PUT" ? "object" : "page";
            }
        }

        /// <summary>
        /// The items a "...By&lt;Field&gt;/&lt;value&gt;" read asks for: those whose &lt;Field&gt; (or &lt;Field&gt;Code) holds the value;
        /// any other read, all of them.
        /// </summary>
        private static IEnumerable<JObject> Asked(List<JObject> items, string[] segments)
        {
            var by = segments.Length > 3 ? Regex.Match(segments[segments.Length - 2], "By([A-Za-z]+)$") : Match.Empty;
            if (!by.Success || IsActionName(segments[segments.Length - 1]))
                return items;
            var field = by.Groups[1].Value;
            return items.Where(x => x.Properties().Any(p => (p.Name.Equals(field, StringComparison.OrdinalIgnoreCase) || p.Name.Equals(field + "Code", StringComparison.OrdinalIgnoreCase))
                && p.Value.ToString() == segments[segments.Length - 1]));
        }

        private static JToken Parse(string body)
        {
            try { return JToken.Parse(string.IsNullOrWhiteSpace(body) ? "null" : body); } catch (JsonException) { return null; }
        }

        private static bool IsActionName(string segment) => segment.Length > 0 && char.IsLetter(segment[0]);

        /// <summary>
        /// One more than the largest serial or key stored for the resource (1 when none).
        /// </summary>
        private long NextSerial(string resource, List<JObject> items)
        {
            return items.SelectMany(x => x.Properties().Where(p => p.Name == IdProperty(resource, x) || p.Name.IndexOf("Serial", StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(p => long.TryParse(p.Value.ToString(), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
        }

        private void Save(string resource, List<JObject> items, JObject item, string id)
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

        private JToken IdOf(string resource, JObject item) => item[IdProperty(resource, item)];

        /// <summary>
        /// The key of a record: the one shapes.tsv names for the resource (as its callers' models declare it), else
        /// the item's &lt;Resource&gt;Code, &lt;Resource&gt;Id, Id or Code, else a new &lt;Resource&gt;Code.
        /// </summary>
        private string IdProperty(string resource, JObject item)
        {
            if (_keys.TryGetValue(resource, out var key))
            {
                return key;
            }
            var names = item.Properties().Select(p => p.Name).ToList();
            return new[] { resource + "Code", resource + "Id", "Id", "Code" }
                       .Select(n => names.FirstOrDefault(x => x.Equals(n, StringComparison.OrdinalIgnoreCase)))
                       .FirstOrDefault(x => x != null)
                   ?? resource + "Code";
        }
    }
}
