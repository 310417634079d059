/*
 * Shows the PMS report search page through Index, which returns its default view under privilege
 * ID 26154.
 */
using System.Web.Mvc;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class ReportSearchController : BaseController
    {
        // GET: Report Search
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26154 })]
        [Audit] //Dot Remove
        public ActionResult Index()
        {
            return View();
        }
    }
}
