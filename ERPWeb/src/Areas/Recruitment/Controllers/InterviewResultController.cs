/*
 * Serves the recruitment interview-result screens: a page whose filters come from encrypted query
 * values, a Kendo grid fed by a paged API call, and partial views for entering an interview result
 * and viewing past interview details. Every data read and save goes through the injected
 * recruitment API service, and each response's IsSucceded flag picks between its payload and an
 * empty fallback. Saving a result first loads uploaded files from the current user's temp folder
 * as base64, then turns the posted evaluation dictionary into evaluation rows before one
 * SaveInterviewResult call. The report action only builds a filter string and codes for its view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using Models.Recruitment.Resources;
using ERPWeb.Areas.Recruitment.IServices;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class InterviewResultController : BaseController
    {
        #region Constructors

        private readonly IApiRecruitmentService _apiRecruitmentService;

        public InterviewResultController(IApiRecruitmentService recruitmentService)
        {
            _apiRecruitmentService = recruitmentService;
        }

        #endregion


        #region Index

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Index(string SrchApplyForJobCode, string SrchInterviewStageCode)
        {
            ViewBag.RecruitJobCode = string.Empty;
            ViewBag.ForeignerUserCode = string.Empty;

            // Both filters are optional; ViewBag job and user codes stay empty strings unless an
            // encrypted apply-for-job code arrives and is looked up.
            if (!string.IsNullOrEmpty(SrchApplyForJobCode))
            {
                var applyForJobCode = Convert.ToInt32(EncryptionManager.DecryptUrl(SrchApplyForJobCode));
                var applyingForJob = await _apiRecruitmentService.GetApplyForJobById(applyForJobCode);
                
                ViewBag.RecruitJobCode = applyingForJob.Response.RecruitJobCode.ToString();
                ViewBag.ForeignerUserCode = applyingForJob.Response.ForeignerUserCode.ToString();
            }

            if (!string.IsNullOrEmpty(SrchInterviewStageCode))
            {
                var interviewStageCode = Convert.ToInt32(EncryptionManager.DecryptUrl(SrchInterviewStageCode));
                ViewBag.InterviewStageCode = interviewStageCode.ToString();
            }


            return View();
        }

        #endregion

        #region Kendo Grid

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> InterviewResult_Read([DataSourceRequest] DataSourceRequest request, CandidateApplyingStagesSearch search)
        {   
            // The user code always comes from the signed-in user, replacing whatever the grid
            // posted.
            search.StrUserCode = CurrentUser.UserCode.ToString();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiRecruitmentService.GetCandidatesForInterviewResult(search);
            
            return Json(ToDataSourceResultPaging(result.Response, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adapts a page the API already cut into the grid's result while keeping the API's total
        /// row count.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<CandidateApplyingStagesModel> pagingResult, DataSourceRequest request)
        {
            // A null item list yields an empty result with a total of zero.
            if (pagingResult.Items == null)
                return new DataSourceResult();
            var list = pagingResult.Items.ToList();
            // The items are already only the requested page, so grid paging has to restart at page
            // 1. For example, a request for page 3 of size 10 gets 10 items and a count of 57;
            // left at page 3, ToDataSourceResult would skip 20 of those 10 items and return none.
            request.Page = 1;
            var result = list.ToDataSourceResult(request);
            result.Total = pagingResult.Count;
            return result;
        }

        #endregion

        #region Methods

        [HttpGet]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> InvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode)
        {
            var result = await _apiRecruitmentService.GetInvitationResult(jobApplyingStageCode, userCode, personalInterviewStageCode, recruitJobCode);

            var response = result.Response;
            // A failed call still renders the partial view, bound to a blank model.
            var model = result.IsSucceded ? response.JobApplyingStageDetailDto : new JobApplyingStageDetailModel();

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> InvitationResult(JobApplyingStageDetailModel model, Dictionary<string, string> evaluationParams)
        {   
            // Model-state errors are only reported when an invitation date was posted; otherwise
            // they are ignored here.
            if (!ModelState.IsValid)
            {
                if (model.InvitationDate.HasValue)
                { 
                    return Json(new
                    {
                        success = false,
                        message = GetModelError()
                    });
                }
            }

            // Without an invitation date the post is a result entry, and a ResultStatus of 0
            // counts as not chosen.
            if (model.InvitationDate.HasValue == false)
            {
                if (model.ResultStatus == 0)
                {
                    return Json(new
                    {
                        success = false,
                        message = CandidateApplyingStagesRes.ResultStatusRequired
                    });
                }
            }
         

            if (model.Rec_JobApplyingStageFiles?.Any() == true)
            {
                var localStorageManagement = new LocalStorageManagement();
                // Uploaded files are looked up in the current user's folder under the selected
                // branch's temp archive path.
                var tempFolderPath = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                var tempFolderPrefix = tempFolderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                model.Rec_JobApplyingStageFiles.ForEach(p =>
                {
                    // Each file name is resolved against that folder, and a path whose full form
                    // falls outside it is skipped without an error.
                    var sMapPath = Path.GetFullPath(Path.Combine(tempFolderPath, p.FileName));
                    if (!sMapPath.StartsWith(tempFolderPrefix, StringComparison.OrdinalIgnoreCase))
                        return;
                    // An existing file is read into Filebase64 and deleted at once. A file that is
                    // listed but missing keeps whatever Filebase64 it was posted with.
                    if (System.IO.File.Exists(sMapPath))
                    {
                        var file = localStorageManagement.ReadFile(sMapPath);
                        p.Filebase64 = Convert.ToBase64String(file, 0, file.Length);
                        System.IO.File.Delete(sMapPath);
                    }
                });
            }

            try
            {
                // If the dictionary holds a "controller" key, no evaluation rows are added.
                // Otherwise each key must be a numeric evaluation stage code; a non-numeric key
                // throws, and the catch below handles it.
                if (evaluationParams.Keys.Contains("controller") == false)
                {
                    foreach (var item in evaluationParams)
                    {
                        var paramValue = item.Value;
                        // Empty values are skipped, so an unanswered evaluation parameter creates
                        // no row.
                        if (!string.IsNullOrEmpty(paramValue))
                        {
                            model.JobApplyingStageEvaluations.Add(new JobApplyingStageEvaluationModel
                            {
                                EvaluationInterviewStageCode = Convert.ToInt32(item.Key),
                                ParameterValue = paramValue,
                                JobApplyingStageDetailCode = model.JobApplyingStageDetailCode.GetValueOrDefault()
                            });
                        }
                    }
                }
                var resultResponse = await _apiRecruitmentService.SaveInterviewResult(model);

                var result = resultResponse.Response;

                // The client receives the email-sending outcome and the model's
                // HasAnotherInterview flag along with the save status.
                return Json(new
                {
                    success = resultResponse.IsSucceded,
                    message = resultResponse.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed,
                    inviationResult = result.SentEmailInterviewResult,
                    hasAnotherInterview = model.HasAnotherInterview
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Interview Result Error");
            }
            // Reached only when an exception was caught and logged above.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError, inviationResult = false });
        }

        [HttpGet]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> InterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode)
        { 
            var result = await _apiRecruitmentService.GetInterviewDetails(jobApplyingStageCode, foreignerUserCode, personalInterviewStageCode, recruitJobCode);

            // On success the candidate name, job name and stage files go through ViewBag, and the
            // list of stage details becomes the model. On failure the view gets an empty list.
            if (result.IsSucceded)
            {
                ViewBag.CandidateName = result.Response.CandidateName;
                ViewBag.RecruitJobName = result.Response.JobName;
                ViewBag.JobApplyingStageFile = result.Response.JobApplyingStageFiles;

                return PartialView(result.Response.JobApplyingStageDetails);
            }

            return PartialView(new List<JobApplyingStageDetailModel>());
        }

        public ActionResult InterviewResultReport(int userCode, int recruitJobCode)
        {
            // The filter text pairs the foreign user code with the recruit job code and is handed
            // to the report view as is.
            ViewBag.Filter = "where [ForeignerUser].ForeignerUserCode =" + userCode.ToString() + " and [Rec_JobApplyingStages].[RecruitJobCode] = " + recruitJobCode.ToString();
            ViewBag.RecruitJobCode = recruitJobCode;

            ViewBag.ForeignerUserCode = userCode;

            // Ajax callers get the report as a partial view; other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView("InterviewResultReport");
            return View("InterviewResultReport");
        }

        #endregion
    }
}
