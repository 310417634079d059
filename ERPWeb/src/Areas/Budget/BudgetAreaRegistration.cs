/*
 * Registers the Budget area's routes: a Web API route under Budget/api and a conventional MVC
 * route whose action defaults to Index.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ERPWeb.Areas.Budget
{
    public class BudgetAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Budget";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Registered before the MVC route so Budget/api/... URLs reach Web API controllers
            // instead of matching the MVC pattern with api as the controller name.
            context.Routes.MapHttpRoute(
                "Budget_DefaultApi",
                "Budget/api/{controller}/{id}",
                new { id = RouteParameter.Optional });

            context.MapRoute(
                "Budget_default",
                "Budget/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
