/*
 * Shows the research profile report page when the current user holds privilege 15303, and the
 * unauthorized view otherwise.
 */
using ERPWeb.Controllers;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow.ApiDto;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ResearchProfileReportController : BaseController
    {
        #region Privilege
        public const int Privilege = 15303;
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
