using System.Collections.Generic;
using System.Net;

namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// What a call to a back end gives back: whether it succeeded, its HTTP status, the deserialized
    /// body and, when it failed, the message and the per-field errors the back end reported.
    /// </summary>
    public class WebApiResponse<T>
    {
        public bool IsSucceded { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
        public T Response { get; set; }
        public Dictionary<string, string> ErrorData { get; set; }
    }
}
