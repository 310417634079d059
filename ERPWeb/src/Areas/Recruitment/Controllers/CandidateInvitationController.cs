/*
 * Lets staff list candidates and send them interview invitations through the recruitment API
 * service. The grid read fills the search with the current user and the paging request. EncryptUrl
 * builds a link whose encrypted codes the GET SendInvitation decrypts to load the invitation form,
 * and the POST SendInvitation submits that form. A candidate's applying stage can also be sent to
 * a manager for interview scheduling.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Helper.Authorization;
using Models.Base.Resources;
using Models.Recruitment;
using Models.Recruitment.Resources;
using Kendo.Mvc.UI;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CandidateInvitationController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public CandidateInvitationController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CandidateInvitation_Read([DataSourceRequest] DataSourceRequest request, CandidateApplyingStagesSearch search)
        {
            // The user code always comes from the signed-in user and overwrites whatever the
            // client sent in the search. The Kendo request is then converted to the API's paging
            // request.
            search.StrUserCode = CurrentUser.UserCode.ToString();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiRecruitmentService.GetCandidateInvitationSearch(search);
            return GetJsonResultFromResponsePagingResult(result);
        }

        [HttpGet]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SendInvitation(string strJobApplyingStageCode, string strPersonalInterviewStageCode, string strForeignerUserCode)
        {
            // Each code arrives encrypted and URL-encoded in the form EncryptUrl writes, so these
            // parameter names must match the query names used there.
            int jobApplyingStageCode = GetDecryptedParam(strJobApplyingStageCode);
            int personalInterviewStageCode = GetDecryptedParam(strPersonalInterviewStageCode);
            int foreignerUserCode = GetDecryptedParam(strForeignerUserCode);

            var result = await _apiRecruitmentService.GetSendInvitation(jobApplyingStageCode, personalInterviewStageCode, foreignerUserCode);
            var model = result.Response;

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SendInvitation(JobApplyingStageDetailModel model)
        {
            // When the config parameter Rec_ManagerScheduleInterviews is true, the date and time
            // fields are dropped from validation, so the invitation can be posted without them.
            // Convert.ToBoolean throws if the value isn't a boolean string, and this check sits
            // outside the try block.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("Rec_ManagerScheduleInterviews").ConfigValue))
            {
                ModelState.Remove("InvitationDate");
                ModelState.Remove("InvitationDateHijri");
                ModelState.Remove("FromTime");
                ModelState.Remove("ToTime");
            }

            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });
            try
            {
                // The notification sent with the invitation points at the InterviewResult index in
                // the Recruitment area.
                model.NotificationUrl = Url.Action(actionName: "Index", controllerName: "InterviewResult", new { area = "Recruitment" });

                await _apiRecruitmentService.PostSendInvitation(model);

                return Json(new { success = true, msg = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception exc)
            {
                // Any exception from building the URL or from the API call is logged and falls
                // through to the general-error response below. Success returns earlier.
                BLL.Base.LogInterface.WriteLog(exc.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Get Send Invitation Error");
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError, remote = false });
        }

        /// <summary>
        /// Each code is encrypted and then URL-encoded so the cipher text survives the query
        /// string. The link has the form
        /// SendInvitation?strJobApplyingStageCode=..&amp;strForeignerUserCode=..&amp;strPersonalInterviewStageCode=..,
        /// and userCode fills strForeignerUserCode. Model binding matches by name, so this order
        /// need not follow the action's parameter order.
        /// </summary>
        public ActionResult EncryptUrl(int jobApplyingStageCode, int personalInterviewStageCode, int userCode)
        {
            string encryptedJobApplyingStageCode = HttpUtility.UrlEncode(BLL.Base.EncryptionManager.EncryptUrl(jobApplyingStageCode.ToString()));
            string encryptedPersonalInterviewStageCode = HttpUtility.UrlEncode(BLL.Base.EncryptionManager.EncryptUrl(personalInterviewStageCode.ToString()));
            string encryptedUserCode = HttpUtility.UrlEncode(BLL.Base.EncryptionManager.EncryptUrl(userCode.ToString()));
            string hyperlink = Url.Action("SendInvitation", "CandidateInvitation", new { area = "Recruitment" }) + $"?strJobApplyingStageCode={encryptedJobApplyingStageCode}&strForeignerUserCode={encryptedUserCode}&strPersonalInterviewStageCode={encryptedPersonalInterviewStageCode}";
            return Json(new { Value = hyperlink }, JsonRequestBehavior.AllowGet);
        }
        [HttpGet]
        [ValidateInput(false)]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult EmailInvitation(int personalInterviewStageCode)
        {
            // Starts the email form with an empty subject and body.
            var model = new PersonalInterviewStagesModel
            {
                Subject = "",
                Body = ""
            };

            return PartialView(model);
        }
        [HttpPost]
        public async Task<ActionResult> SendToMangerScheduleInterview(int jobApplyingStageCode)
        {
            try
            {
                // Marks the applying stage as sent to the manager. A failed API result becomes an
                // error response carrying its message and status code, while an exception is
                // logged and ends in the general error.
                var res = await _apiRecruitmentService.UpdateJobApplyingStageSendToManger(jobApplyingStageCode);

                return res.IsSucceded ? Json(new { success = true, msg = CandidateApplyingStagesRes.MsgSendToMangerSuccessfully }) : ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(res.Message, res.StatusCode);
            }
            catch (Exception exc)
            {
                BLL.Base.LogInterface.WriteLog(exc.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Get Send To Manger Schedule Interview Error");
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError, remote = false });
        }
    }
}
