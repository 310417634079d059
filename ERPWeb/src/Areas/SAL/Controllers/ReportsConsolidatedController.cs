/*
 * Shows the consolidated reports page, with no data loaded here, to users holding the consolidated
 * dashboard list privilege, and audits each call.
 */
using ERPWeb.Controllers;
using Models.Base;
using Models.Security;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class ReportsConsolidatedController : BaseController
    {
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.PI_DislikesConsolidatedDashboard_List })]
        [Audit]
        // GET: SAL/ReportsConsolidated
        public ActionResult Index()
        {
            return View();
        }
    }
}
