/*
 * Declares the calls to the REST back ends. The Post, Put, Delete and Get overloads differ in
 * whether they take a body, a single key, a dictionary of keys or a dictionary of parameters, and
 * two chat-hub calls take their headers as a dictionary. Most overloads share one tail of optional
 * settings, and the HeaderData property carries the values sent beside the session's. C# overload
 * resolution picks among them, so the static type of the third or fourth argument decides which
 * overload runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;

namespace DALTATO.Integration
{
    /// <summary>
    /// Calls to the REST back ends: the address of the back end (api), the path under it, a body, a key
    /// appended to the path or parameters for the query string, and what to do about headers, failures
    /// and timeouts. Every call answers with a WebApiResponse, or null when the call itself failed.
    /// </summary>
    public interface IIntegrationManager
    {
        /// <summary>
        /// HeaderData is a settable property and not a parameter of any call, so it is set before
        /// the calls it should go with.
        /// </summary>
        HeaderData HeaderData { get; set; }

        /// <summary>
        /// In the shared tail, isSetRequestHeaderAndParameters and isHandleNotSuccessResult default
        /// to true, every other flag defaults to false, and clientTimeout, timeoutInMinute and
        /// waitTime default to null. Most callers therefore pass only api, path and model. A bool
        /// fourth argument binds to isSetRequestHeaderAndParameters here, while a
        /// Dictionary&lt;string, object&gt; fourth argument picks the keys overload below.
        /// </summary>
        Task<WebApiResponse<TOutput>> Post<TInput, TOutput>(string api, string path, TInput model, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        Task<WebApiResponse<TOutput>> Post<TInput, TOutput>(string api, string path, TInput model, Dictionary<string, object> keys, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        /// <summary>
        /// Take a call with one type argument and a Dictionary&lt;string, object&gt; as third
        /// argument. This overload beats Post&lt;TOutput&gt;(api, path, object model), because the
        /// identity conversion to Dictionary is better than the conversion to object. A dictionary
        /// meant as the body must be typed as object to reach that overload.
        /// </summary>
        Task<WebApiResponse<TOutput>> Post<TOutput>(string api, string path, Dictionary<string, object> pathParams, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        /// <summary>
        /// This overload has no settings tail, so a caller who needs any flag or timeout uses one
        /// of the overloads above.
        /// </summary>
        Task<WebApiResponse<TOutput>> Post<TOutput>(string api, string path, object model);

        Task<WebApiResponse<TOutput>> PostForChatHub<TInput, TOutput>(string api, string path, TInput model, Dictionary<string, string> headers);

        /// <summary>
        /// A bool fourth argument never lands in key. Put(api, path, model, false) binds to the
        /// overload below, whose fourth parameter is the bool isSetRequestHeaderAndParameters. An
        /// int such as 5 comes here, boxed as the key.
        /// </summary>
        Task<WebApiResponse<TOutput>> Put<TInput, TOutput>(string api, string path, TInput model, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        Task<WebApiResponse<TOutput>> Put<TInput, TOutput>(string api, string path, TInput model, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        Task<WebApiResponse<TOutput>> Delete<TOutput>(string api, string path, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        /// <summary>
        /// A Dictionary&lt;string, object&gt; picks this overload over the object-key one above,
        /// because it is the more specific match.
        /// </summary>
        Task<WebApiResponse<TOutput>> Delete<TOutput>(string api, string path, Dictionary<string, object> keys, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        Task<WebApiResponse<TOutput>> Get<TOutput>(string api, string path, object key, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        /// <summary>
        /// Get(api, path) with no third argument binds here, because every other Get overload needs
        /// one.
        /// </summary>
        Task<WebApiResponse<TOutput>> Get<TOutput>(string api, string path, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        /// <summary>
        /// A Dictionary&lt;string, object&gt; binds here, not to the IDictionary overload below. To
        /// reach that overload the argument's static type must be IDictionary&lt;string,
        /// object&gt;, which then beats the object-key overload.
        /// </summary>
        Task<WebApiResponse<TOutput>> Get<TOutput>(string api, string path, Dictionary<string, object> parameters, bool isSetRequestHeaderAndParameters = true, bool isHandleNotSuccessResult = true, bool throwException = false, TimeSpan? clientTimeout = null, bool isGetPostManCollectionFile = false, bool isAppendCurrentCompanyQueryString = false, bool isAppendJWT = false, int? timeoutInMinute = null, bool isFixJsonObject = false, bool isLog = false, bool useBearerToken = false, bool useTokenAuth = false, bool ensureLogEntry = false, TimeSpan? waitTime = null);

        Task<WebApiResponse<TOutput>> Get<TOutput>(string api, string path, IDictionary<string, object> pathParams);

        Task<WebApiResponse<TOutput>> GetForChatHub<TOutput>(string api, string path, object key, Dictionary<string, string> headers);
    }
}
