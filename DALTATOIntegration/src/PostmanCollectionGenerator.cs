/*
 * Records each request sent through the handler as a Postman item, then forwards the request to
 * the inner handler. GeneratePostmanCollection later turns every recorded item into one indented
 * collection document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DALTATO.Integration
{
    /// <summary>
    /// A message handler that passes every request on and keeps a copy of it, so that the calls made
    /// through one HttpClient can be written out as a Postman collection (schema v2.1).
    /// </summary>
    public class PostmanCollectionGenerator : DelegatingHandler
    {
        private readonly string _collectionName;
        /// <summary>
        /// Every request through the handler shares this list and nothing clears it. Each generated
        /// collection therefore holds all requests since construction, in the order they were
        /// recorded.
        /// </summary>
        private readonly List<JObject> _items = new List<JObject>();

        public PostmanCollectionGenerator(HttpMessageHandler innerHandler, string collectionName) : base(innerHandler)
        {
            _collectionName = collectionName;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            // Several values of one header are joined with commas. Content headers such as
            // Content-Type live on request.Content.Headers and are not among these.
            var headers = request.Headers.Select(h => new JObject { ["key"] = h.Key, ["value"] = string.Join(",", h.Value) });
            // The name keeps only the path. A request to /api/FollowRequest?id=5 is named
            // /api/FollowRequest, while raw keeps the full address with its query.
            var item = new JObject
            {
                ["name"] = request.RequestUri.AbsolutePath,
                ["request"] = new JObject
                {
                    ["method"] = request.Method.Method,
                    ["header"] = new JArray(headers),
                    ["url"] = new JObject { ["raw"] = request.RequestUri.ToString() }
                }
            };
            if (body != null)
            {
                item["request"]["body"] = new JObject { ["mode"] = "raw", ["raw"] = body };
            }
            // Requests on one HttpClient can run at the same time, so additions are serialized on
            // the list itself.
            lock (_items)
            {
                _items.Add(item);
            }
            // The item is recorded before forwarding, so a request whose send fails or is
            // cancelled still appears in the collection.
            return await base.SendAsync(request, cancellationToken);
        }

        public string GeneratePostmanCollection()
        {
            var collection = new JObject
            {
                ["info"] = new JObject
                {
                    ["name"] = _collectionName,
                    ["schema"] = "https://schema.getpostman.com/json/collection/v2.1.0/collection.json"
                },
                ["item"] = new JArray(_items)
            };
            return collection.ToString(Formatting.Indented);
        }
    }
}
