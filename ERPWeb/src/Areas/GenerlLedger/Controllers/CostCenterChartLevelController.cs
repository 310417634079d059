/*
 * Serves the cost center chart level screen with an Index view, a paged grid read, a form that
 * loads an existing level or prepares a new one, a save that picks edit or add, a delete and two
 * JSON lookups. Every action hands its work to the injected general-ledger API service and
 * branches on IsSucceded. On success it returns JSON or a view, and on failure it returns
 * ResponseFailedMessage with the service's message and status code. The grid read turns the Kendo
 * DataSourceRequest into a paging request and turns the paged result back into a DataSourceResult.
 * The Save and Delete posts also catch thrown exceptions, log them and answer with a general-error
 * JSON.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CostCenterChartLevelController : BaseController
    {
        /// <summary>
        /// Set once in the constructor from the injected service and used by every action.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        public CostCenterChartLevelController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        #region Views

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23134 })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region ajax methods

        #region CostCenterChartLevel Grid

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23134 })]
        public async Task<ActionResult> CostCenterChartLevel_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid's paging, sorting and filtering state travels inside the search
            // model, so the quick-search text and the grid state reach the service in a single
            // call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var getCostCenterChartLevelResponse = await _apiService.GetCostCenterChartLevel_Read(search);
            // On success the paged result is reshaped into the DataSourceResult the Kendo grid
            // reads. AllowGet is needed because MVC refuses a JSON result on a GET request without
            // it.
            return getCostCenterChartLevelResponse.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(getCostCenterChartLevelResponse.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(getCostCenterChartLevelResponse.Message, getCostCenterChartLevelResponse.StatusCode);
        }

        #endregion

        #region Add , Edit , Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23135, 23136 })]
        public async Task<ActionResult> Save(int? id)
        {
            var time = DateTime.UtcNow;
            CostCenterChartLevelModel costCenterChartLevelVM;
            GetClientDateTime(time);
            // An id opens an existing level for editing. No id means a new level.
            if (id.HasValue)
            {
                var costCenterChartLevelById = await _apiService.GetCostCenterChartLevel(id);
                if (!costCenterChartLevelById.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(costCenterChartLevelById.Message, costCenterChartLevelById.StatusCode);
                }
                costCenterChartLevelVM = costCenterChartLevelById.Response;
            }
            else
            {
                // A new level is taken from the service's prepared model rather than a blank one,
                // and the blank instance is replaced at once. A failed call for the prepared model
                // returns the service message and status.
                costCenterChartLevelVM = new CostCenterChartLevelModel();
                var preparedCostCenterChartLevel = await _apiService.SaveGetCostCenterChartLevel();
                if (!preparedCostCenterChartLevel.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(preparedCostCenterChartLevel.Message, preparedCostCenterChartLevel.StatusCode);
                }
                costCenterChartLevelVM = preparedCostCenterChartLevel.Response;
                // Only the new-level path sets IsEditable here. An existing level keeps whatever
                // value the service returned.
                costCenterChartLevelVM.IsEditable = true;
            }

            // Ajax requests receive the partial view, and ordinary requests receive the full view
            // with the same model.
            if (Request.IsAjaxRequest())
                return PartialView(costCenterChartLevelVM);

            return View(costCenterChartLevelVM);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23135, 23136, 23138 })]
        [HttpPost]
        public async Task<ActionResult> Save(CostCenterChartLevelModel model)
        {
            // Validation errors come back as JSON with Success false, the same shape as a failed
            // save, so the caller reads one format.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ReturnMessage = GetModelError() });
            }

            try
            {
                // A filled CostCenterChartLevelCode marks an edit: with code 5 the service
                // receives EditCostCenterChartLevel(model, 5). A null code falls through to
                // AddCostCenterChartLevel.
                if (model.CostCenterChartLevelCode.HasValue) // edit
                {
                    var response = await _apiService.EditCostCenterChartLevel(model, model.CostCenterChartLevelCode);
                    return response.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                var responseAdd = await _apiService.AddCostCenterChartLevel(model);
                return responseAdd.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(responseAdd.Message, responseAdd.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control reaches the GeneralError
                // JSON after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save CostCenter ChartLevel Error");
            }

            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23137 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failure reported by the service returns ResponseFailedMessage. Only a thrown
                // exception reaches the GeneralError reply after the catch.
                var deleteResponse = await _apiService.RemoveCostCenterChartLevel(id);
                return deleteResponse.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(deleteResponse.Message, deleteResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete CostCenterChartLevel Error");
            }

            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }
        #endregion

        /// <summary>
        /// Neither lookup carries a permission attribute, and each returns the service's Response
        /// as JSON when the call succeeds.
        /// </summary>
        public async Task<ActionResult> GetCostCenterChartLevel()
        {
            var costCenterChartLevelResult = await _apiService.GetCostCenterChartLevel();
            return costCenterChartLevelResult.IsSucceded ? Json(costCenterChartLevelResult.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(costCenterChartLevelResult.Message, costCenterChartLevelResult.StatusCode);
        }
        public async Task<ActionResult> GetCostCenterChartLevelForList()
        {
            var costCenterChartLevelList = await _apiService.GetCostCenterChartLevelList();
            return costCenterChartLevelList.IsSucceded ? Json(costCenterChartLevelList.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(costCenterChartLevelList.Message, costCenterChartLevelList.StatusCode);
        }
        #endregion
    }
}
