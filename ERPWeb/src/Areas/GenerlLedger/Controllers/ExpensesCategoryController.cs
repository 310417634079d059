/*
 * Serves the expenses category screen. It offers an Index view, a paged Kendo grid read, a form
 * that loads a category by id or starts blank, a save that edits when ExpensesCategoryCode is set
 * and adds otherwise, and a delete, all handed to the injected general-ledger API service. Success
 * and failure follow one pattern: IsSucceded picks between a JSON or view result and
 * ResponseFailedMessage carrying the service's message and status code. A default-item check
 * passes a category code to CheckIfThereIsOtherDefaultItem and reports its boolean result. A list
 * action returns all categories as JSON.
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
    public class ExpensesCategoryController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;

        public ExpensesCategoryController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        #region Views

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23140 })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region ajax methods

        #region expenses category Grid

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23140 })]
        public async Task<ActionResult> ExpensesCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid state is converted into the search model's paging request so the
            // service returns only the requested page.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var getExpensesCategoryResponse = await _apiService.GetExpensesCategory_Read(search);
            return getExpensesCategoryResponse.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(getExpensesCategoryResponse.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(getExpensesCategoryResponse.Message, getExpensesCategoryResponse.StatusCode);
        }

        #endregion

        #region Add , Edit , Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23141, 23142 })]
        public async Task<ActionResult> Save(int? id)
        {
            var time = DateTime.UtcNow;
            ExpensesCategoryModel expensesCategoryVM;
            GetClientDateTime(time);
            // An id loads the stored category, and a failed load ends the action with the
            // service's message. Without an id, a new blank model is shown.
            if (id.HasValue)
            {
                var expensesCategoryById = await _apiService.GetExpensesCategory(id);
                if (!expensesCategoryById.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(expensesCategoryById.Message, expensesCategoryById.StatusCode);
                }
                expensesCategoryVM = expensesCategoryById.Response;
            }
            else
            {
                expensesCategoryVM = new ExpensesCategoryModel();
            }

            // The partial view serves Ajax requests, and the full view serves ordinary navigation.
            if (Request.IsAjaxRequest())
                return PartialView(expensesCategoryVM);

            return View(expensesCategoryVM);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23141, 23142, 23144 })]
        [HttpPost]
        public async Task<ActionResult> Save(ExpensesCategoryModel model)
        {
            // Model-binding errors return Success false with the collected messages, and the
            // service is never called.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ReturnMessage = GetModelError() });
            }

            try
            {
                // ExpensesCategoryCode present means edit, and that code is passed alongside the
                // model; absent means add.
                if (model.ExpensesCategoryCode.HasValue) // edit
                {
                    var response = await _apiService.EditExpensesCategory(model, model.ExpensesCategoryCode);
                    return response.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                var responseAdd = await _apiService.AddExpensesCategory(model);
                return responseAdd.IsSucceded ? Json(new { Success = true, ReturnMessage = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(responseAdd.Message, responseAdd.StatusCode);
                
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so the action still answers with
                // GeneralError JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Expenses Category Error");
            }

            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }

       

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23143 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Failures reported by the service go through ResponseFailedMessage, while thrown
                // exceptions fall to the GeneralError reply.
                var deleteResponse = await _apiService.RemoveExpensesCategory(id);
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
        /// check ExpensesCategory
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CheckExisteddefaultExpensesCategory(int? expensesCategoryCode)
        {
            try
            {
                // The code may be null and is passed to the service as is.
                var responseResult = await _apiService.CheckIfThereIsOtherDefaultItem(expensesCategoryCode);
                // The outcome rests on the boolean Response alone, not on IsSucceded. True gives
                // Success true with the service's message, and false gives Success false with an
                // empty message.
                if (responseResult.Response)
                {
                    return Json(new
                    {
                        Success = true,
                        ReturnMessage = responseResult.Message
                    });
                }
                else
                {
                    return Json(new { Success = false, ReturnMessage = string.Empty });
                }
            }
            catch (Exception ex)
            {
                // An exception yields Success false with GeneralError, which the caller can tell
                // apart from a plain false by the non-empty message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Check Existed default Expenses Category Error");
            }
            return Json(new { Success = false, ReturnMessage = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Carries no permission attribute, and returns every category as JSON when the service
        /// call succeeds.
        /// </summary>
        public async Task<ActionResult> GetExpensesCategoryList()
        {
            var listResult = await _apiService.GetExpensesCategoryList();
            return listResult.IsSucceded ? Json(listResult.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(listResult.Message, listResult.StatusCode);
        }
        #endregion
    }
}
