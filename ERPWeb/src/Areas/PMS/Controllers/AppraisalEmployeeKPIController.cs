/*
 * Serves the pages and JSON endpoints for distributing KPIs to employees within an appraisal
 * setting and for verifying KPI weights, passing every data request to the injected
 * performance-system service. Grid reads call the service, replace a null Response with an empty
 * list, and return the result of ToDataSourceResult as JSON. The two page actions decode the
 * department and appraisal-setting codes from string parameters and place them in ViewBag, so the
 * view can send them back to the read, save and submit actions. The save and submit actions return
 * a JSON object with isSucceeded and Msg for every outcome.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS.PerformanceSystem;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using System;
using Models.Base.Resources;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class AppraisalEmployeeKPIController : BaseController
    {
        /// <summary>
        /// Used by every action; it is supplied through the constructor and never reassigned.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;
        public AppraisalEmployeeKPIController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26104 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26104 })]
        public async Task<ActionResult> AppraisalEmployeeKPI_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The grid's paging is forwarded to the service, and ToDataSourceResult then applies
            // the same request again to the list that comes back.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            List<AppraisalEmployeeKPIGridModel> objAppraisalEmployeeKPIList = (await _apiService.AppraisalEmployeeKPI_Read(search)).Response;
            // A null Response becomes an empty list, so ToDataSourceResult has a collection to
            // work on and the grid gets zero rows instead of an error.
            if (objAppraisalEmployeeKPIList == null)
            {
                objAppraisalEmployeeKPIList = new List<AppraisalEmployeeKPIGridModel>();
            }
            return Json(objAppraisalEmployeeKPIList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> DistributionAppraisalEmployeeKPI(string strDepartmentCode, string strAppraisalSettingCode)
        {
            // Both codes arrive as strings. The department code stays a string, while the
            // appraisal-setting code is converted to an int before both go to ViewBag.
            string departmentCode = GetDecryptedParamstring(strDepartmentCode);
            int appraisalSettingCode = GetDecryptedParam(strAppraisalSettingCode);
            ViewBag.DepartmentCode = departmentCode;
            ViewBag.AppraisalSettingCode = appraisalSettingCode;
            // The sub-evaluation list is loaded here so the page renders with it; a null Response
            // is stored in ViewBag as an empty list.
            List<AppraisalSubEvaluationListModel> objSubEvaluationKpiByAppSettingList = (await _apiService.GetAllSubEvaluationKpiByAppSettingCode(appraisalSettingCode)).Response;

            if (objSubEvaluationKpiByAppSettingList == null)
            {
                ViewBag.SubEvaluationKpiByAppSetting = new List<AppraisalSubEvaluationListModel>();
            }
            else
            {
                ViewBag.SubEvaluationKpiByAppSetting = objSubEvaluationKpiByAppSettingList;
            }

            // An Ajax request gets only the partial view, for loading into an existing page, while
            // a normal request gets the full view.
            if (IsAjaxRequest(Request))
            {
                return PartialView();
            }
            else
            {
                return View();
            }

        }
        /// <summary>
        /// The service Response is returned as it is, so a null Response is serialised as JSON
        /// null, unlike the grid reads.
        /// </summary>
        public async Task<ActionResult> GetAppraisalObjectiveKPI(string departmentCode, int appraisalSettingCode)
        {
            var objAppraisalObjectiveKPIList = await _apiService.GetAppraisalObjectiveKPI(departmentCode, appraisalSettingCode);

            return Json(objAppraisalObjectiveKPIList.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The browser may reuse this JSON for up to 60 seconds, so changes made within that window
        /// may not reach the client until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAllSubEvaluationKpiByAppSettingCode(int appraisalSettingCode)
        {
            var objEmployeeKpiList = await _apiService.GetAllSubEvaluationKpiByAppSettingCode(appraisalSettingCode);

            return Json(objEmployeeKpiList.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// All four codes go to the service together; the DataSourceRequest is only used
        /// afterwards, to page, sort and filter the returned list in memory.
        /// </summary>
        public async Task<ActionResult> GetSubEvaluationKpiByAppSettingCode([DataSourceRequest] DataSourceRequest request, int appraisalSettingCode, int subEvaluationCode, int kpiElementCode, int objectiveDetailCode)  
        {

            List<AppraisalEmployeeKPIModel> AppraisalEmployeeKPIList = (await _apiService.GetSubEvaluationEmployeeKpi(appraisalSettingCode, subEvaluationCode, kpiElementCode , objectiveDetailCode)).Response;

            if (AppraisalEmployeeKPIList == null)
            {
                AppraisalEmployeeKPIList = new List<AppraisalEmployeeKPIModel>();
            }

            return Json(AppraisalEmployeeKPIList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26108 })]
        public async Task<ActionResult> Save(AppraisalEmployeeKPIMasterAddModel model)
        {
            // Model-binding errors stop the save before any service call and return isSucceeded
            // false with the collected errors.
            if (!ModelState.IsValid)
            {
                return Json(new { isSucceeded = false, Msg = GetModelError() });
            }
            try
            {
                var response = await _apiService.AddAppraisalEmployeeKPI(model);
                // When the service reports a failure, its message and status code go to
                // ResponseFailedMessage instead of the generic error.
                return response.IsSucceded ? Json(new { isSucceeded = true, Msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and execution falls through to the general-error JSON
                // below, so the client still gets a JSON reply.
                WriteLog(ex.ToString(), LogCategory.Exception, "Save Competency Type Error");
            }
            return Json(new { isSucceeded = false, Msg = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Nothing is awaited here, so the views are wrapped with Task.FromResult to keep the
        /// Task&lt;ActionResult&gt; signature.
        /// </summary>
        public Task<ActionResult> EmployeeVerifyKPIWeight(string strDepartmentCode, string strAppraisalSettingCode)
        {
            int appraisalSettingCode = GetDecryptedParam(strAppraisalSettingCode);
            string departmentCode = GetDecryptedParamstring(strDepartmentCode);

            ViewBag.DepartmentCode = departmentCode;
            ViewBag.AppraisalSettingCode = appraisalSettingCode;

            if (IsAjaxRequest(Request))
            {
                return Task.FromResult<ActionResult>(PartialView());
            }
            else
            {
                return Task.FromResult<ActionResult>(View());
            }

        }
        public async Task<ActionResult> GetEmployeeVerifyKPIWeight_Read([DataSourceRequest] DataSourceRequest request, int appraisalSettingCode)
        {

            List<AppraisalEmployeeSubVerifyKPIWeightModel> AppraisalEmployeeKPIList = (await _apiService.GetEmployeeVerifyKPIWeight(appraisalSettingCode)).Response;

            if (AppraisalEmployeeKPIList == null)
            {
                AppraisalEmployeeKPIList = new List<AppraisalEmployeeSubVerifyKPIWeightModel>();
            }

            return Json(AppraisalEmployeeKPIList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26108 })]
        public async Task<ActionResult> SaveVerifyKPIWeight(VerifyKPIWeightMasterAddModel model)
        {
            // Success and failure are handled the same way as in Save: model errors first, then
            // the service result, then the general error after an exception.
            if (!ModelState.IsValid)
            {
                return Json(new { isSucceeded = false, Msg = GetModelError() });
            }
            try
            {
                var response = await _apiService.SaveVerifyKPIWeight(model);
                return response.IsSucceded ? Json(new { isSucceeded = true, Msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, "Save Verify KPI Weight");
            }
            return Json(new { isSucceeded = false, Msg = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26108 })]
        public async Task<ActionResult> SubmitEmployeeKPI(string departmentCode, int appraisalSettingCode)
        {
            // Unlike the two save actions, there is no ModelState check; both codes are passed
            // straight to the service.
            try
            {
                var response = await _apiService.SubmitEmployeeKPI(departmentCode, appraisalSettingCode);
                return response.IsSucceded ? Json(new { isSucceeded = true, Msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and reported through the general-error JSON that
                // follows.
                WriteLog(ex.ToString(), LogCategory.Exception, "Submit Employee KPI");
            }
            return Json(new { isSucceeded = false, Msg = ValidationMessageRes.GeneralError });
        }
    }
}
