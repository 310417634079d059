/*
 * Registers the Archive MVC area so URLs of the form Archive/{controller}/{action}/{id} reach its
 * controllers, with the action defaulting to Index and id optional.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Archive
{
    public class ArchiveAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Archive";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Archive_default",
                "Archive/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
