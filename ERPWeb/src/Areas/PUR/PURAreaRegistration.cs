/*
 * Registers the PUR MVC area and its single route.
 */
#region Using Directives

using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.PUR
{
    public class PURAreaRegistration : AreaRegistration 
    {
        #region Overrides

        public override string AreaName 
        {
            get 
            {
                return "PUR";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // URLs take the form PUR/{controller}/{action}/{id}. With no action Index is used and
            // id may be omitted, so PUR/X maps to X's Index.
            context.MapRoute(
                "PUR_default",
                "PUR/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }

        #endregion
    }
}
