using System.Web.Mvc;

namespace ERPWeb.Areas.NotificationService
{
    /// <summary>
    /// Registers the "NotificationService" area (notification templates and their kinds, employee
    /// groups, payslip and vacation-balance mailings, the sent-notifications log and the service's
    /// settings) so its URLs route to its controllers.
    /// </summary>
    public class NotificationServiceAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "NotificationService";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The action defaults to Index and id is optional. The controller has no default and
            // must be in the URL.
            context.MapRoute(
                "NotificationService_default",
                "NotificationService/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
