/*
 * Serves the appraisal-setting screens of the PMS area by turning browser and Kendo grid requests
 * into calls on an injected performance-system API service. Read actions return views, partial
 * views or JSON, and write actions return a JSON object with a success flag and a message. The
 * Kendo paging state is sent to the API for the main setting list and the question list. The
 * employee-filter and question-template lists are fetched whole and then paged in memory. Every
 * action that calls the API needs its asynchronous response, which carries IsSucceded, Message,
 * StatusCode and Response. Each write action catches exceptions, logs them and returns a generic
 * error message.
 */
#region Using Directives

using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using Models.PMS.PerformanceSystem.QuestionTemplate;
using Newtonsoft.Json;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

#endregion
namespace ERPWeb.Areas.PMS.Controllers
{
	/// <summary>
	/// Inherits helpers from BaseController, such as ConvertDataSourceRequestToPagingRequest,
	/// ResponseFailedMessage, GetModelError, GetDecryptedParam, ConnectionString and
	/// CurrentLanguage. Each action carries its own DALTATOPermissionAction privilege list.
	/// </summary>
	public class AppraisalSettingController : BaseController
	{
		/// <summary>
		/// The one gateway to the performance-system API. Only the report list is read outside it,
		/// through BLL.Common.ReportsRepository.
		/// </summary>
		private readonly ERPWeb.Areas.PMS.IServices.IApiPerformanceSystemService _apiService;
        public AppraisalSettingController(ERPWeb.Areas.PMS.IServices.IApiPerformanceSystemService apiPMSService)
        { 
            _apiService = apiPMSService;  
        }

        /// <summary>
        /// Among the actions here, only Index also carries the Audit attribute. It returns the
        /// default view with no model.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> AppraisalSetting_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // Copies the grid's page, sort and filter state onto the search model, so the API does
            // the paging on the server.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // When the API response is null, an empty PagingResult is used instead, so the grid
            // gets an empty result rather than a null.
            var Result = (await _apiService.AppraisalSetting_Read(search)).Response
                         ?? new DALTATOArchitectureBase.Paging.PagingResult<AppraisalSettingModel>();

