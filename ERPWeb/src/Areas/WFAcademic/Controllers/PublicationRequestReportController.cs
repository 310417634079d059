/*
 * Opens the publication request report page only for users holding privilege 15305; anyone else
 * gets the unauthorized view.
 */
using ERPWeb.Controllers;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class PublicationRequestReportController : BaseController
    {
        #region Privilege

        public const int Privilege = 15305;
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
