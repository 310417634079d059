/*
 * Handles the hiring step of recruitment: it lists candidates, shows and edits job offers, and
 * records or resets a candidate's hired state. Each action calls the injected recruitment API
 * service. Read actions return partial views or JSON. Post actions wrap the service call in
 * try/catch and answer with JSON holding isSuccess and a message. A typical path runs from
 * HireCandidates_Read, to OfferDetails and GetOfferDetails, then to HireResult GET, which builds a
 * prefilled form that HireResult POST saves.
 */
using BLL.Common;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class HireCandidatesController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;
        public HireCandidatesController(IApiRecruitmentService apiRecruitmentService)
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
        public async Task<ActionResult> HireCandidates_Read([DataSourceRequest] DataSourceRequest request, RecruitJobCandidatesSearch search)
        {
            // A null search is replaced so the paging request can always be attached. Kendo paging
            // is converted and handed to the service, so the service does the paging instead of
            // ToDataSourceResult.
            search = search ?? new RecruitJobCandidatesSearch();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var res = await _apiRecruitmentService.GetCandidatesForHire(search);
            return GetJsonResultFromResponsePagingResult(res);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> OfferDetails(int recruitJobCode, int foreignerUserCode)
        {
            ViewBag.RecruitJobCode = recruitJobCode;
            ViewBag.ForeignerUserCode = foreignerUserCode;

            var result = await _apiRecruitmentService.GetMaxJobOfferCode(recruitJobCode, foreignerUserCode);
            // If the lookup fails, the view gets 0 as the latest offer code.
            ViewBag.MaxJobOffercode = result.IsSucceded ? result.Response : 0;

            return PartialView();
        }

        public async Task<ActionResult> GetOfferDetails(int recruitJobCode, int foreignerUserCode, int? jobOfferCode)
        {
            // A missing jobOfferCode is sent as 0. The responses below are dereferenced directly,
            // so the offer, its JobOfferDetails and the parameter list must not be null.
            var resOffer = await _apiRecruitmentService.GetOfferDetailsById(jobOfferCode ?? 0);
            var model = resOffer.Response;

            var result = (await _apiRecruitmentService.GetJobOfferParametersByRecruitJobCode(recruitJobCode)).Response;

            // Rebuilds the details from the job's full parameter list, so each configured
            // parameter appears even when the offer saved no value for it. Saved values are
            // matched by JobOfferParameterCode, using the first match. For example, parameters A
            // and B with only A saved give two rows, and B's values are null. ToList runs before
            // the assignment, so the old list is read completely before it is replaced.
            model.JobOfferDetails = result.Select(jobOfferParameterModel => new JobOfferDetailModel
            {
                JobOfferParameterCode = jobOfferParameterModel.JobOfferParameterCode,
                OrderNo = jobOfferParameterModel.StepNumber,
                ParameterType = jobOfferParameterModel.ParameterType,
                ParameterName = CurrentLanguage == Languages.Arabic ? jobOfferParameterModel.Arabic_Name : jobOfferParameterModel.Name,
                ParameterValue = model.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue).FirstOrDefault(),
                ParameterValue2 = model.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue2).FirstOrDefault(),
            }).ToList();

            // The candidate and job names shown on the offer come from a separate call keyed by
            // the job and the candidate.
            var foreigner = (await _apiRecruitmentService.GetCandidateJobOfferData(recruitJobCode, foreignerUserCode)).Response;
            model.CandidateName = foreigner.CandidateName;
            model.RecruitJobName = foreigner.RecruitJobName;
            // Currencies come from the local lookup repository in the current language, not from
            // the API service.
            LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);

            ViewBag.Curriences = lookupRepository.GetCurriences();
            return PartialView("_ViewOfferDetails", model);
        }

        public async Task<ActionResult> HireDetails(int applyForJobCode)
        {
            var hireDetails = (await _apiRecruitmentService.GetHiringDetails(applyForJobCode)).Response;
            return PartialView(hireDetails);
        }

        [HttpGet]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> HireResult(int recruitJobCode, int foreignerUserCode)
        {
            var appliedApi = (await _apiRecruitmentService.GetByAppliedJob(recruitJobCode, foreignerUserCode)).Response;
            // The hiring date defaults to the current time converted to client time. The Hijri
            // date is computed from that same value, so the two dates match.
            var clientCurrentDate = GetClientDateTime(DateTime.UtcNow);
            // ApplyForJobCode becomes 0 when the application has none. CreatedBy is the logged-in
            // user.
            var model = new HirinigDetailsModel()
            {
                ApplyForJobCode = appliedApi.ApplyForJobCode.GetValueOrDefault(),
                CreatedBy = CurrentUser.UserCode,
                ForeignerUserCode = foreignerUserCode,
                HirinigDate = clientCurrentDate,
                HirinigDateHijri = DateUtilities.ConvertDateToHijri(clientCurrentDate)
            };

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> HireResult(HirinigDetailsModel model)
        {
            try
            {
                var res = await _apiRecruitmentService.SaveHiringDetails(model);
                if (res.IsSucceded)
                {
                    // On success the reply also tells the client whether the hired email was sent,
                    // as reported by the service.
                    return Json(new { isSuccess = res.IsSucceded, message = ValidationMessageRes.SaveSuccess, sentEmailIsHired = res.Response.SentEmailIsHired });
                }
                else
                {
                    return Json(new { isSuccess = false, message = ValidationMessageRes.SaveFailed, sentEmailIsHired = false });
                }
            }
            catch (Exception ex)
            {

                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Hire Candidate Error", false);
            }

            // Reached only after an exception. Unlike the replies above, this one has no
            // sentEmailIsHired field.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> PendingHireResult(int applyForJobCode)
        {
            try
            {
                // Sends IsHired as null for the given application, which puts the application back
                // into the pending state this action is named for.
                var res = await _apiRecruitmentService.UpdateCandidateIsHired(new ApplyForJobApiModel { ApplyForJobCode = applyForJobCode, IsHired = null });

                return Json(new { isSuccess = res.IsSucceded, message = res.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed});
            }
            catch (Exception ex)
            {
                
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Hire Candidate Error", false);
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpGet]
        public async Task<ActionResult> GetSecurityUserBranchForReqJob(int applyForJobCode)
        {
            // Only the service's Response is returned. Its success flag and message are dropped.
            var result = (await _apiRecruitmentService.GetSecurityUserBranchForReqJob(applyForJobCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