            return Json(ConvertPagingResultToDataSourceResult(Result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Serves both the add and edit forms: a null id gives a blank model, and a value loads the
        /// stored setting.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26075, 26075 })]
        public async Task<ActionResult> Save(int? id)
        {
            AppraisalSettingModel model;

            if (id != null)
            {
                var apiResponse = await _apiService.GetAppraisalSetting(id);
                if (!apiResponse.IsSucceded)
                {
                    // A failed lookup stops here, before any ViewBag lists are loaded.
                    return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
                }
                model = apiResponse.Response;
                // Total is derived for display as KPIPercentage + CompetencyPercentage, for
                // example 60 + 40 gives 100. It is recomputed on every load.
                model.AppraisalSettingDetails.ForEach(x => { x.Total = x.KPIPercentage + x.CompetencyPercentage; });
            }
            else
            {
                model = new AppraisalSettingModel();
            }

            // A null track list becomes an empty list, so the placeholder insert below still
            // works.
            var evaluationTrackList = (await _apiService.GetEvaluationTrackList()).Response ?? new List<EvaluationTrackModel>();
            // eTrackList is the same list object, so the insert changes the list that came back
            // from the API.
            var eTrackList = evaluationTrackList;
            var selectTrackItem = new EvaluationTrackModel
            {
                EvaluationTrackCode = 0,
                Name = "Select",
                Arabic_Name = "اختر",
            };

            // Puts a "Select" entry with code 0 first in the list, in English and Arabic, ahead of
            // the real evaluation tracks.
            eTrackList.Insert(0, selectTrackItem);
            ViewBag.EvaluationTrack = eTrackList;

            var reportRepo = new BLL.Common.ReportsRepository(ConnectionString, CurrentLanguage);
            // The report list comes from the database through ConnectionString and
            // CurrentLanguage, not through the API service.
            ViewBag.reports = reportRepo.GetReports(8);

            var subEvaluations = await _apiService.GetSubEvaluationList();
            ViewBag.SubEvaluation = subEvaluations.Response;

            // Ajax callers get the form as a partial view. Other callers get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26078, 26082 })]
        public async Task<ActionResult> Save(AppraisalSettingModel model)
        {

            // Validation errors are returned as JSON with success false, and the API is not
            // called.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A non-null AppraisalSettingCode means an existing setting, so Edit is called. A
                // null code falls through to Add.
                if (model.AppraisalSettingCode != null)
                {
                    var resultEdit = await _apiService.EditAppraisalSetting(model);
                    return resultEdit.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(resultEdit.Message, resultEdit.StatusCode);
                }

                var result = await _apiService.AddAppraisalSetting(model);
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception is only logged. Control then falls through to the generic error
                // JSON below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save  Appraisal Setting Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26077 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveAppraisalSetting(id);
                // A failed removal goes through ResponseFailedMessage with the API's message and
                // status code, just as the save actions do.
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete   Evaluation Track Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> Details(int id)
        {
            var apiResponse = await _apiService.GetAppraisalSettingDetails(id);
            if (!apiResponse.IsSucceded)
            {
                return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            // A successful call that returns no model is handled the same way as a failed call,
            // because the Total calculation below needs a model.
            if (apiResponse.Response == null)
            {
                return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            var model = apiResponse.Response;
            // Same derived Total as in Save, so the details view shows KPI plus competency for
            // each row.
            model.AppraisalSettingDetails.ForEach(x => { x.Total = x.KPIPercentage + x.CompetencyPercentage; });

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> View(string strId)
        {
            // Starts at 0, so an empty or missing strId ends up as null after the next mapping.
            int? idView = 0;
            if (!string.IsNullOrEmpty(strId))
                idView = GetDecryptedParam(strId);

            // A decrypted or default value of 0 becomes null, so the API gets null rather than a
            // zero id.
            idView = idView == 0 ? null : idView;

            var result = await _apiService.GetAppraisalSetting(idView);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage(result.Message, result.StatusCode);
            }
            var model = result.Response;
            model.AppraisalSettingDetails.ForEach(x => { x.Total = x.KPIPercentage + x.CompetencyPercentage; });

            // Unlike Save, this view also loads the subject-to-evaluate list. It does not add the
            // "Select" placeholder to the track list.
            var subJectToAppraiseList = await _apiService.GetSubjectToEvaluateList();
            ViewBag.SubjectToEvaluate = subJectToAppraiseList.Response;

            var subEvaluations = await _apiService.GetSubEvaluationList();
            ViewBag.SubEvaluation = subEvaluations.Response;

            var apiTrackResult = await _apiService.GetEvaluationTrackList();
            ViewBag.EvaluationTrack = apiTrackResult.Response;

            var reportRepo = new BLL.Common.ReportsRepository(ConnectionString, CurrentLanguage);
            ViewBag.reports = reportRepo.GetReports(8);

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);

        }

        /// <summary>
        /// The browser may cache this response for 60 seconds, so a setting added in that time may
        /// not show until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAppraisalSettingList()
        {
            var result = await _apiService.GetAppraisalSettingList();
            // A null list becomes an empty list, so the client gets an empty JSON array rather
            // than null.
            result.Response = result.Response != null ? result.Response : new List<AppraisalSettingModel>();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Cached on the client for 60 seconds per URL, so each appraisalSettingCode query string
        /// gets its own cache entry.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAppraisalSettingSubEvaluationList(int appraisalSettingCode)
        {
            var result = await _apiService.GetAppraisalSettingSubEvaluationList(appraisalSettingCode);
            result.Response = result.Response != null ? result.Response : new List<SubEvaluationListModel>();
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26075 })]
        public async Task<ActionResult> UpdateSettingDetailView(AppraisalSettingModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                var result = await _apiService.UpdateSettingDetailView(model);
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Update Setting Detail View Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> GetAppraisalSettingEmployeeFilter([DataSourceRequest] DataSourceRequest request, int appraisalSettingCode)
        {

            // The API returns the whole employee list for the setting. Kendo's ToDataSourceResult
            // then pages, sorts and filters it in memory.
            var result = (await _apiService.GetAppraisalSettingEmployeeFilter(appraisalSettingCode)).Response ?? new List<AppraisalSettingEmployeeFilterModel>();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> GetAppSettingEmployeeOutFilter([DataSourceRequest] DataSourceRequest request, int appraisalSettingCode)
        {
            // Same in-memory paging as GetAppraisalSettingEmployeeFilter, but the list comes from
            // the API's out-filter call.
            var result = (await _apiService.GetAppSettingEmployeeOutFilter(appraisalSettingCode)).Response ?? new List<AppraisalSettingEmployeeFilterModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [System.Web.Mvc.HttpPost]
        [JsonFilter(Param = "AppraisalSettingEmployeeList", JsonDataType = typeof(List<AppraisalSettingEmployeeModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26078 })]
        public async Task<ActionResult> SaveAppraisalSettingEmployee(List<AppraisalSettingEmployeeModel> AppraisalSettingEmployeeList)
        {

            try
            {
                // The whole list goes to the API in one call. No ModelState check runs before it.
                var result = await _apiService.SaveAppraisalSettingEmployee(AppraisalSettingEmployeeList);
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save AppraisalSetting Employee Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26080 })]
        public ActionResult LoadAppraisalSettingPeriod(int appraisalSettingCode)
        {
            // The setting code itself is the model of the period partial view.
            return PartialView("_IndexAppraisalSettingPeriod", appraisalSettingCode);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> LoadAppraisalSettingUserResponsible(int appraisalSettingCode, bool usedInGoal)
        {
            // Delegates to GetAppraisalSettingUserResponsible, so both routes give the same
            // result.
            return await GetAppraisalSettingUserResponsible(appraisalSettingCode, usedInGoal);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26074 })]
        public async Task<ActionResult> GetAppraisalSettingUserResponsible(int appraisalSettingCode, bool usedInGoal)
        {
            // This blank instance is replaced on success. On failure the method returns early, so
            // the blank instance never reaches a view.
            var viewModel = new AppraisalSettingUserResponsibleModel();
            var result = await _apiService.GetAppraisalSettingUserResponsible(appraisalSettingCode);

            if (result.IsSucceded)
            {
                viewModel = result.Response;
            }
            else
            {
                return ResponseFailedMessage(result.Message, result.StatusCode);
            }

            // The code and the UsedInGoal flag from the request overwrite any values returned by
            // the API.
            viewModel.AppraisalSettingCode = appraisalSettingCode;
            viewModel.UsedInGoal = usedInGoal;

            if (Request.IsAjaxRequest())
            {
                return PartialView("_IndexAppraisalSettingUserResponsible", viewModel);
            }
            // Non-Ajax requests render the view named "index" with the responsible-user model.
            return View("index", viewModel);

        }


        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26078 })]
        public async Task<ActionResult> SaveAppraisalSettingUserResponsible(AppraisalSettingUserResponsibleModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                var result = await _apiService.SaveAppraisalSettingUserResponsible(model);
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Appraisal SettingUser Responsible Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26078 })]
        public async Task<ActionResult> loadGridEmployeeEvaluation(int appraisalSettingCode)
        {
            var subJectToAppraiseList = await _apiService.GetSubjectToEvaluateList();
            ViewBag.SubjectToEvaluate = subJectToAppraiseList.Response;

            // Unlike Save and View, this loads only the sub-evaluations attached to the given
            // setting, not the general list.
            var subEvaluations = await _apiService.GetAppraisalSettingSubEvaluationList(appraisalSettingCode);
            ViewBag.SubEvaluation = subEvaluations.Response;

            return PartialView("_IndexEmployeeEvaluation", appraisalSettingCode);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26141 })]
        public ActionResult IndexAppraisalSettingQuestions(string referenceId)
        {
            // The referenceId is URL-decrypted and converted to an int. Convert.ToInt32 returns 0
            // for a null string and throws a FormatException for non-numeric text.
            int appraisalSettingDetailCode = Convert.ToInt32(EncryptionManager.DecryptUrl(referenceId));
            ViewBag.appraisalSettingDetailCode = appraisalSettingDetailCode; 
            return View();
        }


        public async Task<ActionResult> AppraisalSettingQuestions_Read([DataSourceRequest] DataSourceRequest request, int? jobQuestionTypeCode, int appraisalSettingDetailCode)
        {
            // jobQuestionTypeCode may be null, and it is passed on to the API unchanged as
            // QuestionTypeCode.
            var appraisalSettingDetailQuestionSearchModel = new AppraisalSettingDetailQuestionSearchModel
            {
                QuestionTypeCode = jobQuestionTypeCode,
                AppraisalSettingDetailCode = appraisalSettingDetailCode,
            };
            // The question grid is paged on the server, as AppraisalSetting_Read is.
            appraisalSettingDetailQuestionSearchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResponse = await _apiService.AppraisalSettingQuestions_Read(appraisalSettingDetailQuestionSearchModel);

            // On failure the API's Response is serialized as it is, rather than being wrapped in a
            // DataSourceResult.
            return apiResponse.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(apiResponse.Response), JsonRequestBehavior.AllowGet) : Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> QuestionTemplate_Read([DataSourceRequest] DataSourceRequest request, int? questionTypeCode, int appraisalSettingDetailCode)
        {
            var apiResponse = await _apiService.GetQuestionTemplateForAppraisalSettingDetail(questionTypeCode, appraisalSettingDetailCode);

            // On success the template list is paged in memory by Kendo. On failure the raw
            // Response is returned, as in AppraisalSettingQuestions_Read.
            return apiResponse.IsSucceded ? Json(apiResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet) : Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26142 })]
        public ActionResult SaveAppraisalSettingQuestion(int id)
        {
            // Builds a blank question bound only to the detail code taken from id. The POST
            // overload below receives the filled-in list.
            var questionTemplate = new AppraisalSettingDetailQuestionModel();
            questionTemplate.AppraisalSettingDetailCode = id;

            if (Request.IsAjaxRequest())
            {
                return PartialView(questionTemplate);
            }

            return View(questionTemplate);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26142, 26145 })]
        [System.Web.Mvc.HttpPost]
        [JsonFilter(Param = "lstAppraisalSettingDetailQuestion", JsonDataType = typeof(List<AppraisalSettingDetailQuestionModel>))]
        public async Task<ActionResult> SaveAppraisalSettingQuestion(List<AppraisalSettingDetailQuestionModel> lstAppraisalSettingDetailQuestion)
        {
            try
            {
                var resultApi = await _apiService.SaveAppraisalSettingQuestion(lstAppraisalSettingDetailQuestion);
                // A failure returns success false with the API's message directly, rather than
                // going through ResponseFailedMessage.
                return resultApi.IsSucceded ? Json(new { success = resultApi.IsSucceded, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = resultApi.IsSucceded, message = resultApi.Message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Appraisal Setting Question Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26142, 26145 })]
        [System.Web.Mvc.HttpPost]
        public async Task<ActionResult> RemoveAppraisalSettingQuestion(int id)
        {
            try
            {
                var apiResult = await _apiService.RemoveAppraisalSettingQuestion(id);
                // The reply follows the same pattern as SaveAppraisalSettingQuestion: the success
                // flag comes from the API, and the API's message is used on failure.
                return apiResult.IsSucceded ? Json(new { success = apiResult.IsSucceded, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = apiResult.IsSucceded, message = apiResult.Message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Remove Appraisal Setting Question Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

    }
}
