/*
 * Gates the consolidated academic reports page on a set of report privileges, and supplies the
 * request types whose reports the current user may view.
 */
using ERPWeb.Controllers;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ConsolidationReportController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public ConsolidationReportController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #region Privileges
        /// <summary>
        /// Privilege codes checked by Index; holding any one of them opens the page.
        /// </summary>
        public const int ConsolidatedReportPrivilege = 15329;
        public const int UniversityTasksReportPrivilege = 15330;
        public const int ScientificTasksReportPrivilege = 15331;
        public const int LocalizationTasksReportPrivilege = 15332;
        public const int ResearchActivitiesReportPrivilege = 15333;
        public const int BooksReportPrivilege = 15334;
        public const int AdditionalReportPrivilege = 15328;
        public const int TrainingPlanReportPrivilege = 15335;
        public const int TrainingCoursesReportPrivilege = 15336;
        #endregion

        // GET: /ConsolidationReport/
        [Audit]
        public ActionResult Index()
        {
            // The checks are OR-ed and short-circuit, so evaluation stops at the first privilege
            // the user holds; only a user with none of the nine gets the unauthorized view.
            var hasAccess = CheckAuthorization(ConsolidatedReportPrivilege)
                         || CheckAuthorization(UniversityTasksReportPrivilege)
                         || CheckAuthorization(ScientificTasksReportPrivilege)
                         || CheckAuthorization(LocalizationTasksReportPrivilege)
                         || CheckAuthorization(ResearchActivitiesReportPrivilege)
                         || CheckAuthorization(BooksReportPrivilege)
                         || CheckAuthorization(AdditionalReportPrivilege)
                         || CheckAuthorization(TrainingPlanReportPrivilege)
                         || CheckAuthorization(TrainingCoursesReportPrivilege);

            if (!hasAccess)
                return View(UnAuthorized);

            return View();
        }

        public async Task<JsonResult> GetAcademicRequestHaveReportViewPrivilege()
        {

            // The user's whole privilege set goes to the service, which decides which academic
            // request types qualify for report viewing; the result is returned as JSON over GET.
            var response = await _apiWorkFlowService.GetAcademicRequestHaveReportViewPrivilege(CurrentUser.UserPrivileges);


            List<ApiRequestTypeModel> requestTypeModels = response.Response;
            return Json(requestTypeModels, JsonRequestBehavior.AllowGet);
        }

    }
}
