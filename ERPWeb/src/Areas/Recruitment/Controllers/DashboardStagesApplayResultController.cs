/*
 * Drives the stage-level version of the evaluation dashboard. Index stores the field, job and
 * interview stage codes in ViewBag and renders a full or partial view. The grid then calls
 * StagesApplayResult_Read with those codes, which fetches the accepted and rejected candidates for
 * that stage from the recruitment API and applies Kendo's paging, sorting and filtering.
 */
using ERPWeb.Areas.Services;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers {

	public class DashboardStagesApplayResultController : BaseController {
		private readonly ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService _apiRecruitmentService;
		public DashboardStagesApplayResultController(ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService apiRecruitmentService) {
			_apiRecruitmentService = apiRecruitmentService;
		}

		[Audit]
		public ActionResult Index(int fieldCode,  int recruitJobCode, int personalInterviewStagesCode) {
			if(!CheckAuthorization(7034)) 
				return View(UnAuthorized);
			ViewBag.FieldCode = fieldCode;
			ViewBag.RecruitJobCode = recruitJobCode;
			ViewBag.PersonalInterviewStagesCode = personalInterviewStagesCode;
			if(Request.IsAjaxRequest())
				return PartialView();
		
			return View();
		}
		public async Task<ActionResult> StagesApplayResult_Read([DataSourceRequest]DataSourceRequest request,  int? srchRecruitJobCode,int srchFieldCode,int srchPersonalInterviewStagesCode) {
			if(!CheckAuthorization(7034)) 
				return View(UnAuthorized);
	        // Even so, the read action accepts a nullable job code and forwards it as given.
	        var res =(await _apiRecruitmentService.GetCandidateAcceptedAndRejectedInStage(srchFieldCode,srchRecruitJobCode, srchPersonalInterviewStagesCode));
	        var CandidateAcceptedAndRejectedInStages  =  res.Response;
	        return Json(CandidateAcceptedAndRejectedInStages .ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
	    }

	}
}
