/*
 * Registers the MVC area named Personal and maps its default route.
 */
using System.Web.Mvc;


namespace ERPWeb.Areas.Personal
{
    public class PersonalAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Personal";
            }
        }


        public override void RegisterArea(AreaRegistrationContext context)
        {
            // No default controller is given, so a URL must name one. The action falls back to
            // Index, and the id may be omitted.
            context.MapRoute(
                "Personal_default",
                "Personal/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
