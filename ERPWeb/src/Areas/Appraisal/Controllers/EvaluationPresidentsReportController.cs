/*
 * Guards the evaluation presidents report page with the EvaluationPresidentsReport authorization.
 * Unauthorized users get the UnAuthorized view, and authorized ones get the report view with no
 * model.
 */
using System.Web.Mvc;
using BLL.Appraisal;
using Models.Appraisal;
using DALTATOWeb.Helper;
using Kendo.Mvc.UI;
using Domain.Appraisal.DomainModels;
using Models.Appraisal.Resources;
using ERPWeb.Controllers;


namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class EvaluationPresidentsReportController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EvaluationPresidentsReport))
                return View(UnAuthorized);
            return View();
        }
    }
}
