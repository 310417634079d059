/*
 * Drives an evaluation-result dashboard. Index stores the field and job codes in ViewBag and
 * renders the page, or a partial view for AJAX loads. The grid then calls
 * DashEvaluationResult_Read, which fetches accepted and rejected candidates per job from the
 * recruitment API and lets Kendo page, sort and filter them.
 */
using ERPWeb.Areas.Services;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers {

	public class DashboardEvaluationResultController : BaseController {
		private readonly ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService _apiRecruitmentService;
		public DashboardEvaluationResultController(ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService apiRecruitmentService) {
			_apiRecruitmentService = apiRecruitmentService;
		}

		[Audit]
		public ActionResult Index(int fieldCode,  int? recruitJobCode) {
			if(!CheckAuthorization(7033)) 
				return View(UnAuthorized);
			ViewBag.FieldCode = fieldCode;
			// A missing job code reaches the view as 0, not null.
			ViewBag.RecruitJobCode = recruitJobCode ?? 0;
			if(Request.IsAjaxRequest())
				return PartialView();
		
			return View();
		}
		public async Task<ActionResult> DashEvaluationResult_Read([DataSourceRequest]DataSourceRequest request,  int? srchRecruitJobCode,int srchFieldCode) {
			if(!CheckAuthorization(7033)) 
				return View(UnAuthorized);
	        // The job code stays nullable here and is passed to the service unchanged.
	        var res =(await _apiRecruitmentService.GetCandidateAcceptedAndRejectedInJobs(srchFieldCode, srchRecruitJobCode));
	        var CandidateAcceptedAndRejectedInJobs =  res.Response;
	        return Json(CandidateAcceptedAndRejectedInJobs .ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
	    }

	}
}
