/*
 * Sets up the app's URL routing and supplies two post-login landing paths. Each path is read from
 * appSettings and falls back to a hard-coded default.
 */
using System.Configuration;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace ERPWeb
{
    public class RouteConfig
    {
        public static string DefaultRedirectPage
        {
            get
            {
                // A missing or empty setting falls back to ~/Home.
                string strDefaultAfterLoginPath = ConfigurationManager.AppSettings["DefaultRedirectPage"];
                if (!string.IsNullOrEmpty(strDefaultAfterLoginPath))
                    return strDefaultAfterLoginPath;

                return "~/Home";
            }
        }

        public static string DefaultForeignerRedirectPage
        {
            get
            {
                string strDefaultAfterLoginPath = ConfigurationManager.AppSettings["DefaultForeignerRedirectPage"];
                if (!string.IsNullOrEmpty(strDefaultAfterLoginPath))
                    return strDefaultAfterLoginPath;

                return "~/Recruitment/JobSearch";
            }
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // The ignore rules come first, so .axd requests and URLs containing
            // CrystalImageHandler never reach MVC.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("{*allaspx}", new { allaspx = @".*(CrystalImageHandler).*" });

            // Api Routing
            routes.MapHttpRoute(name: "DefaultApi", routeTemplate: "api/{controller}/{id}", defaults: new { id = RouteParameter.Optional });
            // The api/ route is registered ahead of this catch-all. A bare / resolves to
            // Home/Index.
            routes.MapRoute(name: "Default", url: "{controller}/{action}/{id}", defaults: new { controller = "Home",action = "Index", id = UrlParameter.Optional });
        }
    }
}
