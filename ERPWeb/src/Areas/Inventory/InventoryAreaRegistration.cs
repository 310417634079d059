/*
 * Registers the Inventory MVC area with one default route, Inventory/{controller}/{action}/{id},
 * where the action defaults to Index and the id is optional.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory
{
    public class InventoryAreaRegistration : AreaRegistration
    {
        public override string AreaName => "Inventory";

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "Inventory_default",
                "Inventory/{controller}/{action}/{id}",
                new {action = "Index", id = UrlParameter.Optional}
            );
        }
    }
}
