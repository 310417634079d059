/*
 * Registers the WorkFlow area's routes, with Web API controllers under
 * WorkFlow/api/{controller}/{id} and MVC controllers under WorkFlow/{controller}/{action}/{id},
 * where the action defaults to Index.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow
{
    public class WorkFlowAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "WorkFlow";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Mapped first so that WorkFlow/api URLs reach the API route before the MVC pattern
            // can match them.
            context.Routes.MapHttpRoute(
                name: "WorkFlow_DefaultApi",
                routeTemplate: "WorkFlow/api/{controller}/{id}",
                defaults: new { id = System.Web.Http.RouteParameter.Optional }
            );

            context.MapRoute(
                "WorkFlow_default",
                "WorkFlow/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
