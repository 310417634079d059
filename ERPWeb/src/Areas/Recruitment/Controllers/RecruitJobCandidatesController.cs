/*
 * Serves the recruitment job-candidates screen by passing each request to the injected recruitment
 * API service and shaping the response for a view or as JSON. Grid reads turn the Kendo
 * DataSourceRequest into a paging request and turn the paged result back into a DataSourceResult.
 * Candidate and job codes for the question-answer view arrive encrypted and URL-encoded, and are
 * decoded before the call. Saving evaluation statuses adds a notification link to each item, logs
 * any exception and returns a general error message.
 */
using ERPWeb.Business.Notification;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Areas.Recruitment.IServices;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class RecruitJobCandidatesController : BaseController
    {
        #region Constructor
        private readonly IApiRecruitmentService _apiRecruitmentService;
        public RecruitJobCandidatesController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        #endregion

        #region Action Set

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index(string SrchApplyForJobCode)
        {
            // Convert.ToBoolean throws FormatException when the stored configuration value is not
            // a boolean string.
            ViewBag.IsRecIgnoreTheKillerQuestionInTheEvaluationStage = Convert.ToBoolean(CommonHelper.GetConfigParameter("RecIgnoreTheKillerQuestionInTheEvaluationStage").ConfigValue);
            ViewBag.RecruitJobCode = string.Empty;
            ViewBag.ForeignerUserCode = string.Empty;
            return View();
        }

        public async Task<ActionResult> Candidates_Read([DataSourceRequest] DataSourceRequest request, RecruitJobCandidatesSearch search)
        {
            // The user code always comes from the server-side current user, so any value the
            // client posts in the search is overwritten.
            search.StrUserCode = this.CurrentUser.UserCode.ToString();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var results = (await _apiRecruitmentService.Candidates_Read(search)).Response;

            // A null Response becomes an empty paging result, so the conversion below always gets
            // an object and the grid gets zero rows.
            if (results == null)
                results = new DALTATOArchitectureBase.Paging.PagingResult<RecruitJobCandidatesModel>();

            return Json(ConvertPagingResultToDataSourceResult(results), JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetMaxTotalGrade(int recruitJobCode)
        {
            var maxTotalGrade = (await _apiRecruitmentService.GetMaxTotalGrade(recruitJobCode)).Response;
            return Json(maxTotalGrade, JsonRequestBehavior.AllowGet);
        }
        [DALTATOAuthorizationActionFilterBefore]

        public async Task<ActionResult> CandidateQuestionAnswer(string strforeignerUserCode, string strrecruitJobCode)
        {
            // Each code goes through three steps in order: URL-decode, decrypt, then parse.
            // Parsing throws if the decrypted text is not an integer.
            var foreignerUserCode = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strforeignerUserCode)));
            var recruitJobCode = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strrecruitJobCode)));

            var candidateQuestionAnswerModel = (await _apiRecruitmentService.CandidateQuestionAnswer(foreignerUserCode, recruitJobCode)).Response;

            return View(candidateQuestionAnswerModel);
        }

        public async Task<ActionResult> GetCandidateDetails(int foreignerUserCode)
        {
            var candidateDetails = (await _apiRecruitmentService.GetCandidateDetails(foreignerUserCode)).Response;
            return View(candidateDetails);
        }

        [HttpPostAttribute]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRecruitJobCandidates", JsonDataType = typeof(List<ApplyForJobApiModel>))]
        public async Task<ActionResult> SaveEvaluationStatus(List<ApplyForJobApiModel> lstRecruitJobCandidates)
        {
            try
            {
                // Every item gets the same link to the Recruitment area's InterviewResult Index. A
                // null list makes ForEach throw, which the catch below turns into the general
                // error reply.
                lstRecruitJobCandidates.ForEach(model => model.NotificationUrl = Url.Action("Index", "InterviewResult", new { area = "Recruitment" }));
                return GetJsonResultFromResponse(await _apiRecruitmentService.SaveEvaluationstatus(lstRecruitJobCandidates));
            }
            catch (Exception Ex)
            {
                LogInterface.WriteLog(Ex.ToString(), LogInterface.LogCategory.Failure, "Save Evaluation Status Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public async Task<ActionResult> SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode,byte? generalTypeCode, int evaluationStatus)
        {
            WebApiResponse<int> responseMessage = await _apiRecruitmentService.SentEmailRecruitEvaluation(foreignerUserCode, applyForJobCode, generalTypeCode, evaluationStatus);
            // The success flag mirrors IsSucceded. The message is the save-success resource on
            // success and the general error resource otherwise.
            return Json(new { success = responseMessage.IsSucceded, message = responseMessage.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
