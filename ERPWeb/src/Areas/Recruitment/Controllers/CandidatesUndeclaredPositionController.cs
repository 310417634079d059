/*
 * Serves the recruitment page for candidates who applied without a declared position, and sends
 * every data request through the injected recruitment API service. Index renders the page shell.
 * UndeclaredPosition_Read feeds the main Kendo grid, filtered by position code and paged by the
 * server. gridPosition_Read and Details both load one candidate's records through the same service
 * call: the first returns them as grid JSON, the second renders them in a view. ApplyForJob posts
 * a candidate and job pair. GetUndeclaredPosition returns the position list as JSON.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.IServices.Account;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal.Resources;
using Models.Recruitment;
using Models.Recruitment.Resources;
using Models.Sorting;
using Onion;
using DALTATO.Integration.Dto;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Ts.Helper.Common.Extensions;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CandidatesUndeclaredPositionController : BaseController
    {
        /// <summary>
        /// The only dependency of this controller, so each action's data comes from this service.
        /// </summary>
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public CandidatesUndeclaredPositionController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> UndeclaredPosition_Read([DataSourceRequest] DataSourceRequest request, string srchPositionCode)
        {
            // The Kendo request carries page, size and sort, and the base helper converts it into
            // the service's paging form; srchPositionCode is passed on as received, null included.
            var search = new CandidatesUndeclaredPositionSearch()
            {
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request),
                PositionCode = srchPositionCode
            };
            var result = await _apiRecruitmentService.CandidatesUndeclaredPosition(search);
            return GetJsonResultFromResponsePagingResult(result);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> gridPosition_Read([DataSourceRequest] DataSourceRequest request, int recruitEmployeeCode)
        {
            // This is the same call Details makes; here the result goes back as list JSON for a
            // grid instead of being rendered.
            var result = await _apiRecruitmentService.GetAllRecruitEmployeeUndeclaredPosition(recruitEmployeeCode);
            return GetJsonResultFromResponseList(result);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Details(int recruitEmployeeCode)
        {
            // Set before the service call, so the view receives the candidate code whether or not
            // the call succeeded.
            ViewBag.RecruitEmployeeCode = recruitEmployeeCode;
            var resultFromService = await _apiRecruitmentService.GetAllRecruitEmployeeUndeclaredPosition(recruitEmployeeCode);
            // Ajax callers get the partial view without the layout, and normal navigation gets the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return GetPartialViewFromResponse(resultFromService);
            }
            return GetViewFromResponse(resultFromService);
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ApplyForJob(int recruitEmployeeCode, int recruitJobCode)
        {
            try
            {
                // The search model is reused as the payload and carries only the two codes.
                var Model = new CandidatesUndeclaredPositionSearch() { RecruitJobCode = recruitJobCode, RecruitEmployeeCode = recruitEmployeeCode };

                var result = await _apiRecruitmentService.ApplyForJobOfUndeclaredPosition(Model);
                return GetJsonResultFromResponse(result, false);
            }
            catch (Exception ex)
            {
                // Any exception from the call is logged and turned into the same
                // IsSucceeded/UserMessage JSON shape that the success path uses, so the client
                // handles one format.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Apply For Job Error");
                return Json(new { IsSucceeded = false, UserMessage = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a changed position list can take
        /// up to a minute to show on the client.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetUndeclaredPosition()
        {
            var result = await _apiRecruitmentService.GetUndeclaredPosition();
            // AllowGet is needed because MVC refuses JSON on GET requests by default; a failure
            // goes through ResponseFailedMessage with the CommonRes resource type.
            return result.IsSucceded
                ? Json(result.Response, JsonRequestBehavior.AllowGet)
                : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
        }
    }
}
