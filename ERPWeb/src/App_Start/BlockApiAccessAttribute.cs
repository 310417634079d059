using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.App_Start
{
	public class BlockApiAccessAttribute : ActionFilterAttribute
	{
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The notifywebusers action is exempt from this filter, so calls to it may come from
            // any client.
            if (filterContext.ActionDescriptor.ActionName.ToLower() == "notifywebusers")
            {
                return;
            }

            HttpRequestBase request = filterContext.HttpContext.Request;
            // Reading the header this way throws when no User-Agent header is sent, so a request
            // without one fails here rather than being blocked with a 403.
            string userAgent = filterContext.HttpContext.Request.Headers["User-Agent"].ToString().ToLowerInvariant();

            // Check if the request is from common API tools (like Postman)
            string toolType = DetectApiTool(userAgent);

            // Check for common headers sent by Postman - expanded to include more nuanced checks
            if (request.Headers["Postman-Token"] != null ||
                request.Headers["User-Agent"]?.Contains("Postman") == true || request.Headers["X-Postman-Interceptor"] != null || !string.IsNullOrEmpty(toolType))
            {
                // Setting Result short-circuits the action; the 403 status is set on the response
                // as well, so the client sees both the status and the JSON body.
                filterContext.Result = new JsonResult
                {
                    Data = new g<bool, string>(false," not allowed to access system."),
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };

                filterContext.HttpContext.Response.StatusCode = 403;
                filterContext.HttpContext.Response.StatusDescription = "Forbidden";
                filterContext.HttpContext.Response.TrySkipIisCustomErrors = true; // Ensure response is not modified by IIS
            }

            // Matched on header names only, regardless of value; any browser request that happens
            // to carry one of these headers is also rejected.
            foreach (var item in ToolHeaderLst)
            {
                if (request.Headers[item] != null)
                {
                    filterContext.Result = new JsonResult
                    {
                        Data = new g<bool,string>(false," not allowed to access system."),
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet
                    };

                    filterContext.HttpContext.Response.StatusCode = 403;
                    filterContext.HttpContext.Response.StatusDescription = "Forbidden";
                    filterContext.HttpContext.Response.TrySkipIisCustomErrors = true; // Ensure response is not modified by IIS
                }
            }
         
            // Execution still reaches the base call after a block, but because Result is already
            // set the action itself does not run.
            base.OnActionExecuting(filterContext);
        }

        // Common API tools and their user-agent patterns
        private static readonly string[] CommonApiTools = new[]
        {
            // API clients
            "postman",
            "insomnia",
            "curl",
            "wget",
            "python-requests",
            "python-urllib",
            "apache-httpclient",
            "rest-client",

            // API documentation/testing tools
            "swagger",
            "jmeter",
            "soapui",
            "fiddler",
            "charles",

            // Other common API testing/scraping tools
            "katalon",
            "selenium",
            "apachebench",
            "loadrunner"
        };

      
        private static readonly string[] ToolHeaderLst = new[]
        {
            // Postman
            "Postman-Token",
            "X-Postman-Signature",
            "X-Postman-Track",

            // Insomnia
            "X-Insomnia-Plugin",
            "X-Insomnia-Cookie",

            // JMeter
            "X-JMeter",
            "JMeter-Cookie",

            // SoapUI
            "X-SOAPUI-Version",
            "SOAPUI-Transaction",

            // Swagger/OpenAPI
            "X-Swagger-Token",
            "Swagger-API-Key",

            // Katalon
            "X-Katalon-Recorder",
            "X-Katalon-Test",

            // Fiddler
            "X-Fiddler",
            "X-RequestOrigin",


        };

        /// <summary>
        /// Attempts to detect if a request is coming from a known API testing tool
        /// </summary>
        private string DetectApiTool(string userAgent)
        {

            // Matching is done on the lowercased User-Agent, so every entry in CommonApiTools must
            // be lowercase or it will never match.
            if (userAgent.Contains("curl") ||
                System.Text.RegularExpressions.Regex.IsMatch(userAgent, @"curl/\d+"))
            {
                return "curl";
            }
            // Check against our list of known tools
            foreach (var tool in CommonApiTools)
            {
                // This is a substring match, so, for example, a User-Agent containing "charles"
                // anywhere is treated as the Charles tool.
                if (userAgent.Contains(tool))
                {
                    return tool;
                }
            }

           
            // Check for electron-based applications (like Insomnia)
            if (Regex.IsMatch(userAgent, "mozilla.*chrome.*safari") && userAgent.Contains("electron"))
            {
                return "insomnia";
            }

            return null;
        }
    }
 
}
