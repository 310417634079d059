/*
 * Registers an MVC area named PMS whose one route maps PMS/{controller}/{action}/{id} to its
 * controllers.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS
{
    public class PMSAreaRegistration : AreaRegistration 
    {
        public override string AreaName
        {
            get 
            {
                return "PMS";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // No controller default: PMS/Objective runs Index, while bare PMS does not match.
            context.MapRoute(
                "PMS",
                "PMS/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
