/*
 * Serves the recruitment CV bank screens: a paged grid of stored CVs, deletion, a candidate
 * profile with its detail grids, and a form for entering an offline CV with its work experience.
 * Every action hands its work to the injected recruitment service and turns the service response
 * into a view or Kendo grid JSON. Failures come back through ResponseFailedMessage or as an error
 * JSON. The offline CV form depends on call order: AddCv puts the current recruit employee code in
 * the session, and the experience actions read it back from there, so AddCv must run first in the
 * same session.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.BasicData;
using Models.Common;
using Models.Recruitment;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using DAL.Base45;
using DALTATO.Integration.Dto;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CVBankController : BaseController
    {
        /// <summary>
        /// Service behind every action here; the controller holds no data of its own apart from the
        /// session key RecruitEmployeeCode.
        /// </summary>
        private readonly IApiRecruitmentService _recruitmentService;
        public CVBankController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }
        [Audit]
        public ActionResult Index()
        {
            // Privilege 5158 governs the page itself; the grid and delete actions below are not
            // covered by this check.
            if (!CheckAuthorization(5158))
                return View(UnAuthorized);
            return View();
        }
        public async Task<ActionResult> CVBank_Read([DataSourceRequest] DataSourceRequest request, CVBankSearchModel search)
        {
            // The Kendo page, sort and filter settings are turned into the service's paging
            // request, so the service does the paging and the result is converted back unchanged.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _recruitmentService.GetCVBanks_Read(search);
            if (!response.IsSucceded) return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5159, 5161 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Requires privilege 5159 or 5161 through the attribute; a failed service response
                // is returned with its own message and status code.
                var response = await _recruitmentService.RemoveCVBank(id);
                return response.IsSucceded ? Json(new { success = true, msg = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception is only logged, and the client then gets the general error JSON
                // below instead of an exception page.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete   Recruit Employee Error", false);
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }
        public async Task<ActionResult> ProfileDetails(string strforeignerUserCode, string strIsFromCVBank)
        {
            // Both query values arrive encrypted; the flag is URL-decoded and decrypted before
            // Convert.ToBoolean reads it as "true" or "false".
            int foreignerUserCode = ERPWeb.Controllers.BaseController.GetDecryptedParam(strforeignerUserCode);
            bool isFromCVBank = Convert.ToBoolean(BLL.Base.EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strIsFromCVBank)));
            var responseCandidateDetails = await _recruitmentService.GetCandidateDetails(foreignerUserCode);
            if (isFromCVBank)
            {
                // A CV bank entry stops being treated as one when the service reports that the
                // offline candidate's data is already in online recruitment; for example, a
                // response of true turns the flag to false.
                var responseOfflineCandidate = await _recruitmentService.CheckOfflineCandidateAddDataInOnlineRec(foreignerUserCode);
                isFromCVBank = !responseOfflineCandidate.Response;
            }

            ViewBag.IsFromCVBank = isFromCVBank;
            // The service response is cast to the full candidate model that the profile view
            // expects.
            var recruitEmployeeDetails = (RecruitEmployeeModel)responseCandidateDetails.Response;
            ViewBag.ForeignerUserCode = foreignerUserCode;

            return View(recruitEmployeeDetails);
        }

        public async Task<ActionResult> RecruitEmployeeContact_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeContacts(employeeCode);
            // A failed call gives an empty list, so the grid shows no rows rather than an error;
            // the same pattern is used by the other detail grids below.
            var data = new List<RecruitEmployeeContactModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeContactModel>());

            // ToDataSourceResult pages and sorts the whole list in memory, because the service
            // returns every contact for the employee.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeReference_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeReferences(employeeCode);
            var data = new List<RecruitEmployeeReferenceModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeReferenceModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeExperiance_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeExperiances(employeeCode);
            var data = new List<RecruitEmployeeExperianceModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeExperianceModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeEducation_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeEducations(employeeCode);
            var data = new List<RecruitEmployeeEducationModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeEducationModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeSkill_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeSkills(employeeCode);
            var data = new List<RecruitEmployeeSkillModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeSkillModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeTraining_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeTrainings(employeeCode);
            var data = new List<RecruitEmployeeTrainingModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeTrainingModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> RecruitEmployeeCertificate_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var response = await _recruitmentService.GetRecruitEmployeeCertificates(employeeCode);
            var data = new List<RecruitEmployeeCertificateModel>(response.IsSucceded ? response.Response : new List<RecruitEmployeeCertificateModel>());

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetAppliedJobsByRecJob_Read([DataSourceRequest] DataSourceRequest request, int? foreignerUserCode)
        {
            // A code of 0 returns a null JSON body; a null code is not equal to 0, so it goes on
            // to the search unfiltered by candidate.
            if (foreignerUserCode == 0) return Json(null, JsonRequestBehavior.AllowGet);
            var searchModel = new RecruitJobCandidatesSearch
            {
                SrchForeignerUserCode = foreignerUserCode,
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request),

            };
            var resposne = await _recruitmentService.GetAppliedJobsByRecJob(searchModel);

            return GetJsonResultFromResponsePagingResult(resposne);
        }
        /// <summary>
        /// Privilege 5159 or 5160; with a decrypted code of 0 or less, the form opens empty for a
        /// new offline CV.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5159, 5160 })]
        public async Task<ActionResult> AddCv(string strforeignerUserCode)
        {
            int foreignerUserCode = ERPWeb.Controllers.BaseController.GetDecryptedParam(strforeignerUserCode);
            AddCvOfflineModel model = new AddCvOfflineModel();
            model.RecruitEmployeeModel = new ApiRecruitEmployeeModel();
            model.RecruitEmployeeExperianceModel = new List<RecruitEmployeeExperianceModel>();
            if (foreignerUserCode > 0)
            {
                // An existing candidate is loaded by the foreigner user code, and the candidate's
                // employee code is stored in the session for the experience actions.
                var respose = await _recruitmentService.GetRecruitEmployeeByForeignerUser(foreignerUserCode);

                model.RecruitEmployeeModel = respose.Response;
                Session["RecruitEmployeeCode"] = model.RecruitEmployeeModel.RecruitEmployeeCode;

                var experiance = await _recruitmentService.GetRecruitEmployeeExperiances(model.RecruitEmployeeModel.RecruitEmployeeCode);
                // A null experience list becomes an empty one, so the view can list it without a
                // null check.
                model.RecruitEmployeeExperianceModel = experiance.Response != null ? experiance.Response : new List<RecruitEmployeeExperianceModel>();
            }

            var cityRepo = new CityRepository(ConnectionString, CurrentLanguage);
            // Cities are loaded for the candidate's country; for a new CV this is the country code
            // of an empty model.
            var cities = cityRepo.GetCitiesByCountry(model.RecruitEmployeeModel.CountryCode);
            // An empty list replaces null or no cities, so the city dropdown always gets a list to
            // bind.
            if (cities == null || cities.Count <= 0)
            {
                ViewBag.Cities = new List<Models.Common.CityModel>();
            }
            else
            {
                ViewBag.Cities = cities;
            }
            ViewBag.CurrentUserFolderName = CurrentUserFolderName;
            // These folder values let the view place uploaded files in the user's and branch's
            // temporary archive folders.
            ViewBag.TempArchiveFolder = CommonHelper.SelectedBranch.TempArchiveFolder;
            return View(model);
        }
        /// <summary>
        /// Requires privilege 5162, which is separate from the privileges on the GET form.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5162 })]
        [HttpPost]
        public async Task<ActionResult> AddCv(ApiRecruitEmployeeModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });
            try
            {
                WebApiResponse<int> apiResponse = new WebApiResponse<int>();
                // The password stored under the config key DefualtPassword is read on every save
                // and placed on the model before the CV is sent to the service.
                var lastPassword = DapperDataLayer.Query<string>(ConnectionString, "select ConfigValue from ConfigParameter where ConfigKey ='DefualtPassword'", null).FirstOrDefault();
                model.ForeignerUserPassword = lastPassword;
                // A positive employee code means the CV already exists and is edited; 0 or less
                // adds a new one.
                if (model.RecruitEmployeeCode > 0)
                {
                    apiResponse = await _recruitmentService.EditOfflineCv(model);
                }
                else
                {
                    apiResponse = await _recruitmentService.AddOfflineCv(model);
                }
                if (apiResponse.IsSucceded)
                {
                    // The code returned by the service replaces the session value, so experience
                    // rows saved next attach to the CV just added or edited.
                    Session["RecruitEmployeeCode"] = apiResponse.Response;
                }
                return apiResponse.IsSucceded ? Json(new { success = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Recruit Employee  Error", false);
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }


        public async Task<ActionResult> SaveEmployeeExperianceCv(int? id)
        {
            // With an id, the existing experience is loaded for editing; without one, a blank
            // model opens for a new row.
            var model = id.HasValue ? (await _recruitmentService.GetEmployeeExperiance(id.Value)).Response : new RecruitEmployeeExperianceModel();

            // An AJAX request gets only the partial, for use inside a popup on the CV form.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }
        [HttpPost]
        public async Task<ActionResult> SaveEmployeeExperianceCv(RecruitEmployeeExperianceModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });

            // A posted employee code of 0 is replaced by the one AddCv stored in the session,
            // tying the row to the CV being entered.
            model.RecruitEmployeeCode = model.RecruitEmployeeCode == 0 ? (int)Session["RecruitEmployeeCode"] : model.RecruitEmployeeCode;
            try
            {
                var apiResponse = new WebApiResponse<int>();
                // An experience code present means edit; a null code means a new row is added.
                if (model.RecruitEmployeeExperianceCode.HasValue)
                {
                    apiResponse = await _recruitmentService.EditEmployeeExperianceCv(model);

                }
                else
                {
                    apiResponse = await _recruitmentService.AddEmployeeExperianceCv(model);
                }
                return apiResponse.IsSucceded ? Json(new { success = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Recruit Employee Experiance Error", false);
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }
        public async Task<ActionResult> GetEmployeeExperiancePartial()
        {
            // The list is rebuilt for the CV held in the session, so it reflects rows saved
            // through the popup.
            int recruitEmployeeCode = (int)Session["RecruitEmployeeCode"];
            var experiance = await _recruitmentService.GetRecruitEmployeeExperiances(recruitEmployeeCode);
            return PartialView("_EmployeeExperianceCvOffline", experiance.Response);
        }
        public async Task<JsonResult> GetVisaStatus()
        {
            // Visa status is not output-cached, unlike the three lookups below.
            var response = await _recruitmentService.GetVisaStatus();
            IList<VisaStatusModel> data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The client may cache this lookup for 60 seconds, so position changes can take up to a
        /// minute to appear in an open browser.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPositions()
        {
            var response = await _recruitmentService.GetAllPosition();
            List<JobCustomModel> data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Cached on the client for 60 seconds like the position list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCompanyDomain()
        {
            var response = await _recruitmentService.GetCompanyDomains();
            IList<CompanyDomainModel> data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Cached on the client for 60 seconds like the position list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCompanySize()
        {
            var response = await _recruitmentService.GetCompanySizeList();
            IList<CompanySizeModel> data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
