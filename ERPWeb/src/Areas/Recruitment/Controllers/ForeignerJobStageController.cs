/*
 * Shows and saves the interview stages of one foreign candidate for one recruitment job, passing
 * every data operation to the injected recruitment API service. Index renders the screen. The grid
 * loads its rows through ForeignerJobStage_Read, and edited rows go back through Save.
 * GetForeignerUserByrecruitJobCode supplies the candidates for a chosen job.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class ForeignerJobStageController : BaseController
    {
        private readonly IApiRecruitmentService _recruitmentService;

        public ForeignerJobStageController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index(int? foreignerUserCode, int? recruitJobCode)
        {
            var usersResult = await _recruitmentService.GetUsersForRecruitMent();
            ViewBag.Users = usersResult.Response;

            // A missing code becomes "0", which ForeignerJobStage_Read treats as nothing selected.
            ViewBag.ForeignerUserCode = foreignerUserCode.GetValueOrDefault().ToString();
            ViewBag.RecruitJobCode = recruitJobCode.GetValueOrDefault().ToString();

            // With both codes it returns the view without a layout (PartialView). If either code
            // is missing it returns the full View.
            if (foreignerUserCode != null && recruitJobCode != null)
            {
                return PartialView();
            }
            else
            {
                return View();
            }
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ForeignerJobStage_Read([DataSourceRequest] DataSourceRequest request, int? srchRecruitJobCodes, int? srchForeignerUserCodes)
        {
            // Null and zero both mean no selection, so the grid gets an empty result and the
            // service is not called. For example, job 5 with candidate 0 returns no rows.
            if (srchRecruitJobCodes == null || srchRecruitJobCodes == 0 || srchForeignerUserCodes == null || srchForeignerUserCodes == 0)
            {
                return Json(new List<ForeignerJobStagesModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // The ?? 0 fallbacks never apply after the check above. They only unwrap the nullable
            // values.
            var result = await _recruitmentService.GetForeignerJobStagesSearch(srchRecruitJobCodes ?? 0, srchForeignerUserCodes ?? 0);
            if (!result.IsSucceded)
            {
                // A failed call returns an error response with the service's message and status
                // code, not an empty grid.
                return this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstInterviewStages", JsonDataType = typeof(List<ForeignerJobStagesModel>))]
        public async Task<ActionResult> Save(List<ForeignerJobStagesModel> lstInterviewStages)
        {
            try
            {
                var res = await _recruitmentService.UpdateForeignerJobStages(lstInterviewStages);

                return this.GetJsonResultFromResponse(res, false);
            }
            catch (Exception ex)
            {

                // The exception is only logged. Control then falls through to the generic error
                // JSON below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Foreigner Job Stages Error", false);
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<JsonResult> GetForeignerUserByrecruitJobCode(int? recruitJobCode)
        {
            // Zero is treated as no job, so the service gets null in both cases.
            if (recruitJobCode == 0)
                recruitJobCode = null;

            var result = (await _recruitmentService.GetForeignerUserForRecruitJobStage(recruitJobCode)).Response;
            // A null response is replaced with an empty list, so the client always receives a JSON
            // array.
            if (result == null)
                result = new List<Models.Common.ForeignerUserModel>();

            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
