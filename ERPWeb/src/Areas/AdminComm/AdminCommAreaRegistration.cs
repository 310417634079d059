/*
 * Registers the AdminComm MVC area, so URLs starting with AdminComm reach this area's controllers.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm
{
    public class AdminCommAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "AdminComm";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // No controller default exists, so a URL must name one. For example,
            // AdminComm/Decision resolves to the Decision controller's Index action.
            context.MapRoute(
                "AdminComm_default",
                "AdminComm/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
