/*
 * Serves the recruitment dashboard page and four POST endpoints that return chart statistics from
 * the recruitment service as JSON. Only Index checks a privilege. The statistic actions turn a
 * missing job code into 0 before calling the service.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Models.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers;

public class RecruitmentDashboardController : BaseController
{
    readonly IApiRecruitmentService _apiRecruitmentService;
    public RecruitmentDashboardController(IApiRecruitmentService apiRecruitmentService)
    {
        _apiRecruitmentService = apiRecruitmentService;
    }

    [Audit]
    public ActionResult Index()
    {
        if (!CheckAuthorization((int)global::Models.Base.AccessReportPrivileges.ViewRecruitDashboard))
            return View(UnAuthorized);
        return View();
    }
    [HttpPost]
    public async Task<ActionResult> GetAcceptedAndRejectedInJobs(int? srchRecruitJobCode)
    {
        // A null job code is sent as 0.
        var result = await _apiRecruitmentService.GetAcceptedAndRejectedStatistics(srchRecruitJobCode ?? 0);
        return Json(result.Response);
    }

    [HttpPost]
    public async Task<ActionResult> GetAcceptedAndRejectedInStage(int? srchRecruitJobCode,
        int? srchPersonalInterviewStagesCode)
    {
        // Both filters are required; if either is missing, the chart gets an empty list and the
        // service is not called.
        if (srchRecruitJobCode == null || srchPersonalInterviewStagesCode == null)
        {
            return Json(new List<ChartModel>());
        }

        // After the null check above, the ?? 0 fallbacks are never applied.
        var result = await _apiRecruitmentService.GetAcceptedAndRejectedInStageStatistics(srchRecruitJobCode ?? 0, srchPersonalInterviewStagesCode ?? 0);

        return Json(result.Response);
    }
    
    [HttpPost]
    public async Task<ActionResult> GetCandidatesHaveOffer(int? srchRecruitJobCode)
    {

        var result = await _apiRecruitmentService.GetHaveOfferStatistics(srchRecruitJobCode ?? 0);

        return Json(result.Response);
    }
    
    [HttpPost]
    public async Task<ActionResult> GetCandidatesHired(int? srchRecruitJobCode)
    {
        var result = await _apiRecruitmentService.GetHiredStatistics(srchRecruitJobCode ?? 0);

        return Json(result.Response);
    }
}
