/*
 * Registers the "Appraisal" MVC area with two routes: a Web API route under "Appraisal/api/" and a
 * conventional controller/action route that defaults to Index.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal
{
    public class AppraisalAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Appraisal";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The API route is mapped first, so "Appraisal/api/..." URLs match it before the MVC
            // route can read "api" as a controller name.
            context.Routes.MapHttpRoute(
                name: $"{AreaName}_DefaultApi",
                routeTemplate: $"{AreaName}/api/{{controller}}/{{id}}",
                defaults: new { id = RouteParameter.Optional }
            );

            context.MapRoute(
                $"{AreaName}_default",
                $"{AreaName}/{{controller}}/{{action}}/{{id}}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
