/*
 * Registers the GenerlLedger MVC area and its single route.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger
{
    public class GenerlLedgerAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "GenerlLedger";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // No default controller is given, so a URL must name one; the id segment may be left
            // off.
            context.MapRoute(
                "GenerlLedger_default",
                "GenerlLedger/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
