/*
 * Registers the General MVC area so that URLs of the form General/{controller}/{action}/{id} are
 * routed to its controllers.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.General
{
    public class GeneralAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "General";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Action defaults to Index and id may be left out, but controller has no default and
            // must appear in the URL.
            context.MapRoute(
                "General_default",
                "General/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
