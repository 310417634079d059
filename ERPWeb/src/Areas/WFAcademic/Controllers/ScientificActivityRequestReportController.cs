/*
 * Shows the scientific activity request report page to holders of privilege 15326 and the
 * unauthorized view to everyone else.
 */
using ERPWeb.Controllers;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ScientificActivityRequestReportController : BaseController
    {
        #region Privilege

        public const int Privilege = 15326;
        #endregion
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(Privilege))
                return View(UnAuthorized);
            return View();
        }



    }
}
