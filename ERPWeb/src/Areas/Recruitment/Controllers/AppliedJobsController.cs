/*
 * Serves the applied-jobs page for a signed-in foreigner user, and the grid on that page calls
 * AppliedJobs_Read for its rows. Index makes sure a branch is known and that the recruitment
 * client module is licensed before it renders. Both actions rely on the injected apply-for-job
 * service and on the current user's foreigner code.
 */
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Recruitment;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Web.Mvc;
using System.Web.Security;
using BLL.Recruitment.Services;
using BLL.Recruitment.Managers; 
using Models.Base;
using Models.WorkFlow;
using ERPWeb.Helper.Authorization;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class AppliedJobsController : ERPWeb.Controllers.BaseForeignerController
    {
        /// <summary>
        /// Apply Jobs Service (injected)
        /// </summary>
        private readonly IApplyForJobService _applyForJobService;


        /// <summary>
        /// constructor of AppliedJobsController
        /// </summary>
        /// <param name="applyForJobService">apply for job service</param>
        public AppliedJobsController(IApplyForJobService applyForJobService)
        {
            _applyForJobService = applyForJobService;
        }

        [ForeignerAudit]
        public ActionResult Index(string branch)
        {
            // With no branch in the query and none already chosen, the page can't be scoped, so
            // the unauthorized view is returned. A branch passed while one is already selected is
            // ignored, so the existing selection wins.
            if (string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
            {
                return View(UnAuthorizedForeigner);
            }
            else if(!string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
            {
                FillForeignerBranch(branch);
            }

            // The license check runs after branch handling, so a branch given in the query is
            // applied through FillForeignerBranch even when the module turns out to be unlicensed.
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitmentClient])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            ViewBag.ImgPath = "../assets/Online/images/bg-5.jpg";
            return View();
        }

        public ActionResult AppliedJobs_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Loads every applied job for the current foreigner user in the current language.
            // Kendo's ToDataSourceResult then pages, sorts and filters that list in memory,
            // following the grid request.
            var data = _applyForJobService.GetAppliedJobsByForeignerUser(CurrentLanguage, CurrentUser.ForeignerUserCode);
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
