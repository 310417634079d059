/*
 * Registers the Housing area's route, so a URL such as Housing/ChangeEmployeesHousing reaches that
 * controller's Index action, with id optional.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Housing
{
    public class HousingAreaRegistration : AreaRegistration
    {
        public override string AreaName => "Housing";

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "Housing_default",
                "Housing/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
