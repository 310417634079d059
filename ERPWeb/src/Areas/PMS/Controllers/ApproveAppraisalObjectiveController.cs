/*
 * Serves the screens for reviewing appraisal goal objectives and passes every read and write
 * through the one injected performance-system API service. Grid reads fetch whole lists and hand
 * them to Kendo grids. View actions render a full page, or a partial view for Ajax requests,
 * carrying the objective code in ViewBag or a small model. POST actions send approval decisions or
 * goal weights back to the service. Read and view actions share one privilege ID and writes use
 * another. Writes answer with JSON holding success and message, and exceptions are logged and
 * answered with a general error.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.PMS.PerformanceSystem;
using Models.PMS.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class ApproveAppraisalObjectiveController : BaseController
    {
        #region Declares
        /// <summary>
        /// Set once in the constructor and used by every action; the controller holds no other
        /// state.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;
        #endregion

        #region Init
        public ApproveAppraisalObjectiveController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion

        #region Action
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26101 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26101 })]
        public async Task<ActionResult> ApproveAppraisalObjective_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // A null Response becomes an empty list, so the grid shows zero rows instead of
            // failing. ToDataSourceResult then pages, sorts and filters that whole list in memory,
            // following the grid's request.
            var apiResponse = await _apiService.ApproveAppraisalObjective_Read(search);
            var result = apiResponse.Response ?? new List<ApproveAppraisalObjectiveModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26101 })]
        public Task<ActionResult> AppraisalGoalObjective(string strAppraisalGoalObjectiveCode)
        {
            // Defaults to 0 when no code is passed. A non-empty string is turned into the integer
            // code by GetDecryptedParam, so callers pass the code in that string form and not as a
            // plain number.
            int? appraisalGoalObjectiveCode = 0;
            if (!string.IsNullOrEmpty(strAppraisalGoalObjectiveCode))
                appraisalGoalObjectiveCode = GetDecryptedParam(strAppraisalGoalObjectiveCode);
            ViewBag.AppraisalGoalObjectiveCode = appraisalGoalObjectiveCode;
            // Ajax callers get the partial view and other requests the full page. The result is
            // wrapped in an already-completed Task because nothing here awaits.
            return Task.FromResult<ActionResult>(Request.IsAjaxRequest() ? (ActionResult)PartialView() : View());
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26101 })]
        public async Task<ActionResult> GetByAppraisalGoalObjectiveCode_Read([DataSourceRequest] DataSourceRequest request, int appraisalGoalObjectiveCode)
        {
            // Lists the rows for one objective code, with the same empty-list fallback and
            // in-memory grid processing as the main read.
            var apiResponse = await _apiService.GetByAppraisalGoalObjectiveCode(appraisalGoalObjectiveCode);
            var result = apiResponse.Response ?? new List<ApproveAppraisalObjectiveModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Approvedes the asynchronous.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26102 })]
        public async Task<ActionResult> ApproveAppraisalObjectiveDetail(ApproveAppraisalObjectiveDetailModel model)
        {
            try
            {
                // There are two failure paths. If the API reports failure, ResponseFailedMessage
                // gets the API's message and status code. If an exception is thrown, it is logged
                // and control falls through to the generic error JSON below.
                var apiResponse = await _apiService.ApproveAppraisalObjectiveDetail(model);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.API, "Save Approve Appraisal Objective Detail Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Approvedes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="approved">The approved.</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26102 })]
        public Task<ActionResult> SaveApproveAppraisalObjective(int id, byte approved)
        {
            // Builds a form model from the query values alone, with no API call, so nothing is
            // saved by this action.
            ApproveAppraisalObjectiveDetailModel model = new ApproveAppraisalObjectiveDetailModel();
            model.Approved = approved;
            model.AppraisalGoalObjectiveDetailCode = id;
            return Task.FromResult<ActionResult>(Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model));
        }

        /// <summary>
        /// Saves the approve appraisal objective detail list.
        /// </summary>
        /// <param name="lstAppraisalGoalObjectiveModel">The model.</param>
        /// <returns></returns>
        [HttpPost]
        [JsonFilter(Param = "lstAppraisalGoalObjectiveModel", JsonDataType = typeof(List<ApproveAppraisalObjectiveDetailModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26102 })]
        public async Task<ActionResult> SaveApproveAppraisalObjectiveDetailList(List<ApproveAppraisalObjectiveDetailModel> lstAppraisalGoalObjectiveModel)
        {
            // A single entry with Approved of 0 rejects the whole batch before any API call. For
            // example, three rows with Approved 1, 2 and 0 return SelectAnotherOption and none of
            // them are saved.
            bool isHaveNotApproveAnyOption = lstAppraisalGoalObjectiveModel.Any(p => p.Approved == 0);
            if (isHaveNotApproveAnyOption) return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });

            try
            {
                // Once the batch passes that check, the failure handling is the same as in
                // ApproveAppraisalObjectiveDetail: an API failure is passed on, and an exception
                // is logged and ends in the generic error.
                var apiResponse = await _apiService.SaveApproveAppraisalObjectiveDetailList(lstAppraisalGoalObjectiveModel);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.API, "Save Approve Appraisal Objective Detail List");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// GET overload that renders the weight form for one objective code. The POST overload
        /// below receives the weights.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26102 })]
        public Task<ActionResult> SaveWeightForGoal(int appraisalGoalObjectiveCode)
        {
            ViewBag.AppraisalGoalObjectiveCode = appraisalGoalObjectiveCode;
            return Task.FromResult<ActionResult>(Request.IsAjaxRequest() ? (ActionResult)PartialView() : View());
        }

        [HttpPost]
        [JsonFilter(Param = "weightForGoalList", JsonDataType = typeof(List<ApproveAppraisalObjectiveSaveWeightModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26102 })]
        public async Task<ActionResult> SaveWeightForGoal(List<ApproveAppraisalObjectiveSaveWeightModel> weightForGoalList)
        {
            // Any weight of 0 or less rejects the list before the total is checked.
            bool isHaveZeroValue = weightForGoalList.Any(p => p.WeightForGoal <= 0);
            if (isHaveZeroValue) return Json(new { success = false, message = ApproveAppraisalObjectiveRes.RelativeWeightCannotZeroMsg });

            // Only a total of exactly 100 gets past these two checks. For example, 40 + 35 + 25
            // passes, while 40 + 35 + 20 = 95 and 50 + 60 = 110 are both rejected with the same
            // message and never reach the API.
            float totalWeight = weightForGoalList.Select(p => p.WeightForGoal).Sum();
            if (totalWeight > 100) return Json(new { success = false, message = ApproveAppraisalObjectiveRes.WeighttotalCannotbegreaterthan100Msg });
            else if (totalWeight < 100) return Json(new { success = false, message = ApproveAppraisalObjectiveRes.WeighttotalCannotbegreaterthan100Msg });

            try
            {
                var apiResponse = await _apiService.SaveWeightForGoal(weightForGoalList);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.API, "Save Weight For Goal");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Read-only page keyed by the objective code, under the read privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26101 })]
        public Task<ActionResult> DetailsApprovedAppraisalObjective(int appraisalGoalObjectiveCode)
        {
            ViewBag.AppraisalGoalObjectiveCode = appraisalGoalObjectiveCode;
            return Task.FromResult<ActionResult>(Request.IsAjaxRequest() ? (ActionResult)PartialView() : View());
        }
        #endregion
    }
}
