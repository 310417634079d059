using System.Web.Mvc;

namespace ERPWeb.Areas.Systems
{
    /// <summary>
    /// Registers the "Systems" area so its URLs route to its controllers.
    /// </summary>
    public class SystemsAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Systems";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The action defaults to Index and id is optional. The controller has no default and
            // must be in the URL.
            context.MapRoute(
                "Systems_default",
                "Systems/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
