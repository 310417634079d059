using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;

namespace ERPWeb
{
    /// <summary>
    /// Binds one action parameter from a JSON request body with Json.NET, so long lists are not
    /// cut by the MVC JSON value provider. The body is either the value itself or an object that
    /// holds it under the parameter's name; the other parameters stay with the normal binding.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class JsonFilterAttribute : ActionFilterAttribute
    {
        public string Param { get; set; }

        public Type JsonDataType { get; set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            if (request.ContentType != null && request.ContentType.Contains("application/json"))
            {
                string inputContent;
                // The value provider may already have read the stream.
                request.InputStream.Position = 0;
                using (var sr = new StreamReader(request.InputStream, System.Text.Encoding.UTF8, true, 1024, leaveOpen: true))
                {
                    inputContent = sr.ReadToEnd();
                }
                if (!string.IsNullOrWhiteSpace(inputContent))
                {
                    JToken token = JToken.Parse(inputContent);
                    if (token is JObject body)
                    {
                        var property = body.Properties().FirstOrDefault(p => string.Equals(p.Name, Param, StringComparison.OrdinalIgnoreCase));
                        if (property != null)
                        {
                            token = property.Value;
                        }
                    }
                    filterContext.ActionParameters[Param] = token.ToObject(JsonDataType);
                }
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
