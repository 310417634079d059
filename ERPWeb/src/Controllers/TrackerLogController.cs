/*
 * Renders the tracker log page with no data or authorization check of its own.
 */
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class TrackerLogController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
    }
}
