/*
 * Registers the Payroll MVC area so URLs shaped Payroll/{controller}/{action}/{id} reach its
 * controllers, with action defaulting to Index and id optional.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll
{
    public class PayrollAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Payroll";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Payroll_default",
                "Payroll/{controller}/{action}/{id}",new { action = "Index", id= UrlParameter.Optional }
            );
        }
    }
}
