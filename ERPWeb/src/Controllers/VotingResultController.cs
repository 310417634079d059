/*
 * Serves the voting result page and the grid data behind it, both gated on permission code 1086.
 */
using ERPWeb.Helper;
using Models.Base;
using System;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Common;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class VotingResultController : BaseController
    {
        [Audit]
        // GET: VotingResult
        public ActionResult Index()
        {
            if (!CheckAuthorization(1086)) return View(UnAuthorized);
            ViewBag.Months = CommonHelper.GetMonths();
            return View();
        }

        public ActionResult VotingResult_Read([DataSourceRequest] DataSourceRequest request, IdealEmployeeSearch searchModel)
        {
            if (!CheckAuthorization(1086)) return View(UnAuthorized);
            VotingCandidateRepository repo = new VotingCandidateRepository(ConnectionString, CurrentLanguage);
            // Replaces any user id sent by the client with the signed-in user's code, so the
            // search always runs for that user.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // ToDataSourceResult applies the grid's paging, sorting and filtering from the
            // request; AllowGet lets the grid read over GET.
            return Json(repo.GetVotingResultDetails(searchModel).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
