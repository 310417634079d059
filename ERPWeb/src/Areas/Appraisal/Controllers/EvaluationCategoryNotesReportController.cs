/*
 * Guards the evaluation category notes report page: only users holding the
 * EvaluationCategoryNotesReport authorization get the view, and all others get the UnAuthorized
 * view.
 */
using System.Web.Mvc;
using ERPWeb.Controllers;
using BLL.Appraisal;
using Models.Appraisal;


namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class EvaluationCategoryNotesReportController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int) SystemTools.SystemFormEnum.EvaluationCategoryNotesReport))
                return View(UnAuthorized);
            return View();
        }
    }
}
