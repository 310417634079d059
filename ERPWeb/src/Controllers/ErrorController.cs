/*
 * Renders error pages: Error passes its message to the view through ViewBag, while NotFound and
 * Index render their views unchanged.
 */
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class ErrorController : BaseController
    {
        public ActionResult Error(string message)
        {
            ViewBag.ErrorMessage = message;
            return View();
        }

        public ActionResult NotFound()
        {
            return View();
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }
    }
}
