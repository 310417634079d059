/*
 * Returns the default view for the change employee tracks page from an audited Index action.
 */
using System.Web.Mvc;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeEmployeeTracksController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
    }
}
