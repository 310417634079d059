/*
 * Serves the actual-cost screens of the Budget area: a search page, a Kendo grid read endpoint, a
 * create/edit form and JSON save and delete endpoints. Every data operation goes through the
 * injected IApiBudgetService, and each response's IsSucceded is checked before its payload is
 * used; on failure ResponseFailedMessage builds the reply from the service's message and status
 * code. The GET Save loads or creates a model and stamps audit fields on it before showing the
 * form, and the POST Save chooses between add and edit from whether BudgetActualCostCode is set.
 * Save and Delete turn any exception into a log entry and a generic error JSON.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Base;
using DALTATOArchitectureBase.Paging;
using MODELS = Models.Budget;
using Models.Budget;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using Models.Recruitment.Resources;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetActualCostController : BaseController
    {
        /// <summary>
        /// Service client supplied through the constructor; every read and write in this controller
        /// goes through it.
        /// </summary>
        private readonly IApiBudgetService _apiBudgetService;
        public BudgetActualCostController(IApiBudgetService apiBudgetService)
        {
            this._apiBudgetService = apiBudgetService;
        }

        #region Views
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostSearch })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion


        #region Actions

        /// <summary>
        /// The grid's paging, sorting and filtering request is converted into the search model's
        /// PagingRequest so the service pages on its side, and the returned PagingResult is
        /// converted back into a DataSourceResult that the grid can bind.
        /// </summary>
        public async Task<ActionResult> BudgetActualCost_Read([DataSourceRequest] DataSourceRequest request, MODELS.SearchBudgetActualCost search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<MODELS.BudgetActualCostModel> result;

            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<MODELS.BudgetActualCostModel>> response;

            response = await _apiBudgetService.GetBudgetActualCost(search);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
            }

            result = response.Response;

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostModify, (int)SecurityPrivilege.BudgetActualCostView })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time is derived from the current UTC time and used for both the
            // Gregorian and the Hijri audit stamps below.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            MODELS.BudgetActualCostModel model;
            WebApiResponse<MODELS.BudgetActualCostModel> response;

            // With an id the stored record is fetched and its modification fields are overwritten;
            // without one a blank model gets creation fields instead, so the form always shows who
            // is acting and when.
            if (id != null)
            {
                response = await _apiBudgetService.GetBudgetActualCost(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }
                model = response.Response;

                #region Set Audit
                model.Audit.ModificationDate = clientDateTime;
                model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.Audit.ModifiedBy = CurrentUser.UserCode;
                #endregion
            }
            else
            {
                model = new MODELS.BudgetActualCostModel();

                #region Set Audit
                model.Audit.CreationDate = clientDateTime;
                model.Audit.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.Audit.CreatedBy = CurrentUser.UserCode;
                #endregion
            }


            // Ajax calls get only the partial form, while direct navigation gets the full view
            // with its layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostModify })]
        public async Task<ActionResult> Save(MODELS.BudgetActualCostModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                // By-month entries take CostYear and CostMonth from CostDate; a CostDate in March
                // gives CostMonth 3 and that date's year as CostYear. If CostDate is null here,
                // .Value throws and the catch below returns the general error.
                if (model.CostEntryTypeCode == (int)CostEntryType.ByMonth)
                {
                    model.CostYear = model.CostDate.Value.Year;
                    model.CostMonth = model.CostDate.Value.Month;
                }

                WebApiResponse<MODELS.BudgetActualCostModel> response;

                // A non-null BudgetActualCostCode marks an existing record, which is edited under
                // that code; a null code adds a new record.
                if (model.BudgetActualCostCode != null)
                {
                    // Edit
                    response = await _apiBudgetService.EditBudgetActualCost(model, model.BudgetActualCostCode);
                }
                else
                {
                    // Add
                    response = await _apiBudgetService.AddBudgetActualCost(model);
                }

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }


            }
            catch (Exception ex)
            {
                // Any exception from validation, the date derivation or the service call is logged
                // with its full text, while the client receives only the generic error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Save Budget Actual Cost Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            // Reached only when the add or edit response reported success.
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response;

                // The bool payload of the response is not read; only IsSucceded decides the reply.
                response = await _apiBudgetService.RemoveBudgetActualCost(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Delete Budget Actual Cost Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        #endregion
    }
}
