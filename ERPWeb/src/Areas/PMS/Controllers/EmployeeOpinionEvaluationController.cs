/*
 * Serves the employee-opinion evaluation screens through the performance-system API service. Index
 * and the POSTed EmployeeEvaluation search load the evaluation rows for an appraisal setting and
 * attach each employee's image. Index renders them as a full view; EmployeeEvaluation returns them
 * as partial-view HTML inside JSON. EmployeeOpinion decrypts an approval code, loads the prepared
 * opinion model and puts the code in ViewBag, where the page can pass it to
 * GetEmpOpinionCompetenciesEmlements_Read for its grid rows. SaveEmployeeOpinion posts the edited
 * list back and raises a hub notification only when the save succeeds.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Areas.PMS.Services;
using ERPWeb.Controllers;
using ERPWeb.Hubs;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class EmployeeOpinionEvaluationController : BaseController
    {
        /// <summary>
        /// Single injected dependency; every action reaches the backend only through this service.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public EmployeeOpinionEvaluationController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26139 })]
        [Audit]
        public async Task<ActionResult> Index(int? SerchAppraisalSettingCode = default)
        {
            // On first load no setting code is selected, so an empty list is rendered without any
            // API call.
            if (!SerchAppraisalSettingCode.HasValue)
                return View(new List<EmployeeOpinionIndexModel>());

            CompetencyApprovalSearchModel compteencyApprovalSearchModel = new CompetencyApprovalSearchModel()
            {
                SerchAppraisalSettingCode = SerchAppraisalSettingCode,
            };

            // A null Response from the API is turned into an empty list, so the loop and view
            // never see null.
            var existingEmployeeapprovalList = (await _apiService.GetAllEmployeeOpinionSearch(compteencyApprovalSearchModel))
                .Response ?? new List<EmployeeOpinionIndexModel>();

            foreach (var emplApprovalModel in existingEmployeeapprovalList)
            {
                // Images are fetched one at a time, one awaited call per row, so page time grows
                // with the row count.
                emplApprovalModel.UserImage = await GetEmployeeImage(emplApprovalModel.EmployeeCode);
            }

            return View(existingEmployeeapprovalList);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26139 })]
        [HttpPost]
        public async Task<ActionResult> EmployeeEvaluation(CompetencyApprovalSearchModel searchModel)
        {
            var employeeEvaluation = (await _apiService.GetAllEmployeeOpinionSearch(searchModel)).Response ?? new List<EmployeeOpinionIndexModel>();
            if (employeeEvaluation != null)
            {
                foreach (var emplApprovalModel in employeeEvaluation)
                {
                    emplApprovalModel.UserImage = await GetEmployeeImage(emplApprovalModel.EmployeeCode);
                }
            }

            // The partial is rendered to an HTML string on the server, and the client swaps it in
            // from the Data field.
            return Json(new { isSuccess = true, Data = RenderRazorViewToString("_IndexEmployeeEvaluation", employeeEvaluation) });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26139 })]
        public async Task<ActionResult> EmployeeOpinion(string strCompetencyApprovalCode)
        {
            // Stays 0 when no encrypted code is supplied; decryption is only attempted on a
            // non-empty string.
            int competencyApprovalCode = 0;
            if (!string.IsNullOrEmpty(strCompetencyApprovalCode))
                competencyApprovalCode = GetDecryptedParam(strCompetencyApprovalCode);

            EmployeeOpinionPrepareModel OpinionPrepareModel = new EmployeeOpinionPrepareModel();
            WebApiResponse<EmployeeOpinionPrepareModel> opinionPrepareResponse = await _apiService.GetPrepareEmployeeOpinion(competencyApprovalCode);
            // Without an API response the model stays a new empty instance; otherwise Response is
            // used as it comes.
            if (opinionPrepareResponse != null)
                OpinionPrepareModel = opinionPrepareResponse.Response;

            ViewBag.CompetencyApprovalCode = competencyApprovalCode;

            // Ajax calls get the view without the layout, for loading into an existing page.
            if (Request.IsAjaxRequest())
                return PartialView(OpinionPrepareModel);

            return View(OpinionPrepareModel);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26139 })]
        public async Task<ActionResult> GetEmpOpinionCompetenciesEmlements_Read([DataSourceRequest] DataSourceRequest request, int competencyApprovalCode, int evaluator)
        {
            var empOpinionCompetenciesEmlements = (await _apiService.GetEmployeeOpinionCompetenciesEmlements(competencyApprovalCode, evaluator)).Response ?? new List<EmpOpinionCompetencyEvaluationDetailModel>();
            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory to the
            // full list; AllowGet lets the grid read over GET.
            return Json(empOpinionCompetenciesEmlements.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saving needs a different privilege from the read actions, and JsonFilter binds
        /// listOpinion from the JSON request body.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26140 })]
        [JsonFilter(Param = "listOpinion", JsonDataType = typeof(List<EmployeeOpinionEvaluationSaveModel>))]
        public async Task<ActionResult> SaveEmployeeOpinion(List<EmployeeOpinionEvaluationSaveModel> listOpinion)
        {
            try
            {
                WebApiResponse<bool> response = await _apiService.SaveEmployeeOpinion(listOpinion);

                // Notification is pushed only after a successful save, so listeners are not told
                // about failed writes.
                if (response.IsSucceded) PMSHub.GetPerformanceNotifications();
                return response.IsSucceded ? Json(new { isSuccess = true, Data = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (System.Exception ex) { BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Opinion Error"); }

            // Reached only when an exception was caught and logged; API-reported failures return
            // earlier through ResponseFailedMessage with their message and status code.
            return Json(new { isSuccess = false, Data = ValidationMessageRes.GeneralError });
        }
    }
}
