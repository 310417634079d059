/*
 * Serves the recruitment screens that show one candidate's progress on one job and their profile.
 * Index only stores the job and candidate codes for the view, and the grid read actions then ask
 * the recruitment API for paged data, falling back to empty or null JSON when codes are missing or
 * calls fail. The profile actions fill ViewBag with job and candidate names before rendering, and
 * the Show*File actions stream files from per-candidate archive folders. The account actions edit
 * a candidate's names or issue a new generated password through the same API service.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CandidatesStatusController : BaseController
    {
        #region Fatorry

        /// <summary>
        /// Injected API client; every action that needs recruitment data goes through it, and the
        /// controller keeps no other state between requests.
        /// </summary>
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public CandidatesStatusController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        #endregion Fatorry

        #region Actions

        #region Index

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index(int? recruitJobCode, int? foreignerUserCode)
        {
            // A missing code becomes 0, so the view always receives a number and passes 0 back to
            // the read actions below when nothing was chosen.
            ViewBag.RecruitJobCode = recruitJobCode ?? 0;
            ViewBag.ForeignerUserCode = foreignerUserCode ?? 0;

            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CandidatesAppliedJobs_Read([DataSourceRequest] DataSourceRequest request, int? recruitJobCode, int? foreignerUserCode)
        {
            // Only the case where both codes are exactly 0, which is what Index stores when none
            // were supplied, returns a null payload without calling the API; any other
            // combination, including one code at 0, is sent on to the service.
            if (recruitJobCode == 0 && foreignerUserCode == 0)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            // The Kendo request is converted into a paging request so the API, not this
            // controller, applies the page and sort.
            var search = new RecruitJobCandidatesSearch()
            {
                SrchForeignerUserCode = foreignerUserCode,
                SrchRecruitJobCode = recruitJobCode,
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request)
            };
            var apiResponse = await _apiRecruitmentService.GetCandidatesAppliedJobsByRecJob(search);
            return GetJsonResultFromResponsePagingResult(apiResponse);
        }

        public async Task<ActionResult> InterviewResult_Read([DataSourceRequest] DataSourceRequest request, int? recruitJobCode, int? foreignerUserCode)
        {
            // Unlike the read above, this one checks only for missing values, so codes of 0 still
            // reach the service; both codes are needed because stages belong to one candidate on
            // one job.
            if (!recruitJobCode.HasValue || !foreignerUserCode.HasValue)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var search = new CandidateApplyingStagesSearch()
            {
                SrchForeignerUserCode = foreignerUserCode,
                SrchRecruitJobCode = recruitJobCode,
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request)
            };
            var apiResponse = await _apiRecruitmentService.GetCandidateApplyingStages(search);
            return GetJsonResultFromResponsePagingResult(apiResponse);
        }
        #endregion Index

        #region CandidateProfile

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> QuestionAnswer(int foreignerUserCode, int recruitJobCode)
        {
            var responseLstRecruitJobQuestion = await _apiRecruitmentService.GetLstRecruitJobQuestion(recruitJobCode);

            // A failed call yields an empty question list rather than null, so the view can
            // iterate it without a check.
            ViewBag.LstRecruitJobQuestion = responseLstRecruitJobQuestion.IsSucceded ? responseLstRecruitJobQuestion.Response : new List<RecruitJobQuestionModel>();

            var responseLstRecruitJobAnswer = await _apiRecruitmentService.GetLstRecruitJobAnswer(foreignerUserCode, recruitJobCode);

            // Used only for the header names; the null-conditional reads leave PositionName and
            // CandidateName null when the call returns no data.
            var candidateData = await _apiRecruitmentService.GetCandidateJobOfferData(recruitJobCode, foreignerUserCode);

            ViewBag.PositionName = candidateData.Response?.RecruitJobName;
            ViewBag.CandidateName = candidateData.Response?.CandidateName;
            ViewBag.RecruitJobCode = recruitJobCode;

            if (responseLstRecruitJobAnswer.IsSucceded)
            {
                // The view model is the candidate's answers, or an empty list when that call
                // fails, while the questions travel separately in ViewBag.
                return View(responseLstRecruitJobAnswer.Response);
            }

            return View(new List<JobQuestionAnswerModel>());
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CandidateProfileDetails(int foreignerUserCode, int recruitJobCode)
        {
            var response = await _apiRecruitmentService.GetCandidateDetails(foreignerUserCode);

            // Taken without checking IsSucceded, so the view gets whatever Response holds for a
            // failed call.
            var model = response.Response;

            var candidateData = await _apiRecruitmentService.GetCandidateJobOfferData(recruitJobCode, foreignerUserCode);

            // Both codes are kept in ViewBag so the profile view can link back to this candidate
            // and job.
            ViewBag.RecruitJobCode = recruitJobCode;
            ViewBag.ForeignerUserCode = foreignerUserCode;
            ViewBag.PositionName = candidateData.Response?.RecruitJobName;
            ViewBag.CandidateName = candidateData.Response?.CandidateName;

            return View(model);
        }

        public async Task<ActionResult> RecruitEmployeeContact_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            // The profile sub-grids below share one pattern: fetch the whole list for the employee
            // code, substitute an empty list on failure, then let ToDataSourceResult page, sort
            // and filter it in memory, unlike the API-paged reads above.
            var response = await _apiRecruitmentService.GetRecruitEmployeeContacts(employeeCode);
            var lstRecruitEmployeeContact = response.IsSucceded ? response.Response : new List<RecruitEmployeeContactModel>();
            return Json(lstRecruitEmployeeContact.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeReference_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeReferences(employeeCode);
            var lstRecruitEmployeeReference = response.IsSucceded ? response.Response : new List<RecruitEmployeeReferenceModel>();
            return Json(lstRecruitEmployeeReference.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeExperiance_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeExperiances(employeeCode);
            var lstRecruitEmployeeExperiance = response.IsSucceded ? response.Response : new List<RecruitEmployeeExperianceModel>();
            return Json(lstRecruitEmployeeExperiance.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeEducation_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeEducations(employeeCode);
            var lstRecruitEmployeeEducation = response.IsSucceded ? response.Response : new List<RecruitEmployeeEducationModel>();
            return Json(lstRecruitEmployeeEducation.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeSkill_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeSkills(employeeCode);
            var lstRecruitEmployeeSkill = response.IsSucceded ? response.Response : new List<RecruitEmployeeSkillModel>();
            return Json(lstRecruitEmployeeSkill.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeTraining_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeTrainings(employeeCode);
            var lstRecruitEmployeeTraining = response.IsSucceded ? response.Response : new List<RecruitEmployeeTrainingModel>();
            return Json(lstRecruitEmployeeTraining.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RecruitEmployeeCertificate_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _apiRecruitmentService.GetRecruitEmployeeCertificates(employeeCode);
            var lstRecruitEmployeeCertificate = response.IsSucceded ? response.Response : new List<RecruitEmployeeCertificateModel>();
            return Json(lstRecruitEmployeeCertificate.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Maps an archive folder, candidate code and requested relative path to a full disk path,
        /// returning null when the result falls outside that candidate's folder.
        /// </summary>
        private string ResolveArchiveFile(string folder, int code, string filePath)
        {
            // The code is zero-padded to seven digits, so code 42 maps to folder 0000042; trimming
            // any trailing separator and adding exactly one makes the prefix end with a separator,
            // so a sibling such as 0000042x cannot match the prefix check below.
            var baseDir = System.IO.Path.GetFullPath(Server.MapPath(System.IO.Path.Combine(folder, code.ToString("0000000"))))
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // GetFullPath collapses segments such as "..", so a filePath of "../0000043/a.pdf"
            // resolves into another candidate's folder and fails the prefix check.
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, filePath));
            // The comparison ignores case because Windows paths are case-insensitive.
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Streams a file from the candidate's personal data folder; a path outside that folder and
        /// any exception both produce empty content rather than an error page.
        /// </summary>
        public ActionResult ShowCvFile(int code, string filePath)
        {
            try
            {
                var path = ResolveArchiveFile("~/Archive/RecruitEmployee/PersonalData/", code, filePath);
                if (path == null)
                {
                    return Content(string.Empty);
                }
                // The content type is derived from filePath's extension, and filePath is also sent
                // as the download file name.
                return File(path, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Show CV File Error");
            }
            // Reached only after an exception was logged.
            return Content(string.Empty);
        }

        /// <summary>
        /// Same flow as ShowCvFile, using the education archive folder and its own log subject.
        /// </summary>
        public ActionResult ShowEducationFile(int code, string filePath)
        {
            try
            {
                var path = ResolveArchiveFile("~/Archive/RecruitEmployee/Education/", code, filePath);
                if (path == null)
                {
                    return Content(string.Empty);
                }
                return File(path, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Show Education File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Same flow as ShowCvFile, using the training archive folder.
        /// </summary>
        public ActionResult ShowTrainingFile(int code, string filePath)
        {
            try
            {
                var path = ResolveArchiveFile("~/Archive/RecruitEmployee/Training/", code, filePath);
                if (path == null)
                {
                    return Content(string.Empty);
                }
                return File(path, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Show Training File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Same flow as ShowCvFile, using the certificate archive folder.
        /// </summary>
        public ActionResult ShowCertificateFile(int code, string filePath)
        {
            try
            {
                var path = ResolveArchiveFile("~/Archive/RecruitEmployee/Certificate/", code, filePath);
                if (path == null)
                {
                    return Content(string.Empty);
                }
                return File(path, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Show Certificate File Error");
            }
            return Content(string.Empty);
        }

        #endregion CandidateProfile

        #region AccountProfile

        [System.Web.Mvc.HttpPost]
        public async Task<ActionResult> EditForeignerUser(int foreignerUserCode, string name, string arabic_Name)
        {
            try
            {
                // The candidate code is sent both inside the model and as a separate argument to
                // the service; only the two name fields are changed.
                var apiResponse = await _apiRecruitmentService.EditForeignerUser(new ForeignerUserModel
                {
                    ForeignerUserCode = foreignerUserCode,
                    Arabic_Name = arabic_Name,
                    Name = name
                }, foreignerUserCode);

                return GetJsonResultFromResponse(apiResponse);
            }
            catch (Exception ex)
            {
                // Exceptions here are logged with sendMail set, unlike the file actions, and the
                // client receives a generic failure JSON below.
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Error Edit Foreigner User", sendMail: true);
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        [System.Web.Mvc.HttpPost]
        public async Task<ActionResult> ForgotPassword(int foreignerUserCode)
        {
            try
            {
                // The new password is ten characters long with three of them non-alphanumeric.
                var forgotPassModel = new ForgotPasswordApiModel()
                {
                    ForeignerUserCode = foreignerUserCode,
                    PasswordPlain = Membership.GeneratePassword(length: 10, numberOfNonAlphanumericCharacters: 3)
                };
                // Both the plain and the encrypted password go to the API in one model, so the
                // encryption must run before the call.
                forgotPassModel.PasswordHashed = BLL.Base.EncryptionManager.Encrypt(forgotPassModel.PasswordPlain);

                var apiResponse = await _apiRecruitmentService.ForgotPassword(forgotPassModel);
                return GetJsonResultFromResponse(apiResponse);
            }
            catch (Exception ex)
            {
                // As in EditForeignerUser, a failure is logged with mail notification and answered
                // with success false and the general error message.
                WriteLog(ex.ToString(), LogCategory.Exception, subject: "Forgot Password", sendMail: true);
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        #endregion AccountProfile

        #endregion Actions
    }
}
