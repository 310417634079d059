/*
 * Guards non-GET requests against cross-site forgery by checking an anti-forgery token from a
 * request header, a form field or the request parameters against the anti-forgery cookie. Because
 * it is an authorization filter, it runs before the action, and setting a result here stops the
 * action from running.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace ERPWeb.App_Start
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ValidateHeaderAntiForgeryToken : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null)
            {
                throw new ArgumentNullException("filterContext");
            }

            HttpContextBase httpContext = filterContext.HttpContext;

            // GET requests return with no result set, so the action runs without any token check.
            if (httpContext.Request.HttpMethod == "GET")
            {
                return;
            }
            // When none of the three sources holds a token, the BadRequest result is set here.
            // Execution still enters the try block, but no branch there matches, so this result
            // stands.
            if (httpContext.Request.Headers["__RequestVerificationToken"] == null && httpContext.Request.Form["__RequestVerificationToken"] == null && httpContext.Request.Params["ParamVerificationToken"] == null)
            {
                filterContext.Result =  new HttpStatusCodeResult(HttpStatusCode.BadRequest, "anti-forgery token not exist");
            }
            try
            {
                // Sources are tried in the order header, form field, then Params, and only the
                // first one present is validated. If the cookie is absent, the ?. operator passes
                // null as the cookie token.
                if (httpContext.Request.Headers["__RequestVerificationToken"] != null)
                {
                    AntiForgery.Validate(httpContext.Request.Cookies[AntiForgeryConfig.CookieName]?.Value, httpContext.Request.Headers["__RequestVerificationToken"]);
                }
                else if (httpContext.Request.Form["__RequestVerificationToken"] != null)
                {
                    AntiForgery.Validate(httpContext.Request.Cookies[AntiForgeryConfig.CookieName]?.Value, httpContext.Request.Form["__RequestVerificationToken"]);
                }
                else if (httpContext.Request.Params["ParamVerificationToken"] != null)
                {
                    AntiForgery.Validate(httpContext.Request.Cookies[AntiForgeryConfig.CookieName]?.Value, httpContext.Request.Params["ParamVerificationToken"].ToString());
                }
              

            }
            catch (Exception ex)
            {
                // Any exception thrown by Validate, such as a token that does not match the
                // cookie, becomes a 400 result, and the action is skipped.
                filterContext.Result =new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Invalid anti-forgery token");                
            }
        }
    }
}
