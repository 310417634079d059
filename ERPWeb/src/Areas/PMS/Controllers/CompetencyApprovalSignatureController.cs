/*
 * Handles HR executive approval of competency evaluations. Index loads pending approvals, and
 * EmployeeEvaluation runs a posted search and returns the rows rendered through the
 * _IndexEmployeeEvaluation partial inside JSON. Both attach each employee's image through
 * GetEmployeeImage. CompetencyTypeEvaluation opens one approval from an encrypted code.
 * GetEmployeeCompetencyEvaluation loads its competency details and the course list for the
 * _CompetencyEvaluation partial, and SaveCompetencyApprovalSignature posts the result. After a
 * successful save, PMSHub.GetPerformanceNotifications is called before the JSON reply.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Resources = Models.Base.Resources;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Models.PMS.PerformanceSystem;
using Log = BLL.Base.LogInterface;
using ERPWeb.Hubs;
using System.Collections.Generic;
using Models.Base;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CompetencyApprovalSignatureController : BaseController
    {

        #region vars and ctor

        /// <summary>
        /// Injected once and shared by every action.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public CompetencyApprovalSignatureController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion

        #region HR Exceutive
        #region Pending Sing
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26134 })]

        [Audit] //Dot Remove
        // GET: Competency Approval
        public async Task<ActionResult> Index()
        {
            // Only Pending is set, so the search returns pending items with no other filter from
            // this page.
            var searchModel = new CompetencyApprovalSearchModel() { Pending = true };
            var result = (await _apiService.GetCompetencyApprovalSearch(searchModel)).Response;
            if (result == null) result = new List<CompetencyApprovalSignatureIndexModel>();

            // One awaited image lookup per row, run in sequence, so load time grows with the
            // number of rows.
            foreach (var item in result)
            {
                string imageUrl = await GetEmployeeImage(item.EmployeeCode);
                item.UserImage = imageUrl;
            }
            return View(result);
        }


        #endregion

        #region employee evaluation
        /// <summary>
        /// [Employee Evaluation or Assigned Evaluation] page search
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26119 })]

        [HttpPost]
        public async Task<ActionResult> EmployeeEvaluation(CompetencyApprovalSearchModel searchModel)
        {
            var employeeEvaluation = (await _apiService.GetCompetencyApprovalSearch(searchModel)).Response;
            if (employeeEvaluation == null) employeeEvaluation = new List<CompetencyApprovalSignatureIndexModel>();

            if (employeeEvaluation != null)
            {
                foreach (var item in employeeEvaluation)
                {
                    string imageUrl = await GetEmployeeImage(item.EmployeeCode);
                    item.UserImage = imageUrl;
                }
            }
            // The rows go back as rendered HTML in responseText, not as data for the client to
            // bind.
            return Json(new { success = true, responseText = RenderRazorViewToString("_IndexEmployeeEvaluation", employeeEvaluation) });
        }



        /// <summary>
        /// [Competency Type Evaluation] page load
        /// </summary>
        public async Task<ActionResult> CompetencyTypeEvaluation(string strCompetencyApprovalSignCode)
        {
            var model = new CompetencyTypeEvaluationMasterModel();

            // A missing or empty code leaves 0, and the service is still called with 0.
            var competencySignCode = 0;
            if (!string.IsNullOrEmpty(strCompetencyApprovalSignCode))
                competencySignCode = GetDecryptedParam(strCompetencyApprovalSignCode);

            var response = await _apiService.GetApprovalCompetencyEvaluationType(competencySignCode);
            if (!response.IsSucceded)
                return ResponseFailedMessage(response.Message, response.StatusCode);
            model = response.Response;
            // A successful call with a null Response gives an empty model and skips the image
            // lookup, which reads EmployeeCode from the model.
            if (response.Response == null)
                model = new CompetencyTypeEvaluationMasterModel();
            else
                model.UserImage = await GetEmployeeImage(model.EmployeeCode);

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }


        /// <summary>
        /// [Get Employee Competency Evaluation] load details
        /// </summary>
        public async Task<ActionResult> GetEmployeeCompetencyEvaluation(int competencyApprovalCode, int competencySettingCode)
        {
            var response = await _apiService.GetApprovalCompetenciesWithEmlement(competencyApprovalCode, competencySettingCode);
            var CompetencyEvaluation = response.Response;
            if (CompetencyEvaluation == null) CompetencyEvaluation = new List<CompetencyEvaluationDetailModel>();

            // The setting code and course list travel in ViewBag next to the detail list; the
            // course response is assigned without a success check.
            ViewBag.competencySettingCode = competencySettingCode;
            var resCourses = await _apiService.GetCourseList();
            ViewBag.GetCourseList = resCourses.Response;

            return PartialView("_CompetencyEvaluation", CompetencyEvaluation);
        }


        #region save  Competency Evaluation
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26078, 26135 })]

        /// <summary>
        /// [Save Competency Evaluation Details]
        /// </summary>
        public async Task<ActionResult> SaveCompetencyApprovalSignature(CompetencyApprovalSaveModel model)
        {
            try
            {
                var response = await _apiService.SaveCompetencyApprovalSignature(model);
                // The notification call runs only on success and before the reply. If it throws,
                // the catch logs the error and the client gets GeneralError even though the save
                // went through.
                if (response.IsSucceded)
                {
                    PMSHub.GetPerformanceNotifications();
                }
                return response.IsSucceded ? Json(new { success = true, responseText = Resources.ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (System.Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Employee Competency Evaluation Error");
            }
            return Json(new { success = false, responseText = Resources.ValidationMessageRes.GeneralError });
        }
        #endregion
        #endregion
        #endregion
    }
}
