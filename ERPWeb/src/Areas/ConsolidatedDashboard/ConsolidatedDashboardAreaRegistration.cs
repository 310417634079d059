/*
 * Registers the ConsolidatedDashboard MVC area with one route,
 * ConsolidatedDashboard/{controller}/{action}/{id}, where action defaults to Index and id may be
 * left out, so a URL such as ConsolidatedDashboard/Branch reaches BranchController.Index.
 */
#region

using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.ConsolidatedDashboard
{
    public class ConsolidatedDashboardAreaRegistration : AreaRegistration
    {
        #region Properties

        public override string AreaName
        {
            get { return "ConsolidatedDashboard"; }
        }

        #endregion

        #region Methods

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "ConsolidatedDashboard_default",
                "ConsolidatedDashboard/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }

        #endregion
    }
}
