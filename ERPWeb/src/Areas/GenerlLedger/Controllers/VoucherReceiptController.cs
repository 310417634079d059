/*
 * Serves the receipt-voucher screens of the general ledger area, and sends every read and write
 * through the injected general ledger API service. Index and VoucherReceipt_Read drive the search
 * page: Index loads its lookups, and VoucherReceipt_Read turns each Kendo grid request into a
 * paged search. Save (GET) builds the edit form, either from an existing voucher named by an
 * encrypted id or as a new voucher with the next serial and financial year. Save (POST) loads
 * attachment bytes from local storage, then edits or adds. Delete, Details and the two JSON
 * lookups complete the set, and service failures are returned through ResponseFailedMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;
using LogInterface = BLL.Base.LogInterface;
using ValidationRes = Models.Base.Resources.ValidationMessageRes;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class VoucherReceiptController : BaseController
    {
        /// <summary>
        /// The only shared state, set once by the constructor and used by every action.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;
        public VoucherReceiptController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23168 })]
        public async Task<ActionResult> Index()
        {
            WebApiResponse<IList<LookupModel>> responseCashTransactionTargetType = await _apiService.GetCashTransactionTargetType();
            // A null Response is replaced with an empty list, so the view always gets a list for
            // this lookup.
            ViewBag.CashTransactionTargetType = responseCashTransactionTargetType.Response ?? new List<LookupModel>();

            WebApiResponse<IList<FinancialBranchModel>> responseFinancialBranch = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = responseFinancialBranch.Response ?? new List<FinancialBranchModel>();

            return View();

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23168 })]
        public async Task<ActionResult> VoucherReceipt_Read([DataSourceRequest]DataSourceRequest request, SearchCashTransactionModel searchCashTransaction)
        {
            if (request.Sorts != null)
            {
                // The grid's combined serial column is not passed on; a sort on it becomes
                // YearMonth then CashTransactionSerial, both in its direction. For example,
                // descending on the column gives YearMonth desc, CashTransactionSerial desc.
                // AddRange appends them after any other sorts already requested.
                var CashTransactionSerialGridStrSorting = request.Sorts.FirstOrDefault(p => p.Member == "CashTransactionSerialGridStr");
                if (CashTransactionSerialGridStrSorting != null)
                {
                    var sortDescriptors = new List<SortDescriptor>()
                    {
                        new SortDescriptor
                        {
                            Member = "YearMonth",
                            SortDirection = CashTransactionSerialGridStrSorting.SortDirection
                        },
                        new SortDescriptor
                        {
                            Member = "CashTransactionSerial",
                            SortDirection = CashTransactionSerialGridStrSorting.SortDirection
                        }
                    };

                    // Removal must happen before the paging request is built, or the combined
                    // column would reach the service as a sort member.
                    request.Sorts.Remove(CashTransactionSerialGridStrSorting);
                    request.Sorts.AddRange(sortDescriptors);
                }
            }
            // Built after the sort rewrite so that the replacement sorts are carried into the
            // paging request.
            searchCashTransaction.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiService.SearchVoucherReceiptPaged(searchCashTransaction);

            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23169, 23170 })]
        public async Task<ActionResult> Save(string strId)
        {
            // Both an empty strId (param stays 0) and a decrypted 0 end up null at the next step,
            // and null means a new voucher.
            int? param = 0;
            if (!string.IsNullOrEmpty(strId))
                param = GetDecryptedParam(strId);
            // This client-local time serves as the new voucher's date and as the input for its
            // serial and financial year lookups.
            DateTime clienttime = GetClientDateTime(DateTime.UtcNow);
            param = ((param == 0) ? null : param);

            CashTransactionModel model = null;
            if (param != null)
            {
                var responseVoucherReceipt = await _apiService.GetVoucherReceipt(param);
                if (!responseVoucherReceipt.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(responseVoucherReceipt.Message, responseVoucherReceipt.StatusCode);
                }
                model = responseVoucherReceipt.Response;
                // Display serial is "YearMonth-Serial" when YearMonth is set, else the serial
                // alone; YearMonth 7 with serial 15 gives "7-15".
                model.CashTransactionSerialStr = model.YearMonth == null ? model.CashTransactionSerial.ToString() : model.YearMonth.ToString() +"-"+ model.CashTransactionSerial.ToString();
            }
            else
            {
                model = new CashTransactionModel();
                // The returned string is split on '-': "7-15" gives YearMonth 7 and serial 15,
                // while "15" gives serial 15 and a null YearMonth. int.Parse throws on a
                // non-numeric part, and nothing in this action catches it.
                var responseJournalSerial = await _apiService.GetVoucherReceiptSerial(clienttime);
                // If the serial call fails, the model keeps its default serial fields and the form
                // still renders.
                if (responseJournalSerial.IsSucceded)
                {
                    model.CashTransactionSerialStr = responseJournalSerial.Response;
                    var serials = model.CashTransactionSerialStr.Split('-');
                    model.CashTransactionSerial = (serials.Length > 1 ? int.Parse(serials[1]) : int.Parse(serials[0]));
                    model.YearMonth = (serials.Length > 1 ? int.Parse(serials[0]) : (int?)null);

                }
                model.CashTransactionDate = clienttime;
                var getFinancialYearByDate = await _apiService.getFinancialYearByDate(clienttime);
                if (getFinancialYearByDate.IsSucceded)
                {
                    model.FinancialYear = getFinancialYearByDate.Response;
                }
            }

            // Unlike Index, these lookups are stored without an empty-list fallback.
            var responseExpensesCategory = await _apiService.GetExpensesCategoryList();
            ViewBag.ExpensesCategory = responseExpensesCategory.Response;


            var responseExpenses = await _apiService.GetExpenseList();
            ViewBag.Expenses = responseExpenses.Response;

           
            var responseTaxesType = await _apiService.GetTaxesTypeList();
            ViewBag.TaxTypes = responseTaxesType.Response;


            var responseAccountsChart = await _apiService.GetAccountsChartNotMainByCategoryCode();
            ViewBag.accountsChart = responseAccountsChart.Response;
            // Set after both branches, so new and loaded vouchers alike are treated as receipts by
            // the view.
            model.CashTransactionTypeCode = (int)VoucherTypes.Receipt;
            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23169, 23170, 23172 })]
        [HttpPost]
        public async Task<ActionResult> Save(CashTransactionModel model)
        {
            try
            {
                // An invalid model returns the model errors as JSON without calling the service.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                // For each attachment, FrontFileName is resolved to a full path, and its bytes are
                // read into FileContent only if that path lies inside the attachment folder and
                // the file exists. Otherwise FileContent is left as it arrived. GetFullPath
                // resolves ".." segments before the prefix check.
                if(model.AttachmentRows?.Any() == true)
                {
                    var _localStorageManagement = new LocalStorageManagement();
                    string attachmentFolder = GetAttachmentFolderFullPath();
                    model.AttachmentRows.ForEach(p => {

                        string imageUploadPathSave = Path.GetFullPath(GetgenerlledgerSourceFileAttachment(p.FrontFileName));
                        if (imageUploadPathSave.StartsWith(attachmentFolder, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(imageUploadPathSave))
                        {
                            byte[] myfile = _localStorageManagement.ReadFile(imageUploadPathSave);
                            p.FileContent = myfile;
                        }
                        
                    });
                }

                // A non-null CashTransactionCode means an existing voucher to edit; otherwise a
                // new one is added. Both paths put the service's response value into the success
                // message.
                if (model.CashTransactionCode != null)
                {
                    var responsereceipt = await _apiService.EditVoucherReceipt(model, model.CashTransactionCode);

                    return responsereceipt.IsSucceded ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, responsereceipt.Response) }) :
                         ResponseFailedMessage<GenerlLedgerCommonRes>(responsereceipt.Message, responsereceipt.StatusCode);
                }
                var response = await _apiService.AddVoucherReceipt(model);

                return response.IsSucceded ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, response.Response) }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception is logged, and control falls through to the generic error JSON
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP, "Save Receipt Voucher  Error");
            }
            return Json(new { success = false, message = ValidationRes.GeneralError });
        }

        private string GetAttachmentFolderFullPath()
        {
            // The folder is resolved from an empty file name and then given exactly one trailing
            // separator. Without it, a sibling folder such as "Files2" would pass a prefix check
            // against "Files".
            string folder = Path.GetFullPath(GetgenerlledgerSourceFileAttachment(string.Empty));
            return folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23171 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Unlike Save and Details, this action takes a plain integer id rather than an
                // encrypted strId.
                var response = await _apiService.RemoveVoucherReceipt(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationRes.DeleteSuccess }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP, "Delete Receipt Voucher Error");
            }
            return Json(new { success = false, message = ValidationRes.GeneralError });
        }

        public async Task<ActionResult> GetCashTransactionTypesList()
        {
            var response = await _apiService.GetCashTransactionTypesList();
            // Returns the raw list as JSON for GET requests, or the service's failure message.
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
        }

        
       
        public async Task<ActionResult> Details(string strId)
        {
            int? param = 0;
            if (!string.IsNullOrEmpty(strId))
                param = GetDecryptedParam(strId);
            DateTime clienttime = GetClientDateTime(DateTime.UtcNow);
            param = ((param == 0) ? null : param);

            // Unlike Save, there is no new-voucher branch here: a missing or zero id reaches the
            // service as null, and any failure is returned as-is.
            var responseVoucherReceipt = await _apiService.GetVoucherReceipt(param);
            if (!responseVoucherReceipt.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseVoucherReceipt.Message, responseVoucherReceipt.StatusCode);
            }

            CashTransactionModel model = responseVoucherReceipt.Response;
            // Same display-serial rule as in Save, for example "7-15" or "15".
            model.CashTransactionSerialStr = model.YearMonth == null ? model.CashTransactionSerial.ToString() : model.YearMonth.ToString() + "-" + model.CashTransactionSerial.ToString();

            var responseExpensesCategory = await _apiService.GetExpensesCategoryList();
            ViewBag.ExpensesCategory = responseExpensesCategory.Response;

            var responseExpenses = await _apiService.GetExpenseList();
            ViewBag.Expenses = responseExpenses.Response;

            var responseTaxesType = await _apiService.GetTaxesTypeList();
            ViewBag.TaxTypes = responseTaxesType.Response;

            var responseAccountsChart = await _apiService.GetAccountsChartNotMainByCategoryCode();
            ViewBag.accountsChart = responseAccountsChart.Response;

            // Only the first person's code is passed to the view, as a string, and it is null when
            // the voucher has no persons.
            string selectfirstperson = model.CashTransactionPersons?.FirstOrDefault()?.PersonCode?.ToString();
            ViewBag.SelectedPersonCode = selectfirstperson;
            // Forced to Receipt here as in Save, whatever the loaded voucher held.
            model.CashTransactionTypeCode = (int)VoucherTypes.Receipt;
            return View(model);
        }
       
        public async Task<ActionResult> GetNotFullPaidVoucherReceipt(int? personCode, int? cashTransReasonCode)
        {
            // Null arguments are sent to the service as 0 through GetValueOrDefault.
            var response = await _apiService.GetNotFullPaidVoucherReceipt(personCode.GetValueOrDefault(),cashTransReasonCode.GetValueOrDefault());
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
        }
    }
}
