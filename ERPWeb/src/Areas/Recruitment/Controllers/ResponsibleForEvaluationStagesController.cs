/*
 * Lets users with the required privilege see a searchable, paged list of system users and mark or
 * unmark each one as responsible for evaluation stages. Both the grid read and the toggle go
 * through the injected recruitment API service. Kendo grid requests are converted to and from the
 * API's paging types.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using Models.Recruitment.Resources;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class ResponsibleForEvaluationStagesController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;
        public ResponsibleForEvaluationStagesController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }
        /// <summary>
        /// Viewing the page and reading its grid both require privilege 5167, while changing a
        /// user's responsibility requires privilege 5168.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5167 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5167 })]
        public async Task<ActionResult> ResponsibleForEvaluationStages_Read([DataSourceRequest] DataSourceRequest request,
            SecurityUserSearch securityUserSearch)
        {
            // The Kendo grid request is converted into the search's paging request before the API
            // call. The returned paging result is then reshaped into a Kendo DataSourceResult for
            // the grid.
            securityUserSearch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiRecruitmentService.GetAllUsersSearchEvaluationStages(securityUserSearch);
            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5168 })]
        [HttpPost]
        public async Task<ActionResult> ToggleUserEvaluationResponsibility(int userCode, bool isChecked)
        {
            // Sends the new checkbox state for userCode to the API. A failed result becomes an
            // error response carrying the API's message and status code.
            var res = await _apiRecruitmentService.ToggleUserEvaluationResponsibility(userCode, isChecked);
            return res.IsSucceded ? Json(new
            {
                success = true,
                msg = ValidationMessageRes.SaveSuccess
            }) : ResponseFailedMessage(res.Message, res.StatusCode);
        }
    }
}
