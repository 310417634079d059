/*
 * Registers the SAL MVC area and maps its single default route.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL
{
    public class SALAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "SAL";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A controller segment is required: SAL/X/Edit/5 reaches X.Edit with id 5, and SAL/X
            // alone reaches X.Index.
            context.MapRoute(
                "SAL_default",
                "SAL/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
