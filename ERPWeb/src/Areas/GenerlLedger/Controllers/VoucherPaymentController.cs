/*
 * Serves the payment voucher screens: the list page, paged grid reads, the create/edit form, the
 * details view, save, delete and two JSON lookups. Each action calls the injected general-ledger
 * API service and either renders a view with lookup lists placed in ViewBag or returns JSON. Where
 * an action checks the response, a failure is returned through ResponseFailedMessage. Record ids
 * arrive as encrypted strings and are decrypted with GetDecryptedParam, with 0 meaning no record.
 * The GET Save prepares the model, and the POST Save loads attachment bytes from local storage
 * before calling edit or add.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.ERP.GL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using Models.ERP.Resources.GL;
using ERPWeb.Areas.GenerlLedger.IServices;
using Kendo.Mvc.Extensions;
using ERPWeb.Helper;
using BLL.Base;
using System.IO;
using Models.ERP.Common;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class VoucherPaymentController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// API client used by every action; it is set once in the constructor.
        /// </summary>
        readonly IApiGenerlLedgerService _apiService;

        public VoucherPaymentController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        #region Actions

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherPayment })]
        public async Task<ActionResult> Index()
        {
            // If a lookup call yields no Response, an empty list is stored instead, so the view
            // never receives null for these two ViewBag entries.
            var cashTransactionTargetTypeResponse = await _apiService.GetCashTransactionTargetType();
            ViewBag.CashTransactionTargetType = cashTransactionTargetTypeResponse.Response ?? new List<Models.Base.LookupModel>();

            // LIST of Financial Branch
            var financialBranchResponse = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = financialBranchResponse.Response ?? new List<FinancialBranchModel>();
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherPayment })]
        public async Task<ActionResult> VoucherPayment_Read([DataSourceRequest] DataSourceRequest request, SearchCashTransactionModel searchCashTransaction)
        {
            #region Sort by Voucher Code

            // Sorting on the CashTransactionSerialGridStr column is replaced with two sorts in the
            // same direction: YearMonth first, then CashTransactionSerial within it. Only the
            // first matching descriptor is replaced.
            if (request.Sorts?.Any() == true)
            {
                var sortField = request.Sorts.FirstOrDefault(p => p.Member == nameof(CashTransactionModel.CashTransactionSerialGridStr));
                if (sortField != null)
                {
                    var sorts = new List<SortDescriptor>
                    {
                        new SortDescriptor
                        {
                            Member = nameof(CashTransactionModel.YearMonth),
                            SortDirection = sortField.SortDirection
                        },
                        new SortDescriptor
                        {
                            Member = nameof(CashTransactionModel.CashTransactionSerial),
                            SortDirection = sortField.SortDirection
                        }
                    };

                    // Removing the descriptor and then appending puts the two replacement sorts at
                    // the end of the list. Any other column sorts in the request therefore take
                    // priority over them.
                    request.Sorts.Remove(sortField);
                    request.Sorts.AddRange(sorts);
                }
            }

            #endregion

            // The Kendo paging, sorting and filter state is converted into the service's paging
            // request. The paged result is converted back into a DataSourceResult for the grid.
            searchCashTransaction.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiService.SearchVoucherPaymentPaged(searchCashTransaction);
            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherReceiptSaveNew, (int)Privileges.VoucherPaymentSaveNew })]
        public async Task<ActionResult> Save(string strId)
        {
            // An empty strId leaves id at 0.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            // A decrypted 0 and an empty strId both become null, which selects the new-voucher
            // branch below.
            id = (id == 0) ? null : id;

            CashTransactionModel model;

            if (id != null)
            {
                var response = await _apiService.GetVoucherPayment(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                model = response.Response;
                // The display serial is "YearMonth-Serial" when YearMonth is set. For example,
                // YearMonth 12 and serial 7 give "12-7", while a null YearMonth gives just "7".
                model.CashTransactionSerialStr = (model.YearMonth == null) ? model.CashTransactionSerial.ToString() : model.YearMonth + "-" + model.CashTransactionSerial;
            }
            else
            {
                // The same client-local time supplies the serial lookup, the voucher date and the
                // financial-year lookup, so all three agree.
                var dateTimeClientNow = GetClientDateTime(DateTime.UtcNow);
                model = new CashTransactionModel();
                var cashtransactionSerialResponse = await _apiService.GetVoucherPaymentSerial(dateTimeClientNow);
                if (cashtransactionSerialResponse.IsSucceded)
                {
                    model.CashTransactionSerialStr = cashtransactionSerialResponse.Response;
                    // The serial string from the service is split on '-'. "12-7" gives YearMonth
                    // 12 and serial 7, while "7" gives serial 7 and a null YearMonth. If the
                    // serial call fails, these fields keep their defaults and
                    // CashTransactionSerialStr stays null.
                    var response = model.CashTransactionSerialStr.Split('-');
                    model.CashTransactionSerial = response.Length > 1 ? int.Parse(response[1]) : int.Parse(response[0]);
                    model.YearMonth = response.Length > 1 ? int.Parse(response[0]) : (int?)null;

                }

                model.CashTransactionDate = dateTimeClientNow;
                var financialYearResponse = await _apiService.getFinancialYearByDate(dateTimeClientNow);
                // If the call fails, FinancialYear keeps its default.
                if (financialYearResponse.IsSucceded)
                {
                    model.FinancialYear = financialYearResponse.Response;
                }
            }

            // These lookup responses are not checked. Each ViewBag entry gets whatever Response
            // holds, which may be null after a failed call.
            var expensesCategoryResponse = await _apiService.GetExpensesCategoryList();
            ViewBag.ExpensesCategory = expensesCategoryResponse.Response;


            var expensesResponse = await _apiService.GetExpenseList();
            ViewBag.Expenses = expensesResponse.Response;

            var taxesTypeResponse = await _apiService.GetTaxesTypeList();
            ViewBag.TaxTypes = taxesTypeResponse.Response;

            // get accounts
            var accountsChart = await _apiService.GetAccountsChartNotMainByCategoryCode(null);
            ViewBag.accountsChart = accountsChart.Response;
            // Set in both branches, so it overrides any type code loaded with an existing voucher.
            model.CashTransactionTypeCode = 2;
            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherReceiptSaveNew, (int)Privileges.VoucherPaymentSaveNew, (int)Privileges.VoucherReceiptEditNew })]
        public async Task<ActionResult> Save(CashTransactionModel model)

        {
            try
            {
                // Invalid posted data returns the model errors as JSON before any files are read
                // or the service is called.
                if (!ModelState.IsValid)
                    return Json(new { success = false, errorMessage = GetModelError() });



                // Each attachment row's FrontFileName is mapped to a local path. If the file
                // exists, its bytes go into FileContent so the API receives the content. Rows
                // whose file is missing keep their FileContent unchanged.
                if (model.AttachmentRows?.Any() == true)
                {
                    LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                    model.AttachmentRows.ForEach(p =>
                    {
                        string path = GetgenerlledgerSourceFileAttachment(p.FrontFileName);
                        if (System.IO.File.Exists(path))
                        {
                            byte[] file = _localStorageManagement.ReadFile(path);
                            p.FileContent = file;
                        }
                    });
                }


                // A non-null CashTransactionCode marks an existing voucher, which is edited.
                // Otherwise a new one is added. Both paths format the returned journal serial into
                // the success message.
                if (model.CashTransactionCode != null)
                {
                    var response = await _apiService.EditVoucherPayment(model, model.CashTransactionCode);
                    return response.IsSucceded
                                   ? Json(new { success = true, successMessage = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, response.Response) })
                                   : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                var result = await _apiService.AddVoucherPayment(model);
                return result.IsSucceded
                               ? Json(new { success = true, successMessage = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, result.Response) })
                               : ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLLExceptions, "Save Cash Transaction Error");
            }
            // Reached only after an exception, because every path in the try block returns.
            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The id arrives here as a plain integer, unlike Save and Details, which take an encrypted
        /// string.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherPaymentDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal returns the service message and status. A thrown exception is
                // logged and answered with the generic error.
                var response = await _apiService.RemoveVoucherPayment(id);
                return response.IsSucceded
                                ? Json(new { success = true, successMessage = ValidationMessageRes.DeleteSuccess })
                                : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLLExceptions, "Delete Journal Header Error");
            }
            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the cash transaction type list as JSON, allowing GET requests.
        /// </summary>
        public async Task<ActionResult> GetCashTransactionTypesList()
        {
            var response = await _apiService.GetCashTransactionTypesList();
            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.VoucherPayment })]
        public async Task<ActionResult> Details(string strId)
        {
            // Same id handling as the GET Save. When no id is given, however, a null id is still
            // passed to GetVoucherPayment, because there is no new-voucher branch.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            var dateTimeClientNow = GetClientDateTime(DateTime.UtcNow);
            id = id == 0 ? null : id;
            var response = await _apiService.GetVoucherPayment(id);
            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            var model = response.Response;
            // Built the same way as in Save, for example "12-7", or "7" when YearMonth is null.
            model.CashTransactionSerialStr = (model.YearMonth == null) ? model.CashTransactionSerial.ToString() : model.YearMonth + "-" + model.CashTransactionSerial;

            var expensesCategoryResponse = await _apiService.GetExpensesCategoryList();
            ViewBag.ExpensesCategory = expensesCategoryResponse.Response;


            var expensesResponse = await _apiService.GetExpenseList();
            ViewBag.Expenses = expensesResponse.Response;

            var taxesTypeResponse = await _apiService.GetTaxesTypeList();
            ViewBag.TaxTypes = taxesTypeResponse.Response;

            var accountsChart = await _apiService.GetAccountsChartNotMainByCategoryCode(null);
            ViewBag.accountsChart = accountsChart.Response;

            // The first linked person's code, as a string, for the view's preselection. It is null
            // when there are no linked persons.
            var selectedPersonCode = model.CashTransactionPersons?.FirstOrDefault()?.PersonCode.ToString() ?? null;
            ViewBag.SelectedPersonCode = selectedPersonCode;
            // Forced to 2 as in Save, whatever the loaded voucher holds.
            model.CashTransactionTypeCode = 2;

            return View(model);
        }

        public async Task<ActionResult> GetNotFullPaidVoucherPayment(int? personCode, int? cashTransReasonCode)
        {
            // Null filters are sent to the service as 0.
            var response = await _apiService.GetNotFullPaidVoucherPayment(personCode ?? 0, cashTransReasonCode ?? 0);
            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
