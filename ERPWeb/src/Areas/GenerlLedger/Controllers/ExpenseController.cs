/*
 * Serves the expense screen with the same flow as the cost center chart level controller: Index
 * view, paged Kendo grid read, a form that loads an expense or starts blank, a save and a delete.
 * Each of these actions passes its work to the injected API service, then maps IsSucceded either
 * to a JSON or view result or to ResponseFailedMessage with the service's message and status code.
 * Two further lookups return JSON lists, one keyed by a category code and one by an expense code.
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
    public class ExpenseController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;

        public ExpenseController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        #region Views

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23146 })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region ajax methods

        #region expenses Grid

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23146 })]
        public async Task<ActionResult> Expense_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging and sorting state is folded into the search model before the
            // service call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var getExpensesResponse = await _apiService.GetExpense_Read(search);
            return getExpensesResponse.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(getExpensesResponse.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(getExpensesResponse.Message, getExpensesResponse.StatusCode);
        }

        #endregion

        #region Add , Edit , Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23147, 23148 })]
        public async Task<ActionResult> Save(int? id)
        {
            var time = DateTime.UtcNow;
            ExpenseModel expenseVM;
            GetClientDateTime(time);
            // An id loads the expense through the service. Without one, a blank ExpenseModel is
            // used with no service call, unlike the prepared model the cost center chart level
            // form fetches.
            if (id.HasValue)
            {
                var expenseById = await _apiService.GetExpense(id);
                if (!expenseById.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(expenseById.Message, expenseById.StatusCode);
                }
                expenseVM = expenseById.Response;
            }
            else
            {
                expenseVM = new ExpenseModel();
            }

            // Ajax requests get the partial view and other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(expenseVM);

            return View(expenseVM);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23147, 23148, 23150 })]
        [HttpPost]
        public async Task<ActionResult> Save(ExpenseModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ReturnMessage = GetModelError() });
            }

            try
            {
                // ExpenseCode chooses the path: with a value, the model goes to EditExpense
                // together with that code; with null, it goes to AddExpense.
                if (model.ExpenseCode.HasValue) // edit
                {
                    var response = await _apiService.EditExpense(model, model.ExpenseCode);
                    return response.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                var responseAdd = await _apiService.AddExpense(model);
                return responseAdd.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(responseAdd.Message, responseAdd.StatusCode);

            }
            catch (Exception ex)
            {
                // Logged exceptions are swallowed here and end in the GeneralError JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Expenses Category Error");
            }

            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23149 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A service-reported failure maps to ResponseFailedMessage. Only an exception
                // reaches the general-error reply.
                var deleteResponse = await _apiService.RemoveExpense(id);
                return deleteResponse.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(deleteResponse.Message, deleteResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Expenses Category Error");
            }

            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }
        #endregion





        /// <summary>
        /// Both lookups return the service's Response as JSON with no IsSucceded branch, and a null
        /// code is passed on to the service unchanged.
        /// </summary>
        public async Task<ActionResult> GetExpensesByCategoryCode(int? categoryCode)
        {
            var expensByCategoryListResponse = await _apiService.GetExpenseByCategoryCode(categoryCode);
            return Json(expensByCategoryListResponse.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsByExpenseCode(int? expenseCode)
        {
            var expenseAccountResponse = await _apiService.GetAccountsByExpenseCode(expenseCode);
            return Json(expenseAccountResponse.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
