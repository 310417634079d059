/*
 * Serves the competency-setting pages of the performance system, and the grid data behind them, by
 * forwarding each request to the injected API service and shaping its reply for Kendo grids,
 * partial views or JSON. An edit flag kept in TempData is set when the evaluation-setting page
 * opens and is then read by the type-setting, indicator and attendance actions, so that page has
 * to be opened first or those views treat the data as read-only. Read actions turn a null result
 * into an empty list before paging, so grids get rows rather than an error. Save and submit
 * actions return a success/message object, pass API failures to ResponseFailedMessage, and log
 * exceptions before returning a generic error.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using Models.Base;
using ERPWeb.Areas.PMS.IServices;
using Models.Base.Resources;
using BLL.Base;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CompetencySettingController : BaseController
    {
        /// <summary>
        /// Every action reaches the back end through this service; the controller keeps no data of
        /// its own apart from the TempData flag.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        /// <summary>
        /// Peek reads the flag without marking it for removal, so it survives across the chain of
        /// requests from one page. A missing key yields false, which makes every view read-only.
        /// </summary>
        private bool CanEdit
        {
            get { return Convert.ToBoolean(TempData.Peek("CanEdit") ?? false); }

            set { TempData["CanEdit"] = value; }
        }

        /// <summary>
        /// The service is supplied by the constructor and never replaced.
        /// </summary>
        public CompetencySettingController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }


        // GET: PMS/CompetencySetting
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }



        /// <summary>
        /// A null Response becomes an empty list, so ToDataSourceResult still returns a valid grid
        /// payload. Paging, sorting and filtering from the request are applied in memory to the
        /// whole list the API returns.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> CompetencySetting_Read([DataSourceRequest]DataSourceRequest request, int appraisalSettingCode)
        {
            var result = (await _apiService.GetCompetencySettingSearch(appraisalSettingCode)).Response;
            if (result is null)
            {
                result = new List<CompetencySettingGridModel>();
            }
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> CompetencyEvaluationSetting(string strAppraisalSettingDetailCode, string strCanEdit)
        {
            // The detail code and the edit flag both arrive as encoded strings and are turned into
            // plain values here.
            int appraisalSettingDetailCode = GetDecryptedParam(strAppraisalSettingDetailCode);
            // Starts from the stored flag and passes it by ref, so the helper can replace it. The
            // result is written back to TempData, where later requests for sub-grids and partial
            // views read it.
            bool CanEdit = this.CanEdit;
            GetDecryptedBoolParam(strCanEdit, ref CanEdit);
            this.CanEdit = CanEdit;
            var result = await _apiService.GetCompetencySetting(appraisalSettingDetailCode);
            var model = result.Response;
            // With a null model the view receives null. Otherwise the flag is copied onto the
            // master and onto each row so every row renders with the same edit state.
            if (model != null)
            {
                model.CanEdit = CanEdit;
                if (model.CompetencySettings != null)
                {
                    model.CompetencySettings.ForEach(item => item.CanEdit = CanEdit);
                }
            }
            ViewBag.appraisalSettingDetailCode = appraisalSettingDetailCode;
            ViewBag.CanEdit = CanEdit;
            // The rule lookup goes to ViewBag for the view to use alongside the model.
            var competencyTypeWithRule = (await _apiService.GetCompetencyTypeWithRuleList()).Response;
            ViewBag.CompetencyTypeWithRule = competencyTypeWithRule;
            // AJAX requests get the partial view so it can be loaded into an existing page; direct
            // navigation gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> CompetencyEvaluationSetting_Read([DataSourceRequest]DataSourceRequest request, int appraisalSettingDetailCode)
        {
            // Calls the same API method as CompetencyEvaluationSetting but returns only the child
            // rows. The flag comes from TempData, so it matches what the page was opened with.
            var list = (await _apiService.GetCompetencySetting(appraisalSettingDetailCode)).Response.CompetencySettings;
            if (list is null)
            {
                list = new List<CompetencySettingByIdModel>();
            }
            list.ForEach(item => item.CanEdit = CanEdit);
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The JsonFilter attribute is set to bind the posted JSON to competencySettingList as a
        /// List&lt;CompetencySettingModel&gt;.
        /// </summary>
        [JsonFilter(Param = "competencySettingList", JsonDataType = typeof(List<CompetencySettingModel>))]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsEdit })]
        public async Task<ActionResult> SaveCompetencySetting(List<CompetencySettingModel> competencySettingList)
        {
            try
            {
                var result = await _apiService.SaveCompetencySetting(competencySettingList);
                // On success the client gets SaveSuccess; otherwise the API's message and status
                // code go to ResponseFailedMessage. Only an exception reaches the generic error
                // below.
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged in full and then swallowed, so the client sees success
                // false with GeneralError rather than an error page.
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERR, "Save Competency Setting Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsEdit })]
        [HttpPost]
        public async Task<ActionResult> SubmitSubCompetencySetting(int appraisalSettingDetailCode)
        {
            try
            {
                var result = await _apiService.SubmitSubCompetencySetting(appraisalSettingDetailCode);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERR, "Submit Sub Competency Setting Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Reads CanEdit from TempData without setting it, so the value comes from the last
        /// CompetencyEvaluationSetting request. The competency lookup is loaded after the model and
        /// placed in ViewBag for the partial.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> GetCompetencyTypeSetting(int competencySettingCode)
        {
            var result = await _apiService.GetCompetencyTypeSetting(competencySettingCode);
            var model = result.Response;
            if (model != null)
            {
                model.CanEdit = CanEdit;
                if (model.CompetencyTypeSettings != null)
                {
                    model.CompetencyTypeSettings.ForEach(item => item.CanEdit = CanEdit);
                }
            }
            ViewBag.competencySettingCode = competencySettingCode;
            ViewBag.CanEdit = CanEdit;
            var competencyList = (await _apiService.GetCompetencyList()).Response;
            ViewBag.CompetencyList = competencyList;
            // The partial name is fixed, so this action always returns that view, whatever kind of
            // request made it.
            return PartialView("_IndexCompetencieIndicators", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> GetCompetencyTypeSetting_Read([DataSourceRequest]DataSourceRequest request, int competencySettingCode)
        {
            // Calls the same API method as GetCompetencyTypeSetting and keeps only its
            // type-setting rows, each marked with the stored edit flag.
            var list = (await _apiService.GetCompetencyTypeSetting(competencySettingCode)).Response.CompetencyTypeSettings;
            if (list is null)
            {
                list = new List<CompetencyTypeSettingByIdModel>();
            }
            list?.ForEach(item => item.CanEdit = CanEdit);
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [JsonFilter(Param = "competencyTypeSettingList", JsonDataType = typeof(List<CompetencyTypeSettingModel>))]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsEdit })]
        public async Task<ActionResult> SaveCompetencyTypeSetting(List<CompetencyTypeSettingModel> competencyTypeSettingList)
        {
            try
            {
                var result = await _apiService.SaveCompetencyTypeSetting(competencyTypeSettingList);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERR, "Save Competency Setting Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> IndexCompetencyIndicatorsEvaluationType(int appraisalCompetencyTypeSettingCode)
        {
            var result = await _apiService.GetCompetencyTypeSettingDetail(appraisalCompetencyTypeSettingCode);
            var model = result.Response;
            if (model != null)
            {
                // The flag is applied before the fallbacks below, and the fallback model sets
                // CanEdit itself, so a missing Response still carries the right flag. A newly
                // created empty list needs no per-row flag.
                model.CanEdit = CanEdit;
                if (model.CompetencyTypeSettingDetails != null)
                {
                    model.CompetencyTypeSettingDetails.ForEach(item => item.CanEdit = CanEdit);
                }
            }
            // A null Response becomes an empty model, and a null list an empty one.
            if (model is null)
            {
                model = new Models.PMS.PerformanceSystem.QuestionTemplate.CompetencyTypeSettingDetailByIdMasterModel { CanEdit = CanEdit };
            }
            if (model.CompetencyTypeSettingDetails is null)
            {
                model.CompetencyTypeSettingDetails = new List<CompetencyTypeSettingDetailByIdModel>();
            }
            ViewBag.appraisalCompetencyTypeSettingCode = appraisalCompetencyTypeSettingCode;
            ViewBag.CanEdit = CanEdit;
            // The two lookups are awaited one after the other and placed in ViewBag for the
            // partial.
            var evaluationTypes = (await _apiService.GetEvaluationTypes()).Response;
            ViewBag.EvaluationTypes = evaluationTypes;
            var Degrees = (await _apiService.GetDegrees()).Response;
            ViewBag.Degrees = Degrees;
            return PartialView("_IndexCompetencyIndicatorsEvaluationType", model);
        }

        [JsonFilter(Param = "CompetencyTypeSettingDetailList", JsonDataType = typeof(List<CompetencyTypeSettingDetailModel>))]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsEdit })]
        public async Task<ActionResult> SaveCompetencyTypeSettingDetail(List<CompetencyTypeSettingDetailModel> CompetencyTypeSettingDetailList)
        {
            try
            {
                var result = await _apiService.SaveCompetencyTypeSettingDetail(CompetencyTypeSettingDetailList);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERR, "Save Competency Type Setting Detail Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> GetCompetencySettingAttendance(int competencySettingCode)
        {
            var result = await _apiService.GetCompetencySettingAttendance(competencySettingCode);
            var model = result.Response;
            if (model != null)
            {
                model.CanEdit = CanEdit;
                if (model.CompetencySettingAttendances != null)
                {
                    model.CompetencySettingAttendances.ForEach(item => item.CanEdit = CanEdit);
                }
            }
            ViewBag.competencySettingCode = competencySettingCode;
            ViewBag.CanEdit = CanEdit;
            var attendanceRulesTypes = (await _apiService.GetAttendanceRulesTypes()).Response;
            ViewBag.AttendanceRulesTypes = attendanceRulesTypes;
            return PartialView("_IndexAttendanceRules", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsView })]
        public async Task<ActionResult> GetCompetencySettingAttendance_Read([DataSourceRequest]DataSourceRequest request, int competencySettingCode)
        {
            // Unlike the other read actions, this one does not set CanEdit on the rows, so each
            // row keeps whatever value the API returned.
            var list = (await _apiService.GetCompetencySettingAttendance(competencySettingCode)).Response.CompetencySettingAttendances;
            if (list is null)
            {
                list = new List<CompetencySettingAttendanceByIdModel>();
            }
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [JsonFilter(Param = "competencySettingAttendanceList", JsonDataType = typeof(List<CompetencySettingAttendanceModel>))]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CompetencySettingsEdit })]
        public async Task<ActionResult> SaveCompetencySettingAttendance(List<CompetencySettingAttendanceModel> competencySettingAttendanceList)
        {
            try
            {
                var result = await _apiService.SaveCompetencySettingAttendance(competencySettingAttendanceList);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERR, "Save Competency Setting Attendance Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Has no privilege attribute, unlike the other actions. A null Response is returned as an
        /// empty JSON array, so the client always gets a list.
        /// </summary>
        public async Task<ActionResult> GetAttendanceRulesTypes()
        {
            var response = await _apiService.GetAttendanceRulesTypes();
            var result = response.Response ?? new List<LookupModel>();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Works like GetAttendanceRulesTypes, but for the user-type lookup: a null Response also
        /// becomes an empty array.
        /// </summary>
        public async Task<ActionResult> GetCompetencySettingUserType()
        {
            var response = await _apiService.GetCompetencySettingUserType();
            var result = response.Response ?? new List<LookupModel>();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
