/*
 * Serves a signed-in foreign user's view of the job offers they applied to: the landing page, the
 * grid data behind it, a read-only breakdown of one offer, and changes to an offer's status. The
 * grid read and the ownership check both fetch the same list of applied offers for the current
 * foreigner user code and language. OfferDetails and JobOfferChangeStatus consult that list before
 * acting on a given offer code. Index is where a branch passed in the query string gets stored
 * when no branch is selected yet.
 */
using BLL.Base;
using BLL.Common;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class JobOffersAppliedController : BaseForeignerController
    {
        private readonly IJobOfferService _jobOfferService;

        public JobOffersAppliedController(IJobOfferService jobOfferService)
        {
            this._jobOfferService = jobOfferService;
        }

        [ForeignerAudit]
        public ActionResult Index(string branch)
        {
            // With no branch in the query and none stored, access is refused; a query branch is
            // only stored when none is already selected, otherwise it is ignored.
            if (string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
                return View(UnAuthorizedForeigner);
            if (!string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
                this.FillForeignerBranch(branch);


            // The module licence check runs after branch handling, so a branch may be stored even
            // when the page is then refused.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");


            ViewBag.ImgPath = "../assets/Online/images/bg-5.jpg";

            return View();
        }

        public ActionResult JobOffersApplied_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The grid request's paging, sorting and filtering are applied to the current user's
            // list only.
            var offers = _jobOfferService.GetJobOffersAppliedByForeignuserCode(CurrentUser.ForeignerUserCode, CurrentLanguage);
            return Json(offers.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        public ActionResult OfferDetails(int recruitJobCode, int foreignerUserCode, int? jobOfferCode)
        {
            // Ownership is checked only when an offer code is given; without one, 0 is passed to
            // the service.
            if (jobOfferCode.HasValue && !IsOwnJobOffer(jobOfferCode.Value))
                return HttpNotFound();
            var offerDetails=_jobOfferService.GetOfferDetailsById(jobOfferCode??0, CurrentLanguage);
            var parametersList = _jobOfferService.GetJobOfferParameters(recruitJobCode);

            // A null detail list is treated as empty, so every rebuilt value below comes out null.
            var existingDetails = offerDetails.JobOfferDetails ?? new List<JobOfferDetailModel>();


            // Builds one row per parameter of the job, in the parameter list's order, taking the
            // first saved detail with the same parameter code; a parameter with no saved detail
            // gets null values.
            offerDetails.JobOfferDetails = parametersList.Select(param =>
            {
                var existingDetail = existingDetails.FirstOrDefault(p => p.JobOfferParameterCode == param.JobOfferParameterCode);
                return new JobOfferDetailModel
                {
                    JobOfferParameterCode = param.JobOfferParameterCode,
                    OrderNo = param.StepNumber,
                    ParameterType = param.ParameterType,
                    ParameterName = param.Name,
                    ParameterNameAr = param.Arabic_Name,

                    ParameterValue = existingDetails.Where(p => p.JobOfferParameterCode == param.JobOfferParameterCode).Select(s=>s.ParameterValue).FirstOrDefault(),
                    ParameterValue2 = existingDetails.Where(p => p.JobOfferParameterCode == param.JobOfferParameterCode).Select(s=>s.ParameterValue2).FirstOrDefault() ,
                    ParameterValueEn = existingDetails.Where(p => p.JobOfferParameterCode == param.JobOfferParameterCode).Select(s=>s.ParameterValueEn).FirstOrDefault() ,


                };
            }).ToList();


            offerDetails.RecruitJobName = _jobOfferService.GetJobName(recruitJobCode, CurrentLanguage);


            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);

            ViewBag.Curriences = lookupRepository.GetCurriences();
            // These flags put the shared add-offer partial into view-only mode.
            ViewBag.IsViewDetails = true;
            ViewBag.RecruitJobCode = recruitJobCode;
            ViewBag.ForeignerUserCode = foreignerUserCode;
            ViewBag.IsEdit =false;


            return PartialView("_AddOffer", offerDetails);

        }


        [HttpPost]
        public ActionResult JobOfferChangeStatus(int JobOfferCode , byte OfferStatus)
        {
            try
            {
                bool success;
                string message;
                // Offers outside the user's applied list get the same failure message as a failed
                // save.
                if (!IsOwnJobOffer(JobOfferCode))
                    return Json(new { Success = false, Message = ValidationMessageRes.SaveFailed });
                // Any positive result from the service counts as success; zero or negative reports
                // a failed save.
                if (_jobOfferService.JobOfferChangeStatus(JobOfferCode, OfferStatus) > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new
                {
                    Success = success,
                    Message = message
                });
            }
            catch (Exception exp)
            {
                // The exception is logged and control falls through to the general error response.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Job Offer Change Status Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Fetches the whole applied list again on each call; a null list or an absent code yields
        /// false.
        /// </summary>
        private bool IsOwnJobOffer(int jobOfferCode)
        {
            var offers = _jobOfferService.GetJobOffersAppliedByForeignuserCode(CurrentUser.ForeignerUserCode, CurrentLanguage);
            return offers != null && offers.Any(o => o.JobOfferCode == jobOfferCode);
        }

    }
}
