using System.Web.Mvc;

namespace ERPWeb.App_Start
{
    /// <summary>
    /// Puts the controller and action route values into the letter case the code declares, whatever case the URL
    /// used, so that views are found on a case-sensitive file system.
    /// </summary>
    public class RouteValueCaseFilter : IActionFilter
    {
        public void OnActionExecuting(ActionExecutingContext filterContext)
        {
            filterContext.RouteData.Values["controller"] = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            filterContext.RouteData.Values["action"] = filterContext.ActionDescriptor.ActionName;
        }

        public void OnActionExecuted(ActionExecutedContext filterContext)
        {
        }
    }
}
