using System.Web;
using System.Web.Mvc;

namespace ERPWeb
{
    /// <summary>
    /// Lets a request through only while an applicant (foreigner user) is signed in, i.e. while
    /// ForeignerLoginController has put the ForeignerLoggedUser in the session; otherwise it sends
    /// the browser to ForeignerLogin/RedirectToLogin.
    /// </summary>
    public class MyAuthorizeForeignerAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            return httpContext.Session?["ForeignerLoggedUser"] != null;
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary
            {
                { "area", "" },
                { "controller", "ForeignerLogin" },
                { "action", "RedirectToLogin" }
            });
        }
    }
}
