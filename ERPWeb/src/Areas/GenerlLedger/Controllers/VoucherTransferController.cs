/*
 * Handles the screens and JSON endpoints for voucher transfer cash transactions: listing,
 * creating, editing, deleting and viewing one record. All data work goes through the injected
 * general ledger API service, and the only state the actions share is that service. Index loads
 * lookup lists for the search form, and the grid read action turns Kendo grid requests into paging
 * requests. The Save GET action prepares either a stored record or a new one with a proposed
 * serial, date and financial year. The Save POST action fills in attachment contents from local
 * storage before adding or editing. Serials are shown as "YearMonth-Serial" when a YearMonth
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using ERPWeb.Helper;

using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Web.SessionState;
using DALTATOWebClients;
using Microsoft.Owin.Security;
using ERPWeb.Areas.GenerlLedger.IServices;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.ERP.Resources.GL;
using Models.ERP.Common;
using System.IO;
using Models.ERP.GL;
using Models.Base;


namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class VoucherTransferController : BaseController
    {
        /// <summary>
        /// Every action reaches voucher transfer data through this service.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        public VoucherTransferController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        //=====================================
        #region Views
        //=====================================
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23187 })]
        public async Task<ActionResult> Index()
        {
            var cashTransactionTargetType = await _apiService.GetCashTransactionTargetType();
            // A null Response falls back to an empty list, so the view always gets a list for the
            // target type and branch lookups.
            ViewBag.CashTransactionTargetType = cashTransactionTargetType.Response ?? new List<LookupModel>();
            var FinancialBranches = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = FinancialBranches.Response ?? new List<FinancialBranchModel>();

            return View();
        }

        //=====================================
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23187 })]
        public async Task<ActionResult> VoucherTransfer_Read([DataSourceRequest]DataSourceRequest request, SearchCashTransactionModel searchCashTransaction)
        {
            if (request.Sorts != null)
            {
                // The combined serial column cannot be sorted as text without misordering, since
                // "…-10" would come before "…-9". Sorting by it is replaced with YearMonth and
                // then the numeric CashTransactionSerial, both in the direction the grid asked
                // for.
                var sort = request.Sorts.FirstOrDefault(p => p.Member == nameof(searchCashTransaction.CashTransactionSerialGridStr));
                if (sort != null)
                {
                    var sorts = new List<Kendo.Mvc.SortDescriptor>
                    {
                        new Kendo.Mvc.SortDescriptor{ Member = nameof(searchCashTransaction.YearMonth), SortDirection = sort.SortDirection },
                        new Kendo.Mvc.SortDescriptor{ Member = nameof(searchCashTransaction.CashTransactionSerial), SortDirection = sort.SortDirection }
                    };
                    // The combined member is removed so only real fields reach the API. AddRange
                    // appends, so the two replacement sorts rank after any other sort columns the
                    // grid sent.
                    request.Sorts.Remove(sort);
                    request.Sorts.AddRange(sorts);
                }
            }

            // This must run after the sort rewrite, because the paging request is built from the
            // request as it stands now.
            searchCashTransaction.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiService.SearchVoucherTransferPaged(searchCashTransaction);
            return response.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

        }

        //=====================================
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23188, 23189 })]
        public async Task<ActionResult> Save(string strId)
        {
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
                id = GetDecryptedParam(strId);

            id = id == 0 ? null : id;
            CashTransactionModel model;
            if (id.HasValue)
            {
                var response = await _apiService.GetVoucherTransfer(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
                // Builds the display serial, for example YearMonth 202305 and serial 12 give
                // "202305-12", and no YearMonth gives "12".
                model.CashTransactionSerialStr = model.YearMonth != null ? (model.YearMonth + "-" + model.CashTransactionSerial) : model.CashTransactionSerial.ToString();
            }
            else
            {
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                model = new CashTransactionModel();
                // Asks for the next serial for the client's current time. If the call fails, the
                // serial fields keep their defaults and the form still opens.
                var validSerialResult = await _apiService.GetVoucherTransferSerial(clientDateTime);
                if (validSerialResult.IsSucceded)
                {
                    model.CashTransactionSerialStr = validSerialResult.Response;
                    // "202305-12" splits into YearMonth 202305 and serial 12, while "12" gives
                    // serial 12 and a null YearMonth.
                    var arr = model.CashTransactionSerialStr.Split('-');
                    model.CashTransactionSerial = arr.Length > 1 ? int.Parse(arr[1]) : int.Parse(arr[0]);
                    model.YearMonth = arr.Length > 1 ? int.Parse(arr[0]) : default(int?);
                }
                //Default Date
                model.CashTransactionDate = clientDateTime;

                // The financial year is looked up for the same client date used as the default
                // transaction date. It stays unset if the lookup fails.
                var respons = await _apiService.getFinancialYearByDate(clientDateTime);
                if (respons.IsSucceded)
                {
                    model.FinancialYear = respons.Response;
                }
            }
            // Set after both branches, so new and loaded records both carry type code 3 into the
            // view.
            model.CashTransactionTypeCode = 3;
            return View(model);
        }

        //=====================================
        #endregion
        //=====================================
        #region API
        //=====================================
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23188, 23189 })]
        public async Task<ActionResult> Save(CashTransactionModel model)
        {
            try
            {
                // Validation failures come back as a JSON failure object rather than an error
                // page.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                if (model.AttachmentRows?.Any() == true)
                {
                    var _localStorageManagement = new LocalStorageManagement();

                    // Only attachments whose names pass IsRelativeAttachmentName are read from the
                    // general ledger attachment folder. Names that fail the check, or files that
                    // do not exist, keep whatever FileContent was posted.
                    model.AttachmentRows.ForEach(p =>
                    {
                        if (!IsRelativeAttachmentName(p.FrontFileName))
                            return;
                        var destVirSourceFilePath = GetgenerlledgerSourceFileAttachment(p.FrontFileName);
                        if (System.IO.File.Exists(destVirSourceFilePath))
                        {
                            var file = _localStorageManagement.ReadFile(destVirSourceFilePath);
                            p.FileContent = file;
                        }
                    });
                }

                // A non-null CashTransactionCode selects edit, otherwise the record is added. On
                // success, both paths format the returned value into the same journal serial
                // message.
                if (model.CashTransactionCode != null)
                {
                    var editResult = await _apiService.EditVoucherTransfer(model, model.CashTransactionCode);
                    return editResult.IsSucceded ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, editResult.Response) }) : ResponseFailedMessage<GenerlLedgerCommonRes>(editResult.Message, editResult.StatusCode);

                }
                var addResult = await _apiService.AddVoucherTransfer(model);

                return addResult.IsSucceded ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, addResult.Response) }) : ResponseFailedMessage<GenerlLedgerCommonRes>(addResult.Message, addResult.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the general error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Cash Transaction Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }
        //=====================================
        private static bool IsRelativeAttachmentName(string fileName)
        {
            // Rejects empty names, names with invalid path characters and rooted names such as
            // "C:\x" or "\x".
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(fileName))
                return false;
            // Splits on both separator kinds and rejects any segment that trims to "..". So
            // "a/../b" is rejected, while "a/b.txt" and "..x" are accepted.
            return !fileName.Split('/', '\\').Any(s => s.Trim() == "..");
        }
        //=====================================
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23190 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Unlike Save and Details, this action takes a plain integer id rather than an
                // encrypted string.
                var result = await _apiService.RemoveVoucherTransfer(id);

                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Journal Header Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        //=====================================
        public async Task<ActionResult> GetCashTransactionTypesList()
        {
            var isSucceded = await _apiService.GetCashTransactionTypesList();
            // Returns the type list as JSON and allows GET, so it can be called directly from
            // client scripts.
            return isSucceded.IsSucceded ? Json(isSucceded.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(isSucceded.Message, isSucceded.StatusCode);
        }
        //=====================================
        #endregion
        //=====================================
        #region Details
        //=====================================
        public async Task<ActionResult> Details(string strId)
        {
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
                id = GetDecryptedParam(strId);
            
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            WebApiResponse<CashTransactionModel> getResult;
            // As in Save, 0 becomes null, but here the null id is still sent to
            // GetVoucherTransfer, and the service's result decides between the view and the
            // failure response.
            id = id == 0 ? null : id;
            getResult = await _apiService.GetVoucherTransfer(id);
            if (!getResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(getResult.Message, getResult.StatusCode);
            }

            var model = getResult.Response;
            // Uses the same serial display format as the Save GET action, so both screens show the
            // serial the same way.
            model.CashTransactionSerialStr = model.YearMonth != null ? (model.YearMonth + "-" + model.CashTransactionSerial) : model.CashTransactionSerial.ToString();

            return View(model);
        }
        //=====================================
        #endregion

    }
}
