/*
 * Shows a dashboard drill-down of hired candidates for one field and optionally one recruitment
 * job. Each action checks CheckAuthorization(7036) in its own body. Index stores the field and job
 * codes for the view, and returns a partial view for Ajax. The grid read takes the service's full
 * list and applies Kendo paging and sorting in memory.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class DashboardCandidatesHiredController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public DashboardCandidatesHiredController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [Audit]
        public ActionResult Index(int fieldCode, int? recruitJobCode)
        {
            if (!CheckAuthorization(7036))
            {
                return View(UnAuthorized);
            }
            ViewBag.FieldCode = fieldCode;
            // A missing job code is stored as 0 for the view, but the read action forwards
            // srchRecruitJobCode to the service as a nullable value.
            ViewBag.RecruitJobCode = recruitJobCode ?? 0;

            if (Request.IsAjaxRequest())
            {
                return PartialView();
            }
            return View();
        }

        public async Task<ActionResult> CandidatesHired_Read([DataSourceRequest] DataSourceRequest request, int? srchRecruitJobCode, int srchFieldCode)
        {
            if (!CheckAuthorization(7036))
            {
                return View(UnAuthorized);
            }
            // Unlike the job-offer dashboard, a missing job code reaches the service as null, not
            // 0.
            var result = await _apiRecruitmentService.GetCandidatesHired(srchFieldCode, srchRecruitJobCode);
            var data = result.Response;
            // ToDataSourceResult applies the grid's page, sort and filter to the complete list
            // returned by the service.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
