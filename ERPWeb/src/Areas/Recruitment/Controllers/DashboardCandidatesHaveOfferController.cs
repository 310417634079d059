/*
 * Shows a dashboard drill-down of candidates who have a job offer, for one field and optionally
 * one recruitment job. Both actions check CheckAuthorization(7035) themselves, since neither
 * carries the authorization filter attribute. Index stores the filter values for the view, and the
 * grid read returns the service's full list with Kendo paging and sorting applied in memory.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class DashboardCandidatesHaveOfferController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public DashboardCandidatesHaveOfferController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [Audit]
        public ActionResult Index(int fieldCode, int? recruitJobCode)
        {
            // The same permission check is repeated in the read action, so calling the grid
            // endpoint directly is also checked.
            if (!CheckAuthorization(7035))
            {
                return View(UnAuthorized);
            }
            ViewBag.FieldCode = fieldCode;
            // A missing job code becomes 0 here, which matches the 0 the read action sends to the
            // service when srchRecruitJobCode is absent.
            ViewBag.RecruitJobCode = recruitJobCode ?? 0;

            if (Request.IsAjaxRequest())
            {
                return PartialView();
            }
            return View();
        }

        public async Task<ActionResult> CandidatesHaveJobOffer_Read([DataSourceRequest] DataSourceRequest request, int? srchRecruitJobCode, int srchFieldCode)
        {
            if (!CheckAuthorization(7035))
            {
                return View(UnAuthorized);
            }
            var result = await _apiRecruitmentService.GetCandidatesWithJobOffer(srchFieldCode, srchRecruitJobCode ?? 0);
            var data = result.Response;
            // The service returns the whole list, and ToDataSourceResult pages, sorts and filters
            // it on the web server using the Kendo request.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
