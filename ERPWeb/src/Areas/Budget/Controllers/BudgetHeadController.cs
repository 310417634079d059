/*
 * An MVC controller that serves the budget head screens and passes nearly every action on to the
 * injected IApiBudgetService. Grid reads turn the Kendo request into a paging request and turn the
 * paged result back into grid data. The GET Save builds an edit or create form, and the POST Save
 * sends the form to an edit or an add call. The single-record POST actions send only the code plus
 * audit data. When the service reports failure, ResponseFailedMessage<BudgetHeadRes> builds the
 * reply, and exceptions in POST actions are logged and answered with a generic error JSON.
 */
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using Models.Budget;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Budget.Resources;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetHeadController : BaseController
    {
        /// <summary>
        /// The only state the controller keeps; every service call below goes through this
        /// instance.
        /// </summary>
        private readonly IApiBudgetService _apiBudgetService;

        public BudgetHeadController(IApiBudgetService apiBudgetService)
        {
            _apiBudgetService = apiBudgetService;
        }
        #region BudgetHead

        /// <summary>
        /// Returns only the page shell; grid data comes from BudgetHead_Read.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.Read_Budget })]
        [Audit()]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Kendo binds the grid's paging, sorting and filter state into request, while search
        /// carries the quick-search fields.
        /// </summary>
        public async Task<ActionResult> BudgetHead_Read(
    [Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request,
        QuickSearchModel search)
        {
            // This must be set before the service call, because the paging request travels inside
            // search.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiBudgetService.GetBudgetHead_Read(search);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
            // AllowGet is needed because MVC refuses to return JSON to a GET request by default,
            // and the grid may read with GET.
            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Serves the edit form when an id is given and a blank create form otherwise.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.Write_Budget
                                                           ,(int)SecurityPrivileges.Modify_Budget})]

        public async Task<ActionResult> Save(int? id)
        {
            // The client time is taken once, so the Gregorian and Hijri audit fields describe the
            // same instant.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            BudgetHeadModel model;
            // With an id, the stored record is loaded and only the modification audit fields are
            // stamped, so its creation data is kept.
            if (id.HasValue)
            {
                WebApiResponse<BudgetHeadModel> result = await _apiBudgetService.GetBudgetHead(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
                model = result.Response;
                // This assumes the service always returns a model with a non-null Audit.
                model.Audit.ModificationDate = clientDateTime;
                model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.Audit.ModifiedBy = CurrentUser.UserCode;
            }
            else
            {
                // The nested Audit = { ... } initializer sets properties on the Audit object that
                // BudgetHeadModel already holds, without creating a new one, so a null Audit here
                // would throw. The period defaults use the server's DateTime.Now, not the client
                // time: a request in month 3 gives FromMonth = ToMonth = 3 and the current year
                // for both years.
                model = new BudgetHeadModel
                {
                    Audit =
                    {
                        CreationDate = clientDateTime,
                        CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                        CreatedBy = CurrentUser.UserCode,
                    },
                    FromYear = DateTime.Now.Year,
                    ToYear = DateTime.Now.Year,
                    FromMonth = DateTime.Now.Month,
                    ToMonth = DateTime.Now.Month
                }
                ;
            }

            // AJAX callers get only the partial form, and direct navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        /// <summary>
        /// The returned JSON always has success and Message, which lets the client read the outcome
        /// the same way in every case.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.Save_Budget })]
        public async Task<ActionResult> Save(BudgetHeadModel model)
        {
            try
            {
                // An invalid model never reaches the service; the model errors go back in Message.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, Message = GetModelError() });
                }

                WebApiResponse<BudgetHeadModel> result;

                // BudgetHeadCode decides between edit and add: a null code creates a new head, and
                // any value updates that code.
                if (model.BudgetHeadCode.HasValue)
                {
                    result = await _apiBudgetService.EditBudgetHead(model, model.BudgetHeadCode);
                }
                else
                {
                    result = await _apiBudgetService.AddBudgetHead(model);
                }

                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    // A reported service failure returns here and never reaches the generic error
                    // below.
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and then falls through to the GeneralError response after
                // the try block.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Save Budget Head Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Removes a head by code. The reply has the same success and failure shapes as Save.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.Delete_Budget })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.RemoveBudgetHead(id);
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Delete Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Only the code and fresh audit data are sent. No target state goes with them, so the
        /// service decides whether the budget opens or closes.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.OpenClose_Budget })]
        public async Task<ActionResult> OpenCloseBudget(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.OpenCloseBudget(new BudgetHeadModel { BudgetHeadCode = id, Audit = FillAuditProperty() });
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Close Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// As with OpenCloseBudget, the request sends no desired cancel state, only the code and
        /// audit data.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.CancelUnCancel_Budget })]
        public async Task<ActionResult> CancelUnCancelBudget(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.CancelUnCancelBudget(new BudgetHeadModel { BudgetHeadCode = id, Audit = FillAuditProperty() });
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Cancel UnCancel Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// A single code starts the salary-details step. The controller adds nothing beyond the
        /// audit fill.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.AddBudgetSalaryDetails_Budget })]
        public async Task<ActionResult> AddBudgetSalaryDetails(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.AddBudgetSalaryDetails(new BudgetHeadModel { BudgetHeadCode = id, Audit = FillAuditProperty() });
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Add Budget Salary Details Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Follows the same code-plus-audit request pattern as the other state actions.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.AddBudgetNumericBudgets_Budget })]
        public async Task<ActionResult> AddBudgetNumericBudgets(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.AddBudgetNumericBudgets(new BudgetHeadModel { BudgetHeadCode = id, Audit = FillAuditProperty() });
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Add Budget Numeric Budgets Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// This action uses a different authorization attribute from its siblings and fills audit
        /// with the Create option rather than the default fill used above.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBeforeAttribute()]
        public async Task<ActionResult> CopyBudgetHead(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiBudgetService.CopyBudgetHead(new BudgetHeadModel { BudgetHeadCode = id, Audit = FillAuditProperty(CreateModifyModel.FillOptions.Create) });
                if (result.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptional_Errors, "Copy Budget Head Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion

        /// <summary>
        /// Returns a bare view and has no permission attribute.
        /// </summary>
        public ActionResult Test()
        {
            return View();
        }

        /// <summary>
        /// Returns every budget head, with no filter, as JSON for client-side lists.
        /// </summary>
        public async Task<ActionResult> GetBudgetHead()
        {
            WebApiResponse<IList<BudgetHeadModel>> result = await _apiBudgetService.GetBudgetHead();
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Filters to heads that are not closed. isCanceled is sent as null rather than false, so
        /// the cancel state is not fixed to false by this request.
        /// </summary>
        public async Task<ActionResult> GetOpenBudgetHead()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
            { "isClosed", false },
            { "isCanceled", null }
            };
            WebApiResponse<IList<BudgetHeadModel>> result = await _apiBudgetService.GetBudgetHead(parameters);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns one head by code. A failed lookup goes through the same failure reply as the
        /// other reads.
        /// </summary>
        public async Task<ActionResult> GetBudgetHeadByCode(int budgetHeadCode)
        {
            WebApiResponse<BudgetHeadModel> result = await _apiBudgetService.GetBudgetHead(budgetHeadCode);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns month lookup entries limited to the months the service lists for the given head.
        /// </summary>
        public async Task<ActionResult> GetBudgetHeadMonthsList(int budgetHeadCode)
        {
            WebApiResponse<List<int>> result = await _apiBudgetService.GetBudgetHeadMonthsList(budgetHeadCode);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }

            // This is the full month lookup list that the service's month numbers are matched
            // against.
            var monthLookease = ERPWeb.Helper.CommonHelper.GetMonths();
            // This is an inner join of lookup entries (outer) to returned month numbers on
            // LookupCode. The output follows the lookup list's order, numbers with no lookup entry
            // are dropped, and repeats multiply: a response of {3,1,3} yields the month 1 entry
            // once and the month 3 entry twice, in lookup order.
            var lookups = monthLookease.Join(result.Response, (pk) => pk.LookupCode, (fk) => fk, (pk, fk) => pk);

            return Json(lookups, JsonRequestBehavior.AllowGet);
        }
    }
}
