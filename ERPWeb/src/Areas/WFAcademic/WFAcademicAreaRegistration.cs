/*
 * Registers the WFAcademic area's routes: a Web API route first, then the MVC route.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic
{
    public class WFAcademicAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "WFAcademic";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.Routes.MapHttpRoute(
                name: "WFAcademic_DefaultApi",
                routeTemplate: "WFAcademic/api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );


            // Requests outside WFAcademic/api fall to this route; WFAcademic/AuthorOrder, for
            // example, reaches AuthorOrderController.Index with no id.
            context.MapRoute(
                "WFAcademic_default",
                "WFAcademic/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
