/*
 * Drives the screen that posts journal headers and cancels their posting. Index loads the journal
 * status, journal type and financial branch lookups into ViewBag. JournalHeaderPosting_Read feeds
 * the grid: it rewrites sorts on composite display columns, prepares the serial search text, gets
 * matching headers from the service, and applies the grid request to them with Kendo's
 * ToDataSourceResult. The four POST actions post or cancel either all headers or those in the
 * posted model. Each one checks ModelState first and answers with JSON holding Success and
 * Message, and a caught exception is logged and answered with the general error message.
 */
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    /// <summary>
    /// لشاشة مرحلة حركات دفتر اليومية  XEBSC006 هذا الكونترولر هو الخاص
    /// </summary>
    public class JournalHeaderPostingController : BaseController
    {
        #region Fields

        /// <summary>
        /// Injected ledger service; every action reads or writes through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        #endregion Fields

        #region Constructors

        public JournalHeaderPostingController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        #endregion Constructors

        #region Screen Form

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193 })]
        public async Task<ActionResult> Index()
        {
            var jObjResult = await _apiService.GetJournalStatus();
            // A null response is replaced with an empty list so each ViewBag entry is always a
            // list; the same holds for the two lookups below.
            ViewBag.JournalStatus = jObjResult.Response ?? new List<Models.Base.LookupModel>();

            var jobjResult = await _apiService.GetJournalTypeList();
            ViewBag.JournalType = jobjResult.Response ?? new List<JournalTypeModel>();

            var jFinancialResult = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = jFinancialResult.Response ?? new List<Models.ERP.Common.FinancialBranchModel>();

            var model = new JournalHeaderPostingModel();
            return View(model);
        }

        #endregion Screen Form

        #region Data Source

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193 })]
        public async Task<ActionResult> JournalHeaderPosting_Read
            ([DataSourceRequest] DataSourceRequest request, SearchJournalHeaderModel search)
        {
            // A sort on a display string column is rewritten into sorts on its underlying fields;
            // with no sorts, the request passes through unchanged.
            if (request.Sorts != null)
            {
                var sort = request.Sorts.FirstOrDefault(p => p.Member == "JournalHeaderSerialGridStr");
                if (sort != null)
                {
                    var temp = new List<SortDescriptor>() {
                        new SortDescriptor { Member = "YearMonth", SortDirection = sort.SortDirection },
                        new SortDescriptor { Member = "JournalHeaderSerial", SortDirection = sort.SortDirection }
                    };
                    // The replacement pair is appended after any other sorts, so it drops to the
                    // lowest priority. For example, [JournalHeaderSerialGridStr desc, X asc]
                    // becomes [X asc, YearMonth desc, JournalHeaderSerial desc].
                    request.Sorts.Remove(sort);
                    request.Sorts.AddRange(temp);
                }

                // The journal type and branch serial column is mapped to the same YearMonth and
                // JournalHeaderSerial pair, keeping the direction the grid asked for.
                sort = request.Sorts.FirstOrDefault(p => p.Member == "JournalTypeFinancialBranchSerialGridStr");
                if (sort != null)
                {
                    var temp2 = new List<SortDescriptor>() {
                        new SortDescriptor { Member = "YearMonth", SortDirection = sort.SortDirection },
                        new SortDescriptor { Member = "JournalHeaderSerial", SortDirection = sort.SortDirection }
                    };
                    request.Sorts.Remove(sort);
                    request.Sorts.AddRange(temp2);
                }
            }

            //Convert Grid Str 
            search.ProcessSrchJournalHeaderSerialStr();

            // The search model goes to the service as is; paging and the rewritten sorts are
            // applied afterwards by ToDataSourceResult on the returned collection.
            var model = await _apiService.SearchJournalHeaders(search);
            return model.IsSucceded == false
                ? ResponseFailedMessage<GenerlLedgerCommonRes>(model.Message, model.StatusCode)
                : Json(model.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion Data Source

        #region Functions

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193, 23194 })]
        public async Task<ActionResult> PostAll()
        {
            try
            {
                // An invalid model stops before any service call and returns the collected model
                // errors as the message.
                if (!ModelState.IsValid) { return Json(new { Success = false, Message = GetModelError() }); }

                // No arguments are sent; the scope of posting all is set by the service call
                // alone.
                var resultApi = await _apiService.JournalHeaderPostAll();

                // Success uses the posting message; the two cancel actions below use the unposting
                // message instead.
                return resultApi.IsSucceded
                    ? Json(new { Success = true, Message = GenerlLedgerCommonRes.MsgJournalHeaderPostingSave })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(resultApi.Message, resultApi.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Journal Headers Posting all Error", false);
            }

            // Reached only after a logged exception, since every other path returns inside the
            // try; the other three actions end the same way.
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193, 23196 })]
        public async Task<ActionResult> PostSelected(JournalHeaderPostingModel model)
        {
            try
            {
                if (!ModelState.IsValid) { return Json(new { Success = false, Message = GetModelError() }); }

                // Only the posted model is passed on, so which headers get posted depends on what
                // the request put in it.
                var resultApi = await _apiService.JournalHeaderPostSelected(model);

                return resultApi.IsSucceded
                    ? Json(new { Success = true, Message = GenerlLedgerCommonRes.MsgJournalHeaderPostingSave })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(resultApi.Message, resultApi.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Journal Headers Posting Selected Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193, 23195 })]
        public async Task<ActionResult> CancelAll()
        {
            try
            {
                if (!ModelState.IsValid) { return Json(new { Success = false, Message = GetModelError() }); }

                var resultApi = await _apiService.JournalHeaderPostCancelAll();

                return resultApi.IsSucceded
                    ? Json(new { Success = true, Message = GenerlLedgerCommonRes.MsgJournalHeaderUnPostingSave })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(resultApi.Message, resultApi.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Journal Headers Cancel all Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23193, 23197 })]
        public async Task<ActionResult> CancelSelected(JournalHeaderPostingModel model)
        {
            try
            {
                if (!ModelState.IsValid) { return Json(new { Success = false, Message = GetModelError() }); }

                // Mirrors PostSelected: the same model type goes to the cancel call, and failure
                // again reports the service's message and status code.
                var resultApi = await _apiService.JournalHeaderPostCancelSelected(model);

                return resultApi.IsSucceded
                    ? Json(new { Success = true, Message = GenerlLedgerCommonRes.MsgJournalHeaderUnPostingSave })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(resultApi.Message, resultApi.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Journal Headers Cancel Selected Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #endregion Functions
    }
}
