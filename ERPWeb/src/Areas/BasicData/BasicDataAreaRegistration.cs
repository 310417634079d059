/*
 * Registers the BasicData MVC area, so URLs shaped BasicData/{controller}/{action}/{id} reach this
 * area's controllers, with Index as the default action and id optional.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData
{
    public class BasicDataAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "BasicData";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "BasicData_default",
                "BasicData/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
