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
        private readonly List<string[]> _enumKeys = new List<string[]>();
        private readonly Dictionary<string, Dictionary<string, string>> _enums = new Dictionary<string, Dictionary<string, string>>();
        private readonly HashSet<string> _seeded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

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
                else if (cells[0] == "enumkey")
                    _enumKeys.Add(cells);
                else if (cells[0] == "enum")
                {
                    if (!_enums.TryGetValue(cells[1], out var names))
                        _enums[cells[1]] = names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    names[cells[2]] = cells[3];
                }
                else
                    _shapes.Add(cells);
            }
            if (Directory.Exists(seedFolder))
            {
                foreach (var file in Directory.GetFiles(seedFolder, "*.json"))
                {
                    _resources[Path.GetFileNameWithoutExtension(file)] = JArray.Parse(File.ReadAllText(file)).OfType<JObject>().ToList();
                    _seeded.Add(Path.GetFileNameWithoutExtension(file));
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
                result = Handle(context.Request.HttpMethod, segments, context.Request.QueryString, body, context.Request.Headers["actionBy"]);
            }
            var bytes = Encoding.UTF8.GetBytes(WithoutNulls(result.DeepClone()).ToString(Formatting.None));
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
        /// item of a posted list) and a delete removes it; then the path's shape is answered. actionBy: the user the
        /// caller names (its actionBy header), who the audit stamps of a save name.
        /// </summary>
        private JToken Handle(string verb, string[] segments, NameValueCollection query, string body, string actionBy)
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
            // a key that is a name of the enum its caller passes: the service binds it as that enum's value
            var enumKey = _enumKeys.FirstOrDefault(r => r[1].Equals(verb, StringComparison.OrdinalIgnoreCase) && Matches(r[2].Split('/'), segments));
            if (enumKey != null && _enums.TryGetValue(enumKey[3], out var enumNames) && enumNames.TryGetValue(segments.Last(), out var enumValue))
                segments[segments.Length - 1] = enumValue;
            // a list posted to Save<X> or Add<X>List (Add..., Edit...) is kept as resource X, which a Get<X>[s] read then
            // answers from, as it does from the seeded resource X
            var named = segments.Length > 2 ? Regex.Match(segments[2], "^(?:Add|Save|Edit|Update|Insert|Create|Get)(\\w+?)(?:List|s)?$") : Match.Empty;
            var posted = verb == "POST" || verb == "PUT" ? Parse(body) : null;
            var search = posted as JObject;
            // an object posted to Save<X> (Add..., Edit...) that carries the list of X (lst<X>s, Save<X>s, <X>List): that
            // list is what is saved
            var carried = named.Success && !segments[2].StartsWith("Get") ? (posted as JObject)?.Properties()
                .FirstOrDefault(p => p.Value is JArray && Regex.IsMatch(p.Name, named.Groups[1].Value + "(s|List)$", RegexOptions.IgnoreCase)) : null;
            if (carried != null)
                posted = carried.Value;
            if (named.Success && posted is JArray)
                _listResources.Add(named.Groups[1].Value);
            if (named.Success && (_listResources.Contains(named.Groups[1].Value) || _seeded.Contains(named.Groups[1].Value)))
                resource = named.Groups[1].Value;
            // a Get<Y><X>s read (GetFolderFiles) of a posted list X answers from X
            else if (named.Success && segments[2].StartsWith("Get") && _listResources.Any(r => named.Groups[1].Value.EndsWith(r, StringComparison.OrdinalIgnoreCase)))
                resource = _listResources.Where(r => named.Groups[1].Value.EndsWith(r, StringComparison.OrdinalIgnoreCase)).OrderByDescending(r => r.Length).First();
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
                    Save(resource, items, saved, id, actionBy);
                // a posted list: each of its items is stored; a list of items with no key of their own, posted to the
                // resource itself, is the whole list of the record they belong to (their first ...Code/...Id field): it
                // replaces the items stored for that record
                var list = (posted as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
                var owner = segments.Length == 2 && list.Count > 0 && list[0].Property(IdProperty(resource, list[0]), StringComparison.OrdinalIgnoreCase) == null
                    ? Owner(resource, list[0])?.Name : null;
                if (owner != null)
                    items.RemoveAll(x => list.Any(each => each[owner]?.ToString() == x[owner]?.ToString()));
                foreach (var each in list)
                    Save(resource, items, each, null, actionBy);
            }
            else if (verb == "DELETE")
            {
                removed = items.RemoveAll(x => IdOf(resource, x)?.ToString() == id);
            }
            var stored = saved == null ? new JArray(Asked(items, segments, query).Where(x => Within(resource, items, x, query, search)).Select(x => WithId(resource, x))) : new JArray();
            switch (Shape(verb, segments))
            {
                case "bool":
                    // whether something exists: nothing does; any other question or action: yes, done
                    return segments.Last().IndexOf("Exist", StringComparison.OrdinalIgnoreCase) < 0;
                case "number":
                    return saved != null ? IdOf(resource, saved) : verb == "DELETE" ? removed
                        // a serial scoped by the financial year of a date: "<YearMonth>-<serial>", as its callers split it
                        : Regex.IsMatch(string.Join("/", segments), "Next|Serial", RegexOptions.IgnoreCase)
                            ? DateTime.TryParse(query["financialYearDate"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date)
                                ? date.ToString("yyyyMM") + "-" + NextSerial(resource, items) : (JToken)NextSerial(resource, items) : 0;
                case "list":
                    return stored;
                case "page":
                    return new JObject { ["Items"] = stored, ["Count"] = stored.Count };
                case "text":
                    return "";
                case "date":
                    return DateTime.UtcNow.ToString("s");
                default:
                    // the item with the id (none: null), else the first whose fields hold the values the query gives them
                    // (none holds them, where the items have those fields: an empty one), else the first; a form for a new
                    // item (an empty id, or a ...Next... read of the resource) gets an empty one
                    if (saved != null || id == null && (query.AllKeys.Contains("id")
                        || resource.Equals(segments[1], StringComparison.OrdinalIgnoreCase) && segments.Skip(2).Any(s => s.IndexOf("Next", StringComparison.OrdinalIgnoreCase) >= 0)))
                        return saved ?? new JObject();
                    if (id != null)
                        return (JToken)items.FirstOrDefault(x => IdOf(resource, x)?.ToString() == id) ?? JValue.CreateNull();
                    return (JToken)items.FirstOrDefault(x => Holds(x, query))
                        ?? (items.Any(x => query.AllKeys.Any(k => k != null && x.Property(k, StringComparison.OrdinalIgnoreCase) != null)) ? null : items.FirstOrDefault())
                        ?? new JObject();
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
        /// The items a "...By&lt;Field&gt;/&lt;value&gt;" read asks for: those whose &lt;Field&gt; (or &lt;Field&gt;Code; an item with neither,
        /// its field whose name ends in &lt;Field&gt;: FingerAreaProjectCode for ProjectCode) holds the value;
        /// a read whose query lists keys (masterRequestCodes=5,9), the items of any resource whose key is one of them;
        /// any other read, all of them.
        /// </summary>
        private IEnumerable<JObject> Asked(List<JObject> items, string[] segments, NameValueCollection query)
        {
            foreach (var name in query.AllKeys.Where(k => k != null && k.EndsWith("s", StringComparison.OrdinalIgnoreCase)))
            {
                var keyed = _resources.SelectMany(r => r.Value.Select(x => new { Item = x, Key = IdProperty(r.Key, x) }))
                    .Where(x => (x.Key + "s").Equals(name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (keyed.Count > 0)
                    return keyed.Where(x => query[name].Split(',').Contains(x.Item[x.Key]?.ToString())).Select(x => x.Item);
            }
            var by = segments.Length > 3 ? Regex.Match(segments[segments.Length - 2], "By([A-Za-z]+)$") : Match.Empty;
            if (!by.Success || IsActionName(segments[segments.Length - 1]))
                return items;
            var field = by.Groups[1].Value;
            return items.Where(x => (x.Properties().FirstOrDefault(p => p.Name.Equals(field, StringComparison.OrdinalIgnoreCase) || p.Name.Equals(field + "Code", StringComparison.OrdinalIgnoreCase))
                ?? x.Properties().FirstOrDefault(p => p.Name.EndsWith(field, StringComparison.OrdinalIgnoreCase)))?.Value.ToString() == segments[segments.Length - 1]);
        }

        /// <summary>
        /// Whether the item is within a read's search (its query, or its posted search model): each record code the
        /// search gives (a ...Code or ...Id field holding a value; an id, the record the items belong to), where the item
        /// holds that field, holds the same value (holds none: only where no item of the resource holds one, as no item
        /// is any record's then); a parent it gives (parent...), none for the root, where the item has that field, is the
        /// item's parent.
        /// </summary>
        private bool Within(string resource, List<JObject> items, JObject item, NameValueCollection query, JObject search)
        {
            var given = query.AllKeys.Where(k => k != null).Select(k => new KeyValuePair<string, string>(k, query[k]))
                .Concat((search?.Properties() ?? Enumerable.Empty<JProperty>()).Where(p => p.Value is JValue).Select(p => new KeyValuePair<string, string>(p.Name, p.Value.ToString())));
            return given.Where(g => Regex.IsMatch(g.Key, "(Code|Id)$", RegexOptions.IgnoreCase) && (!Unset(g.Value) || g.Key.StartsWith("parent", StringComparison.OrdinalIgnoreCase)))
                .All(g =>
                {
                    var field = g.Key.Equals("id", StringComparison.OrdinalIgnoreCase) ? Owner(resource, item) : item.Property(g.Key, StringComparison.OrdinalIgnoreCase);
                    if (g.Key.StartsWith("parent", StringComparison.OrdinalIgnoreCase))
                        return field == null || (Unset(field.Value) ? "" : field.Value.ToString()) == (Unset(g.Value) ? "" : g.Value);
                    return field == null || (Unset(field.Value) ? items.All(x => Unset(x.Property(field.Name)?.Value)) : field.Value.ToString() == g.Value);
                });
        }

        /// <summary>
        /// The field that names the record an item belongs to: its first ...Code/...Id field but its own key.
        /// </summary>
        private JProperty Owner(string resource, JObject item) => item.Properties()
            .FirstOrDefault(p => Regex.IsMatch(p.Name, "(Code|Id)$", RegexOptions.IgnoreCase) && !p.Name.Equals(IdProperty(resource, item), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The item as a list answers it: with the values of its ...Navigation objects (its own record's other table, as
        /// a row of the back ends' grids joins it) that it holds no field of that name for; one saved without an id (a
        /// folder, under its FolderCode) carries its key as the id that its reader's model (a tree node's id) reads, and
        /// a tree node (a parent... field) whether a stored item names it as its parent (hasChildren).
        /// </summary>
        private JObject WithId(string resource, JObject item)
        {
            var answered = (JObject)item.DeepClone();
            foreach (var field in item.Properties().Where(p => p.Value is JObject && Regex.IsMatch(p.Name, "Navigations?$")).SelectMany(p => ((JObject)p.Value).Properties()))
                if (field.Value is JValue && answered.Property(field.Name, StringComparison.OrdinalIgnoreCase) == null)
                    answered[field.Name] = field.Value;
            if (item.Property("id", StringComparison.OrdinalIgnoreCase) != null || IdOf(resource, item)?.Type != JTokenType.Integer)
                return answered;
            answered["id"] = IdOf(resource, item);
            if (item.Properties().Any(p => p.Name.StartsWith("parent", StringComparison.OrdinalIgnoreCase)))
                answered["hasChildren"] = _resources[resource].Any(x => x.Properties().Any(p => p.Name.StartsWith("parent", StringComparison.OrdinalIgnoreCase) && p.Value.ToString() == answered["id"].ToString()));
            return answered;
        }

        /// <summary>
        /// Whether the item has fields that the query names, each holding the query's value.
        /// </summary>
        private static bool Holds(JObject item, NameValueCollection query)
        {
            var named = query.AllKeys.Where(k => k != null && item.Property(k, StringComparison.OrdinalIgnoreCase) != null).ToList();
            return named.Count > 0 && named.All(k => item.Property(k, StringComparison.OrdinalIgnoreCase).Value.ToString().Equals(query[k], StringComparison.OrdinalIgnoreCase));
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

        /// <summary>
        /// Stores the item under its key (none: the path's id, else one more than the largest key held by the resources
        /// keyed on the same property, as one back end numbers them), stamped where it carries no stamp, as the back
        /// ends stamp what they save: its Audit (else its own CreatedBy and CreationDate) names actionBy and the time,
        /// as the creator on an add and as the modifier on an edit (an item with that key is stored already).
        /// </summary>
        private void Save(string resource, List<JObject> items, JObject item, string id, string actionBy)
        {
            var idProperty = IdProperty(resource, item);
            var value = item[idProperty];
            if (value == null || value.Type == JTokenType.Null || value.ToString() == "0" || value.ToString() == "")
            {
                value = id != null && !long.TryParse(id, out _) ? (JToken)id
                    : id != null ? long.Parse(id)
                    : _resources.Where(r => r.Value == items || _keys.TryGetValue(r.Key, out var key) && key == idProperty).SelectMany(r => r.Value)
                        .Select(x => x[idProperty]).Where(x => x?.Type == JTokenType.Integer).Select(x => (long)x).DefaultIfEmpty(0).Max() + 1;
                item[idProperty] = value;
            }
            var edit = items.RemoveAll(x => x[idProperty]?.ToString() == value.ToString()) > 0;
            var audit = item.Property("Audit") == null ? item.Property("CreatedBy") != null ? item : null
                : item["Audit"] as JObject ?? (JObject)(item["Audit"] = new JObject());
            if (audit != null && Unset(audit[edit ? "ModifiedBy" : "CreatedBy"]) && int.TryParse(actionBy, out var user))
                audit[edit ? "ModifiedBy" : "CreatedBy"] = user;
            if (audit != null && Unset(audit[edit ? "ModificationDate" : "CreationDate"]))
                audit[edit ? "ModificationDate" : "CreationDate"] = DateTime.Now;
            items.Add(item);
        }

        private static bool Unset(string value) => string.IsNullOrEmpty(value) || value == "0";

        private static bool Unset(JToken value) => value == null || value.Type == JTokenType.Null || value.ToString() == "0"
            || value.Type == JTokenType.Date && (DateTime)value == DateTime.MinValue || value.ToString().StartsWith("0001-01-01");

        /// <summary>
        /// An answer leaves out the fields that hold null, as a caller reads a field that is not there (a value it
        /// reads into a number or a date keeps its default).
        /// </summary>
        private static JToken WithoutNulls(JToken token)
        {
            foreach (var property in (token as JObject)?.Properties().ToList() ?? new List<JProperty>())
            {
                if (property.Value.Type == JTokenType.Null)
                    property.Remove();
                else
                    WithoutNulls(property.Value);
            }
            foreach (var each in token as JArray ?? new JArray())
                WithoutNulls(each);
            return token;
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
