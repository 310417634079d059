/*
 * Sends JSON HTTP requests to a service whose base URL each call passes in, and wraps the reply in
 * a Dto.WebApiResponse. Each public Get, Post, Put and Delete overload first shapes the path,
 * either by appending "/key" or by building a query string from a dictionary. It then folds its
 * flags into a RequestOptions and hands everything to GetHttpResponse. GetHttpResponse builds a
 * fresh HttpClient per call and adds context headers from AppBranchProperties, the HTTP session
 * and HeaderData through SetRequestHeaderAndParameters. It sends the request, reads the body,
 * recognises error markers in the text and routes failures to HandleNotSuccessResult. Errors can
 * be appended to a daily log file, and most failures end as a null result rather than an
 * exception.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using NodaTime.TimeZones;
using System.Web;
using System.Linq;
using Newtonsoft.Json;
using Models.Base.Resources;
using System.IO;
using System.Web.Http;
using BLL.Base;

namespace DALTATO.Integration
{
    /// <summary>
    /// Holds only HeaderData as instance state, so requests sent through one instance share its
    /// RequestTypeCode header; everything else is read per call from statics, the session or
    /// arguments.
    /// </summary>
    public class IntegrationManager : IIntegrationManager
    {
        #region Public Properties
        /// <summary>
        /// When set, every call that builds context headers adds its RequestTypeCode to both the
        /// client defaults and the request message; when null, that header is left out.
        /// </summary>
        public Dto.HeaderData HeaderData { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends model as the JSON body to path unchanged; the trailing flags are only packed into
        /// RequestOptions, and the HTTP work happens in GetHttpResponse.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Post<TInput, TOutput>(string api, string path, TInput model, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            return await GetHttpResponse<TOutput, TInput>(HttpMethod.Post, api, path, model, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        public async Task<Dto.WebApiResponse<TOutput>> Post<TInput, TOutput>(string api, string path, TInput model, Dictionary<string, object> keys, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            // An empty or null dictionary sends the plain path, the same as the first Post
            // overload.
            if (keys != null && keys.Any())
            {
                // Only values are escaped, not keys, and a null value prints as an empty string;
                // for example {"id": 5, "name": "a b"} gives "id=5&name=a%20b".
                var parameters = keys.Select(x => $"{x.Key}={Uri.EscapeDataString($"{x.Value}")}");
                // A "?" is always added, so the path passed in should not already hold a query
                // string.
                path = $"{path}?{string.Join("&", parameters)}";
                return await GetHttpResponse<TOutput, TInput>(HttpMethod.Post, api, path, model, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
            }
            return await GetHttpResponse<TOutput, TInput>(HttpMethod.Post, api, path, model, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        /// <summary>
        /// Sends no body object: the input type is bool? with a null value, so the serialized
        /// content is the JSON text null and the dictionary goes to the query string.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Post<TOutput>(string api, string path, Dictionary<string, object> pathParams, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            if (pathParams != null && pathParams.Any())
            {
                var parameters = pathParams.Select(x => $"{x.Key}={Uri.EscapeDataString($"{x.Value}")}");
                path = $"{path}?{string.Join("&", parameters)}";
                return await GetHttpResponse<TOutput, bool?>(HttpMethod.Post, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
            }
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Post, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        /// <summary>
        /// Posts model as the JSON body (a dictionary given positionally goes to the query string instead).
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Post<TOutput>(string api, string path, object model)
        {
            return await GetHttpResponse<TOutput, object>(HttpMethod.Post, api, path, model);
        }

        /// <summary>
        /// Posts with the headers the caller gives instead of those of the session, for callers (the chat
        /// hub) that run without one.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> PostForChatHub<TInput, TOutput>(string api, string path, TInput model, Dictionary<string, string> headers)
        {
            // Passing false skips SetRequestHeaderAndParameters, so no session, branch or
            // HttpContext is read for context headers; the given headers replace any defaults of
            // the same name, and the POST goes out through PostAsync.
            return await GetHttpResponse<TOutput, TInput>(HttpMethod.Post, api, path, model, false, options: new RequestOptions { Headers = headers });
        }

        /// <summary>
        /// The key is joined with a slash, so path "users" and key 7 give "users/7"; a null key
        /// leaves "users/".
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Put<TInput, TOutput>(string api, string path, TInput model, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            return await GetHttpResponse<TOutput, TInput>(HttpMethod.Put, api, $"{path}/{key}", model, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        public async Task<Dto.WebApiResponse<TOutput>> Put<TInput, TOutput>(string api, string path, TInput model, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            return await GetHttpResponse<TOutput, TInput>(HttpMethod.Put, api, path, model, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        public async Task<Dto.WebApiResponse<TOutput>> Delete<TOutput>(string api, string path, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            // Delete by key never sends a caller body; the serialized content is the JSON text
            // null, and it is only attached when isSetRequestHeaderAndParameters is true.
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Delete, api, $"{path}/{key}", null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        public async Task<Dto.WebApiResponse<TOutput>> Delete<TOutput>(string api, string path, Dictionary<string, object> keys, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            if (keys != null && keys.Any())
            {
                var parameters = keys.Select(x => $"{x.Key}={Uri.EscapeDataString($"{x.Value}")}");
                path = $"{path}?{string.Join("&", parameters)}";
                return await GetHttpResponse<TOutput, bool?>(HttpMethod.Delete, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
            }
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Delete, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        /// <summary>
        /// Builds "path/key" the same way as Put with a key and reads no body from the caller.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Get<TOutput>(string api, string path, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Get, api, $"{path}/{key}", null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        public async Task<Dto.WebApiResponse<TOutput>> Get<TOutput>(string api, string path, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Get, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        /// <summary>
        /// Builds the query string in the same way as the Post overload with keys; an empty or null
        /// dictionary leaves the path as given.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Get<TOutput>(string api, string path, Dictionary<string, object> parameters, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null)
        {
            if (parameters != null && parameters.Any())
            {
                var keys = parameters.Select(x => $"{x.Key}={Uri.EscapeDataString($"{x.Value}")}");
                path = $"{path}?{string.Join("&", keys)}";
                return await GetHttpResponse<TOutput, bool?>(HttpMethod.Get, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
            }
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Get, api, path, null, isSetRequestHeaderAndParameters, isHandleNotSuccessResult, throwException, clientTimeout, isGetPostManCollectionFile, Options(isAppendCurrentCompanyQueryString, isAppendJWT, timeoutInMinute, isFixJsonObject, isLog, useBearerToken, useTokenAuth, ensureLogEntry, waitTime));
        }

        /// <summary>
        /// Gets with the parameters in the query string, as the overload with a dictionary does.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> Get<TOutput>(string api, string path, IDictionary<string, object> pathParams)
        {
            // Copies the IDictionary into a Dictionary so the call binds to the overload above; a
            // null argument stays null and sends the bare path.
            return await Get<TOutput>(api, path, pathParams?.ToDictionary(x => x.Key, x => x.Value));
        }

        /// <summary>
        /// Gets with the headers the caller gives instead of those of the session, for callers (the chat
        /// hub) that run without one.
        /// </summary>
        public async Task<Dto.WebApiResponse<TOutput>> GetForChatHub<TOutput>(string api, string path, object key, Dictionary<string, string> headers)
        {
            // Like PostForChatHub, this sends no context headers from
            // SetRequestHeaderAndParameters and uses GetAsync on "path/key" with the caller's
            // headers set on the client.
            return await GetHttpResponse<TOutput, bool?>(HttpMethod.Get, api, $"{path}/{key}", null, false, options: new RequestOptions { Headers = headers });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Session keys read in GetHttpResponse and SetRequestHeaderAndParameters; the user code
        /// key also doubles as the header name that carries the value.
        /// </summary>
        private const string _password = "Password";
        private const string _userAccount = "UserAccount";
        private const string _userCodeSessionName = "UserCode";
        private const string _menuCodeSessionName = "CurrentMenuCode";

        private TimeZoneInfo GetTimeZoneInfo()
        {
            TimeZoneInfo timeZoneInfo;
            try
            {
                var resultOfTimeZone = String.Empty;
                var countryCode = ConfigurationManager.AppSettings["CountryCode"] ?? "EG";
                if (!String.IsNullOrEmpty(countryCode))
                {
                    var source = TzdbDateTimeZoneSource.Default;
                    resultOfTimeZone = source.WindowsMapping.MapZones.First(x => x.Territory == countryCode).WindowsId;
                }
                timeZoneInfo = String.IsNullOrEmpty(resultOfTimeZone) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(resultOfTimeZone);
            }
            catch (Exception ex)
            {
                throw new Exception("Get Time Zone Info", ex);
            }
            return timeZoneInfo;
        }

        /// <summary>
        /// What a call asks besides the usual headers: the current company in the query string, the
        /// session token as Authorization (JWT as Bearer, or as it is with useTokenAuth), a timeout in
        /// minutes or as a wait time, a body that comes as a JSON string, a log entry of a failed call,
        /// and the caller's own headers.
        /// </summary>
        private class RequestOptions
        {
            public bool IsAppendCurrentCompanyQueryString { get; set; }
            public bool IsAppendJWT { get; set; }
            public int? TimeoutInMinute { get; set; }
            public bool IsFixJsonObject { get; set; }
            public bool IsLog { get; set; }
            public bool UseBearerToken { get; set; }
            public bool UseTokenAuth { get; set; }
            public bool EnsureLogEntry { get; set; }
            public TimeSpan? WaitTime { get; set; }
            public Dictionary<string, string> Headers { get; set; }
        }

        /// <summary>
        /// Copies the public flags one-to-one into RequestOptions; Headers stays null here, as only
        /// the chat hub overloads set it.
        /// </summary>
        private static RequestOptions Options(bool isAppendCurrentCompanyQueryString, bool isAppendJWT, int? timeoutInMinute, bool isFixJsonObject, bool isLog, bool useBearerToken, bool useTokenAuth, bool ensureLogEntry, TimeSpan? waitTime)
        {
            return new RequestOptions
            {
                IsAppendCurrentCompanyQueryString = isAppendCurrentCompanyQueryString,
                IsAppendJWT = isAppendJWT,
                TimeoutInMinute = timeoutInMinute,
                IsFixJsonObject = isFixJsonObject,
                IsLog = isLog,
                UseBearerToken = useBearerToken,
                UseTokenAuth = useTokenAuth,
                EnsureLogEntry = ensureLogEntry,
                WaitTime = waitTime
            };
        }

        /// <summary>
        /// Removing first makes the new value replace an existing header rather than add a second
        /// value. Adding without validation lets a bare token, with no scheme, go into
        /// Authorization unparsed.
        /// </summary>
        private static void SetHeader(HttpHeaders headers, string name, string value)
        {
            headers.Remove(name);
            headers.TryAddWithoutValidation(name, value);
        }

        private DateTime GetClientDateTime(DateTime dateTime)
        {
            var timeZone = GetTimeZoneInfo();
            return TimeZoneInfo.ConvertTime(dateTime, timeZone);
        }

        private async Task<Dto.WebApiResponse<TOutput>> GetHttpResponse<TOutput, TInput>(HttpMethod verb, string microServiceUrl, string endPoint, TInput input, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, RequestOptions options = null)
        {
            // Callers that pass no options, such as Post with an object model, get all flags false
            // and no extra headers.
            options = options ?? new RequestOptions();
            // EnsureLogEntry turns on the same logging as IsLog; both write failed statuses and
            // caught exceptions to the daily error file.
            var isLog = options.IsLog || options.EnsureLogEntry;
            HttpClientHandler clientHandler = new HttpClientHandler();;
            // The generator wraps the handler and only takes part when isGetPostManCollectionFile
            // is true; otherwise the client uses its own default handler.
            var postmanGenerator = new PostmanCollectionGenerator(clientHandler, "My API Collection");
            using (var client = isGetPostManCollectionFile ? new HttpClient(postmanGenerator) : new HttpClient())
            {
                try
                {
                    string credentials = null;
                    if (HttpContext.Current?.Session != null)
                    {
                        var user = HttpContext.Current.Session[_userAccount] != null ? HttpContext.Current.Session[_userAccount].ToString() : null;
                        var password = HttpContext.Current.Session[_password] != null ? HttpContext.Current.Session[_password].ToString() : null;
                        credentials = $"{user}:{password}";
                        credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
                    }
                    else if (HttpContext.Current?.Request.Headers["Authorization"] != null)
                    {
                        credentials = HttpContext.Current.Request.Headers["Authorization"].Trim().Substring("Basic ".Length);
                    }

                    // BaseAddress must be set before SetRequestHeaderAndParameters builds its
                    // message from the relative endPoint, and before the Get, Post, Put and Delete
                    // helpers resolve endPoint.
                    client.BaseAddress = new Uri(microServiceUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Sets Connection: close on every request, so the connection is not kept for
                    // reuse; each call also disposes its own client at the end of the using block.
                    client.DefaultRequestHeaders.ConnectionClose = true;
                    // Picks the first timeout given: clientTimeout, then WaitTime, then
                    // TimeoutInMinute, for example 5 gives 5 minutes, and otherwise 100 seconds.
                    client.Timeout = clientTimeout ?? options.WaitTime ?? (options.TimeoutInMinute.HasValue ? TimeSpan.FromMinutes(options.TimeoutInMinute.Value) : TimeSpan.FromSeconds(100));

                    if (options.IsAppendCurrentCompanyQueryString)
                    {
                        // Appends with "&" when the endpoint already has a query, so "orders?x=1"
                        // becomes "orders?x=1&companyCode=C1". With no selected branch the value
                        // is empty, giving "companyCode=".
                        endPoint = $"{endPoint}{(endPoint.Contains("?") ? "&" : "?")}companyCode={DALTATOWeb.Helper.AppBranchProperties.SelectedBranch?.ClientCode}";
                    }

                    // These ServicePointManager settings are process-wide, so they also apply to
                    // other requests in the same application domain. The callback accepts a
                    // certificate only when the validation reports no policy errors.
                    if (microServiceUrl.ToLower().StartsWith("https"))
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        ServicePointManager.ServerCertificateValidationCallback = (senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                    }

                    // Without context headers, request is null, and the POST, PUT and DELETE
                    // branches below fall back to the client helper methods. With them, a current
                    // HttpContext and a selected branch are needed, or the exception lands in the
                    // catch below and the call returns null.
                    var request = isSetRequestHeaderAndParameters ? SetRequestHeaderAndParameters<TOutput, TInput>(verb, microServiceUrl, endPoint, client, credentials) : null;

                    // Caller headers are applied after the context headers, so a header of the
                    // same name, for example Authorization, overrides the value set by
                    // SetRequestHeaderAndParameters.
                    if (options.Headers != null)
                    {
                        foreach (var header in options.Headers)
                        {
                            SetHeader(client.DefaultRequestHeaders, header.Key, header.Value);
                        }
                    }

                    var token = DALTATOWeb.Helper.AppBranchProperties.Token;
                    // Runs last among the header steps, so when the token is non-empty it replaces
                    // any Authorization set by the context headers or by the caller.
                    if ((options.IsAppendJWT || options.UseBearerToken || options.UseTokenAuth) && !string.IsNullOrEmpty(token))
                    {
                        // IsAppendJWT and UseBearerToken both give "Bearer " plus the token;
                        // UseTokenAuth alone sends the token with no scheme.
                        var authorization = options.IsAppendJWT || options.UseBearerToken ? $"Bearer {token}" : token;
                        SetHeader(client.DefaultRequestHeaders, "Authorization", authorization);
                        if (request != null)
                        {
                            SetHeader(request.Headers, "Authorization", authorization);
                        }
                    }
                    // A null input serializes to the JSON text null, so the bodyless overloads
                    // still carry that content whenever it gets attached.
                    var httpContent = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
                    HttpResponseMessage response;

                    // A GET never sends the content and goes through the client, so the request
                    // message built with context headers is not sent; only the client default
                    // headers apply.
                    if (verb == HttpMethod.Get)
                    {
                        response = await client.GetAsync(endPoint);
                    }
                    else if (verb == HttpMethod.Post)
                    {
                        if (isSetRequestHeaderAndParameters)
                        {
                            request.Content = httpContent;
                            response = await client.SendAsync(request);
                        }
                        else
                        {
                            response = await client.PostAsync(endPoint, httpContent);
                        }
                    }
                    else if (verb == HttpMethod.Put)
                    {
                        if (isSetRequestHeaderAndParameters)
                        {
                            request.Content = httpContent;
                            response = await client.SendAsync(request);
                        }
                        else
                        {
                            response = await client.PutAsync(endPoint, httpContent);
                        }
                    }
                    else if (verb == HttpMethod.Delete)
                    {
                        // With context headers, a DELETE also carries the JSON content; without
                        // them, DeleteAsync sends no body.
                        if (isSetRequestHeaderAndParameters)
                        {
                            request.Content = httpContent;
                            response = await client.SendAsync(request);
                        }
                        else
                        {
                            response = await client.DeleteAsync(endPoint);
                        }
                    }
                    else
                    {
                        // Any other verb is thrown here and caught by the outer catch, so the
                        // caller gets null, and a log entry when logging is on.
                        throw new ArgumentOutOfRangeException(nameof(verb), verb, null);
                    }

                    try
                    {
                        // Writes the collection the generator captured to a fixed file path after
                        // the call; any failure in that step is swallowed so it cannot affect the
                        // response.
                        if (isGetPostManCollectionFile)
                        {
                            string postmanCollectionJson = postmanGenerator.GeneratePostmanCollection();
                            File.WriteAllText(@"c:\postman_collection.json", postmanCollectionJson);
                        }
                    }
                    catch (Exception)
                    {
                        //ignored
                    }

                    if (response is null)
                    {
                        return null;
                    }

                    var data = await response.Content.ReadAsStringAsync();
                    // Unwraps a body that arrives as a JSON string literal: the text "{\"a\":1}"
                    // in quotes becomes {"a":1} before it is parsed as TOutput. A body that is
                    // already an object is left alone.
                    if (options.IsFixJsonObject && data.TrimStart().StartsWith("\""))
                    {
                        data = JsonConvert.DeserializeObject<string>(data);
                    }
                    if (isLog && !response.IsSuccessStatusCode)
                    {
                        CreateErrorFileAndWritErro($"{verb} {microServiceUrl}{endPoint} {(int)response.StatusCode} {data}");
                    }
                    // IsSucceded starts from the HTTP status; the body checks below can still turn
                    // it to false.
                    var result = new Dto.WebApiResponse<TOutput>
                    {
                        IsSucceded = response.IsSuccessStatusCode,
                        StatusCode = response.StatusCode
                    };
                    try
                    {
                        // These text markers are checked before any other parsing and override the
                        // HTTP status, so even a 200 whose body holds the unauthorized marker
                        // comes back as unsuccessful, with status 401 and the localized message.
                        if (data.Contains("DALTATO.Exceptions.UnAuthorizedException: UnAuthorizedAccess"))
                        {
                            result.IsSucceded = false;
                            result.StatusCode = HttpStatusCode.Unauthorized;
                            result.Message = ValidationMessageRes.MsgUnauthorizedAccess;
                        }
                        else if (data.Contains("DALTATO.Exceptions.CustomException"))
                        {
                            // For the custom exception marker, the status and message come from
                            // the body's own Status and Title fields rather than the HTTP
                            // response.
                            var errorRes = JsonConvert.DeserializeObject<ErrorResponse>(data);
                            result.IsSucceded = false;
                            result.StatusCode = (HttpStatusCode)errorRes.Status;
                            result.Message = errorRes.Title;
                        }
                        else
                        {
                            // Any parse failure is swallowed here, leaving Response at its default
                            // while the status fields stay set.
                            result.Response = JsonConvert.DeserializeObject<TOutput>(data);
                        }
                    }
                    catch (Exception)
                    {
                        //ignored
                    }

                    // Decided on the real HTTP status, not result.IsSucceded, so a 2xx with an
                    // error marker is returned here as an unsuccessful result.
                    if (response.IsSuccessStatusCode)
                    {
                        return result;
                    }
                    // When isHandleNotSuccessResult is false, a failed status falls through to the
                    // final null, and the caller does not see the status or message.
                    if (isHandleNotSuccessResult)
                    {
                        return HandleNotSuccessResult(throwException, data, result);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from building headers, sending, timeouts or
                    // HandleNotSuccessResult all end here; they are logged only when logging is
                    // on, and the method then returns null.
                    if (isLog)
                    {
                        CreateErrorFileAndWritErro(ex);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tries three error shapes in turn, each one only if the one before throws: a validation
        /// result, an object with a Title, and an HttpError dictionary.
        /// </summary>
        private static Dto.WebApiResponse<TOutput> HandleNotSuccessResult<TOutput>(bool throwException, string data, Dto.WebApiResponse<TOutput> result)
        {
            try
            {
                // If the body lacks Errors, the Select below throws on the null and control moves
                // to the next shape.
                var fluentValidationResult = JsonConvert.DeserializeObject<Dto.FluentValidationResult>(data);
                // Joins every message of every key with "<br/>"; for example Errors {"Name":
                // ["Required", "Too short"], "Age": ["Invalid"]} gives "Required<br/>Too
                // short<br/>Invalid".
                result.Message = string.Join("<br/>", fluentValidationResult.Errors.Select(x => string.Join("<br/>", x.Value)));
                // Keeps one entry per key with that key's messages joined the same way, for
                // example "Name" becomes "Required<br/>Too short".
                result.ErrorData = fluentValidationResult.Errors.ToDictionary(x => x.Key, x => string.Join("<br/>", x.Value)).ToDictionary(pair => pair.Key, pair => pair.Value);
                return result;
            }
            catch (Exception)
            {
                try
                {
                    // Falls through only when parsing or reading Title throws, for example on a
                    // non-JSON body or the JSON text null; a Title that is merely missing returns
                    // the result with a null message.
                    var detailsErrorResult = JsonConvert.DeserializeObject<Dto.ObjectResultResponse>(data);
                    result.Message = detailsErrorResult.Title;
                    return result;
                }
                catch (Exception)
                {
                    // Starts empty so that, if parsing fails, msg.Message is null and the result
                    // is returned unchanged.
                    var msg = new HttpError();
                    try
                    {
                        msg = JsonConvert.DeserializeObject<HttpError>(data);
                    }
                    catch (Exception)
                    {
                        //ignore this exception
                    }

                    if (msg?.Message is null) 
                        return result;

                    // The exception carries the message plus every entry of the error dictionary
                    // in its Data, with duplicate keys skipped.
                    if (throwException)
                    {
                        var ex = new Exception(msg.Message);
                        foreach (var key in msg.Where(item => !ex.Data.Contains(item.Key)))
                        {
                            ex.Data.Add(key.Key, key.Value);
                        }
                        throw ex;
                    }

                    result.Message = msg.Message;
                    result.ErrorData = new Dictionary<string, string>();
                    // Copies each entry once, turning values into text with Convert.ToString;
                    // ErrorData is created fresh, so the duplicate check only guards against
                    // repeated keys within msg.
                    foreach (var key in msg.Where(item => result.ErrorData.All(x => x.Key != item.Key)))
                    {
                        result.ErrorData.Add(key.Key, Convert.ToString(key.Value));
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Adds the same context to the client defaults and to a new request message; the client is
        /// new per call, so the appending Add calls do not pile up across calls.
        /// </summary>
        private HttpRequestMessage SetRequestHeaderAndParameters<TOutput, TInput>(HttpMethod verb,
            string microServiceUrl, string endPoint, HttpClient client, string credentials)
        {
            var request = HttpContext.Current.Request;
            // Uses the remote_addr server variable and falls back to UserHostAddress when it is
            // absent.
            var clientIp = request.ServerVariables["remote_addr"] ?? request.UserHostAddress;
            // Sends "Mobile" for mobile browsers, otherwise the host name of the machine running
            // this code.
            var userName = request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();
            client.DefaultRequestHeaders.Add("dbServer", DALTATOWeb.Helper.AppBranchProperties.BranchServerName);
            client.DefaultRequestHeaders.Add("dbName", DALTATOWeb.Helper.AppBranchProperties.BranchDatabaseName);
            client.DefaultRequestHeaders.Add("logDbName", DALTATOWeb.Helper.AppBranchProperties.BranchLogDatabaseName);
            client.DefaultRequestHeaders.Add("Culture", Thread.CurrentThread.CurrentCulture.Name);
            client.DefaultRequestHeaders.Add("actionBy", DALTATOWeb.Helper.AppBranchProperties.CurrentUserCode.ToString());
            client.DefaultRequestHeaders.Add("countryCode", DALTATOWeb.Helper.AppBranchProperties.BranchCountryCode);
            // The value is "True" only when the stored setting is non-empty and decrypts to text
            // that converts to true; an empty setting gives "False" without decrypting.
            client.DefaultRequestHeaders.Add("HasWhatsAppService", (!string.IsNullOrEmpty(DALTATOWeb.Helper.AppBranchProperties.HasWhatsAppService) && Convert.ToBoolean(EncryptionManager.Decrypt(DALTATOWeb.Helper.AppBranchProperties.HasWhatsAppService))).ToString());
            client.DefaultRequestHeaders.Add("ipAddress", clientIp);
            client.DefaultRequestHeaders.Add("winUserName", userName);
            // A missing session or session value sends "0".
            client.DefaultRequestHeaders.Add("_menuCodeSessionName", HttpContext.Current.Session?[_menuCodeSessionName]?.ToString() ?? "0");
            client.DefaultRequestHeaders.Add("AuditingDataEnabled", DALTATOWeb.Helper.AppBranchProperties.AuditingDataEnabled);
            // Dereferences SelectedBranch with no null check; a missing branch throws here and the
            // call ends as null in GetHttpResponse.
            client.DefaultRequestHeaders.Add("BranchId", DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.BranchId.GetValueOrDefault().ToString());
            client.DefaultRequestHeaders.Add("ClientCode", DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.ClientCode.ToString());
            client.DefaultRequestHeaders.Add("IsSendMail", DALTATOWeb.Helper.AppBranchProperties.IsSendMail.ToString());
            client.DefaultRequestHeaders.Add("IsGeneralPassword", DALTATOWeb.Helper.AppBranchProperties.IsGeneralPassword.ToString());
            if (HeaderData != null)
            {
                client.DefaultRequestHeaders.Add("RequestTypeCode", HeaderData.RequestTypeCode.ToString());
            }

            // Sends the raw token with no scheme; GetHttpResponse may later replace it with a
            // Bearer form through SetHeader.
            if (!string.IsNullOrEmpty(DALTATOWeb.Helper.AppBranchProperties.Token))
            {
                client.DefaultRequestHeaders.Add("Authorization", DALTATOWeb.Helper.AppBranchProperties.Token);
            }

            // The relative endpoint, query string included, is resolved against the client
            // BaseAddress when sent.
            var messageRequest = new HttpRequestMessage(verb, endPoint);
            messageRequest.Headers.Add("ipAddress", clientIp);
            messageRequest.Headers.Add("winUserName", userName);
            messageRequest.Headers.Add(_userCodeSessionName, HttpContext.Current.Session?[_userCodeSessionName]?.ToString() ?? "0");
            // ToLongDateString gives only the date, in the current culture's long format, and it
            // is the UTC date.
            messageRequest.Headers.Add("ClientDateTime", DateTime.UtcNow.ToLongDateString());
            messageRequest.Headers.Add("dbServer", DALTATOWeb.Helper.AppBranchProperties.BranchServerName);
            messageRequest.Headers.Add("dbName", DALTATOWeb.Helper.AppBranchProperties.BranchDatabaseName);
            messageRequest.Headers.Add("logDbName", DALTATOWeb.Helper.AppBranchProperties.BranchLogDatabaseName);
            messageRequest.Headers.Add("Culture", Thread.CurrentThread.CurrentCulture.Name);
            messageRequest.Headers.Add("actionBy", DALTATOWeb.Helper.AppBranchProperties.CurrentUserCode.ToString());
            messageRequest.Headers.Add("countryCode", DALTATOWeb.Helper.AppBranchProperties.BranchCountryCode);
            messageRequest.Headers.Add("HasWhatsAppService", (!string.IsNullOrEmpty(DALTATOWeb.Helper.AppBranchProperties.HasWhatsAppService) && Convert.ToBoolean(EncryptionManager.Decrypt(DALTATOWeb.Helper.AppBranchProperties.HasWhatsAppService))).ToString());

            messageRequest.Headers.Add("winUserName", userName);
            messageRequest.Headers.Add("_menuCodeSessionName", HttpContext.Current.Session?[_menuCodeSessionName]?.ToString() ?? "0");
            messageRequest.Headers.Add("AuditingDataEnabled", DALTATOWeb.Helper.AppBranchProperties.AuditingDataEnabled);
            messageRequest.Headers.Add("BranchId", DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.BranchId.GetValueOrDefault().ToString());
            messageRequest.Headers.Add("ClientCode", DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.ClientCode.ToString());
            messageRequest.Headers.Add("IsSendMail", DALTATOWeb.Helper.AppBranchProperties.IsSendMail.ToString());
            messageRequest.Headers.Add("IsGeneralPassword", DALTATOWeb.Helper.AppBranchProperties.IsGeneralPassword.ToString());
            if (HeaderData != null)
            {
                messageRequest.Headers.Add("RequestTypeCode", HeaderData.RequestTypeCode.ToString());
            }

            if (!string.IsNullOrEmpty(DALTATOWeb.Helper.AppBranchProperties.Token))
            {
                messageRequest.Headers.Add("Authorization", DALTATOWeb.Helper.AppBranchProperties.Token);
            }

            return messageRequest;
        }

        /// <summary>
        /// Appends to a per-day file named "Error" plus the local date as yyyy-MM-dd with ".txt",
        /// in the application base directory, creating it on the first write of the day.
        /// </summary>
        private static void CreateErrorFileAndWritErro(Exception ex)
        {
            var filename = "\\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + filename))
            {
                var sw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + filename);
                // The local time follows the exception text with no separator between them, and
                // each entry is framed by line breaks.
                sw.Write("\r\n" + ex + DateTime.Now + "\r\n");
                sw.Close();
            }
            else
            {
                var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + filename, true);
                sw.Write("\r\n" + ex + DateTime.Now + "\r\n");
                sw.Close();
            }
        }

        /// <summary>
        /// Same file and format as the exception overload; GetHttpResponse uses it for
        /// failed-status lines built from the verb, URL, status and body.
        /// </summary>
        private static void CreateErrorFileAndWritErro(string ex)
        {
            var filename = "\\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + filename))
            {
                var sw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + filename);
                sw.Write("\r\n" + ex + DateTime.Now + "\r\n");
                sw.Close();
            }
            else
            {
                var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + filename, true);
                sw.Write("\r\n" + ex + DateTime.Now + "\r\n");
                sw.Close();
            }
        }
        #endregion
    }
}
