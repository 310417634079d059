/*
 * Serves the general-ledger journal entry screens: it lists journal headers, opens a header with
 * its footer lines for creating, editing, viewing, reversing or repeating, and saves, drafts or
 * deletes headers. Most data goes through the injected API service, while currencies and exchange
 * rates come from repositories built on the connection string. Between requests the footer lines
 * are held in TempData under one key, mapped by line number. Save and Details fill that store,
 * JournalFooter_Read serves it to the grid, UpdateJournalFooter replaces it with converted
 * amounts, and the list read empties it. Posted saves pass CheckValidation (skipped for status -1)
 * and ModelState before the add or edit call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using BLL.Common;
using BLL.Base;
using ERPWeb.Controllers;
using Models.Base;
using DALTATO.Integration.Extensions;
using DALTATOArchitectureBase.Paging;
using Models.ERP.Resources.GL;
using Models.ERP.GL;
using Models.ERP.Common;
using Models.Common;
using Models.Base.Resources;
using System.Threading.Tasks;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Helper;
using System.Net.Http;
using System.IO;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{    
    public class JournalHeaderController : BaseController
    {
        /// <summary>
        /// Supplies every journal, lookup, serial and financial-year call except currencies and
        /// exchange rates.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;
        #region Properties

        /// <summary>
        /// Footer lines of the journal being worked on, keyed by LineNumber, so the line grid can
        /// re-read them on later requests. Peek reads without marking the entry for removal, so it
        /// survives more than one read. When the key is absent or holds null, the getter returns a
        /// fresh empty dictionary that is not stored back, so only assigning through the setter
        /// persists changes.
        /// </summary>
        private Dictionary<int, JournalFooterModel> JournalFooterList
        {
            get { return (Dictionary<int, JournalFooterModel>)TempData.Peek("JournalFooterList") ?? new Dictionary<int, JournalFooterModel>(); }
            set { TempData["JournalFooterList"] = value; }
        }

        #endregion
        #region Constructor
        public JournalHeaderController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            this._apiService = apiGenerlLedgerService;
        }

        #endregion

        #region Index

        /// <summary>
        /// Loads the lookup lists the journal list page needs into ViewBag. A failed or empty
        /// service response becomes an empty list or model, so the view always gets a non-null
        /// value.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SubSubSystems.GLJournalHeader })]
        public async Task<ActionResult> Index()
        {
            ViewBag.JournalStatus = (await _apiService.GetJournalStatus()).Response ?? new List<LookupModel>();
            ViewBag.JournalType = (await _apiService.GetJournalTypeList()).Response ?? new List<JournalTypeModel>();
            ViewBag.FinancialBranch = (await _apiService.GetFinancialBranchFromGenerlLedger()).Response ?? new List<FinancialBranchModel>();
            // Looks up the financial year that contains today's date, or uses an empty model when
            // the service returns none.
            ViewBag.FinancialYear = (await _apiService.getFinancialYearByDate(DateTime.Today)).Response ?? new FinancialYearModel();
            return View();
        }

        #endregion

        #region Grid

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SubSubSystems.GLJournalHeader })]
        public async Task<ActionResult> JournalHeader_Read([DataSourceRequest] DataSourceRequest request, SearchJournalHeaderModel search)
        {
            // A grid sort on a display-string column is replaced by two sorts on the underlying
            // columns, so rows order by the stored year-month and serial values instead of by
            // text. Both replacements keep the direction the user chose.
            if (request.Sorts != null)
            {
                var sort = request.Sorts.FirstOrDefault(p => p.Member == nameof(JournalHeaderModel.JournalHeaderSerialGridStr));
                if (sort != null)
                {
                    var sorts = new List<SortDescriptor>()
                    {
                        new SortDescriptor(){Member = nameof(JournalHeaderModel.YearMonth), SortDirection = sort.SortDirection},
                        new SortDescriptor(){Member = nameof(JournalHeaderModel.JournalHeaderSerial), SortDirection = sort.SortDirection}
                    };
                    // Removing the original descriptor stops the service from receiving a sort on
                    // a column it would have to order as text.
                    request.Sorts.Remove(sort);
                    request.Sorts.AddRange(sorts);
                }
                // The branch-serial display column is also replaced by the YearMonth and
                // JournalHeaderSerial pair.
                var sort2 = request.Sorts.FirstOrDefault(p => p.Member == nameof(JournalHeaderModel.JournalTypeFinancialBranchSerialGridStr));
                if (sort2 != null)
                {
                    var sorts2 = new List<SortDescriptor>()
                    {
                        new SortDescriptor(){Member = nameof(JournalHeaderModel.YearMonth), SortDirection = sort2.SortDirection},
                        new SortDescriptor(){Member = nameof(JournalHeaderModel.JournalHeaderSerial), SortDirection = sort2.SortDirection}
                    };
                    request.Sorts.Remove(sort2);
                    request.Sorts.AddRange(sorts2);
                }
            }

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Opening or refreshing the list empties the stored footer lines, so lines from a
            // journal opened earlier cannot show in the next one.
            JournalFooterList = null;
            search.ProcessSrchJournalHeaderSerialStr();
            var res = await _apiService.GetJournalHeader_Read(search);

            // On success the service's paging result becomes a Kendo DataSourceResult. Otherwise
            // the service message and status code are returned through the shared failure
            // response.
            return !res.IsSucceded ? ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode) : Json(ConvertPagingResultToDataSourceResult(res.Response), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Create&Save

        /// <summary>
        /// Opens the create/edit form. An empty strId, or one that decrypts to 0, means a new
        /// journal.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23054, 23055 })]
        public async Task<ActionResult> Save(string strId)
        {
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            // Turns 0 into null so that id.HasValue below separates edit (true) from create
            // (false).
            id = id != 0 ? id : null;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Year = clientDateTime.Year;
            // Replaces the calendar year set just above with the financial-year model for the
            // client's current date.
            ViewBag.Year = (await _apiService.getFinancialYearByDate(clientDateTime)).Response;
            var currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();
            var costCenterChartNotMain = (await _apiService.GetCostCenterChartsNotMain()).Response ?? new List<CostCenterChartModel>();
            ViewBag.CostCenterNotMain = costCenterChartNotMain;
            // The placeholder goes into a copy, so ViewBag.CostCenterNotMain keeps only real cost
            // centers and the with-select list gets "Select" (code 0) at index 0. CheckValidation
            // treats 0 as "no cost center chosen".
            var costCenterChartTempNotMain = new List<CostCenterChartModel>();
            costCenterChartTempNotMain.AddRange(costCenterChartNotMain);
            costCenterChartTempNotMain.Insert(0, new CostCenterChartModel()
            {
                CostCenterChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.CostCenterNotMainWithSelectObj = costCenterChartTempNotMain;
            var accountChartNotMain = (await _apiService.GetAccountsChartNotMainByCategoryCode(null)).Response ?? new List<AccountsChartModel>();
            // The account list gets its "Select" entry with code 0 inserted directly.
            // CheckValidation rejects any footer still holding AccountsChartCode 0.
            accountChartNotMain.Insert(0, new AccountsChartModel()
            {
                AccountsChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.AccountsChartsNotMain = accountChartNotMain;

            // Maps each CostCenterStatus name to its integer value for client-side use.
            ViewBag.CostCenterStatus = Enum.GetValues(typeof(CostCenterStatus)).Cast<CostCenterStatus>()
                .ToDictionary(e => e.ToString(), e => (int)e);

            JournalHeaderModel model;
            if (id.HasValue)
            {
                var res = await _apiService.GetJournalHeader(id);
                if (!res.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
                }

                model = res.Response;
                // The editors bind to non-nullable copies of the optional cost-center codes, with
                // 0 meaning none. CheckValidation maps 0 back to null on save.
                foreach (var JournalFooter in model.JournalFooters)
                {

                    JournalFooter.NotNullCostCenterChartCode2 = JournalFooter.CostCenterChartCode2 ?? 0;
                    JournalFooter.NotNullCostCenterChartCode3 = JournalFooter.CostCenterChartCode3 ?? 0;
                }
                ViewBag.LineNumber = (model.JournalFooters.Any() ? model.JournalFooters.Max(p => p.LineNumber) : 0) + 1;
                // ToDictionary throws if two footers share a LineNumber, so line numbers must be
                // unique within a journal.
                JournalFooterList = model.JournalFooters.ToDictionary(p => p.LineNumber, p => p);
                // Display serial is "YearMonth-serial" when YearMonth is set, for example 202403
                // and 7 give "202403-7". Otherwise it is the bare serial, "7".
                model.JournalTypeFinancialBranchSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalTypeFinancialBranchSerial : model.JournalTypeFinancialBranchSerial.ToString();
                model.JournalHeaderSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalHeaderSerial : model.JournalHeaderSerial.ToString();
            }
            else
            {
                // A new journal is dated at the client's current time, starts with no footer lines
                // and takes its proposed serial string from the service.
                model = new JournalHeaderModel()
                {
                    JournalDate = clientDateTime,
                    Year = clientDateTime.Year,
                    JournalFooters = new List<JournalFooterModel>()
                };
                var serial = await _apiService.GetJournalHeaderSerial(clientDateTime);
                model.JournalHeaderSerialStr = serial.Response;
                ViewBag.LineNumber = 1;
                JournalFooterList = null;
            }
            // Ajax requests get the form as a partial view for embedding, and full requests get
            // the whole page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23054, 23055, 23057 })]
        public async Task<ActionResult> Save(JournalHeaderModel model)
        {
            try
            {
                #region Preparing Attachments

                // Each attachment row whose FrontFileName resolves to an existing file gets that
                // file's bytes. Rows whose file is missing keep whatever FileContent they already
                // had.
                if (model.AttachmentRows?.Any() == true)
                {
                    var localStorageManagement = new LocalStorageManagement();
                    model.AttachmentRows.ForEach(p =>
                    {
                        var sourcePath = this.GetgenerlledgerSourceFileAttachment(p.FrontFileName);
                        if (System.IO.File.Exists(sourcePath))
                        {
                            byte[] fileBytes = localStorageManagement.ReadFile(sourcePath);
                            p.FileContent = fileBytes;
                        }
                    });

                }
                #endregion
                string message2 = "";
                // Journals posted with status -1 skip the line checks, and with them the 0-to-null
                // cost-center mapping that CheckValidation performs.
                if ((model.JournalStatus != -1 && !CheckValidation(model, out message2)))
                {
                    return Json(new { Result = false, Message = message2 });
                }

                if (!ModelState.IsValid)
                {
                    return Json(new { Result = false, Message = GetModelError() });
                }

                // A present JournalHeaderCode means an existing journal to edit. Without one the
                // journal is added, and both paths report the serial the service returns.
                if (model.JournalHeaderCode.HasValue)
                {
                    var res = await _apiService.EditJournalHeader(model, model.JournalHeaderCode);
                    return res.IsSucceded
                        ? Json(new { Result = true, Message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, res.Response.JournalHeaderSerial) })
                        : ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
                }
                var res2 = await _apiService.AddJournalHeader(model);
                return res2.IsSucceded
                        ? Json(new { Result = true, Message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, res2.Response.JournalHeaderSerial) })
                        : ResponseFailedMessage<GenerlLedgerCommonRes>(res2.Message, res2.StatusCode);


            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save Journal Header Error", false);
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23054, 23055, 23154 })]
        public async Task<ActionResult> SaveDraft(JournalHeaderModel model)

        {

            try
            {
                #region Preparing Attachments

                if (model.AttachmentRows?.Any() == true)
                {
                    var localStorageManagement = new LocalStorageManagement();
                    model.AttachmentRows.ForEach(p =>
                    {
                        var sourcePath = this.GetgenerlledgerSourceFileAttachment(p.FrontFileName);
                        if (System.IO.File.Exists(sourcePath))
                        {
                            byte[] fileBytes = localStorageManagement.ReadFile(sourcePath);
                            p.FileContent = fileBytes;
                        }
                    });

                }
                #endregion
                if (!ModelState.IsValid)
                {
                    return Json(new { Result = false, Message = GetModelError() });
                }
                var response = await _apiService.AddJournalHeaderDraft(model);
                return response.IsSucceded
                        ? Json(new { Result = true, Message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, response.Response.JournalHeaderSerial) })
                        : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);


            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save Journal Header  Draft Error", false);
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the read-only view of a journal. Unlike Save, the account list gets no "Select"
        /// entry and no next line number is set.
        /// </summary>
        public async Task<ActionResult> Details(string strId)
        {
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            id = id != 0 ? id : null;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Year = clientDateTime.Year;
            var currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();
            var costCenterChartNotMain = (await _apiService.GetCostCenterChartsNotMain()).Response ?? new List<CostCenterChartModel>();
            ViewBag.CostCenterNotMain = costCenterChartNotMain;
            var costCenterChartTempNotMain = new List<CostCenterChartModel>();
            costCenterChartTempNotMain.AddRange(costCenterChartNotMain);
            costCenterChartTempNotMain.Insert(0, new CostCenterChartModel()
            {
                CostCenterChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.CostCenterNotMainWithSelectObj = costCenterChartTempNotMain;
            var accountChartNotMain = (await _apiService.GetAccountsChartNotMainByCategoryCode(null)).Response ?? new List<AccountsChartModel>();
            ViewBag.AccountsChartsNotMain = accountChartNotMain;

            // With no id the view receives an empty model instead of a failure.
            JournalHeaderModel model = new JournalHeaderModel();
            if (id.HasValue)
            {
                var res = await _apiService.GetJournalHeader(id);
                if (!res.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
                }

                model = res.Response;
                model.JournalTypeFinancialBranchSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalTypeFinancialBranchSerial : model.JournalTypeFinancialBranchSerial.ToString();
                foreach (var JournalFooter in model.JournalFooters)
                {

                    JournalFooter.NotNullCostCenterChartCode2 = JournalFooter.CostCenterChartCode2 ?? 0;
                    JournalFooter.NotNullCostCenterChartCode3 = JournalFooter.CostCenterChartCode3 ?? 0;
                }
                // Fills the TempData store so the view's line grid can read the lines through
                // JournalFooter_Read.
                JournalFooterList = model.JournalFooters.ToDictionary(p => p.LineNumber, p => p);
                var lookJournalStatus = (await _apiService.GetJournalStatus()).Response ?? new List<LookupModel>();
                // Resolves the status code to its display name through the status lookup. An
                // unknown code leaves the name null.
                model.JournalStatusName = lookJournalStatus.FirstOrDefault(p => p.LookupCode == model.JournalStatus)?.LookupName;
            }

            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks footer lines in a fixed order and stops at the first rule broken, putting its
        /// resource message in message. Along the way it rewrites CostCenterChartCode2/3 from their
        /// non-null copies. The model can come back partly modified even when the result is false.
        /// </summary>
        public bool CheckValidation(JournalHeaderModel model, out string message)
        {
            message = "";
            // Code 0 is the "Select" placeholder, meaning no account or main cost center was
            // chosen.
            if (model.JournalFooters.Any(p => p.AccountsChartCode == 0))
            {
                message = GenerlLedgerCommonRes.AccountsChartCodeRequired;
                return false;
            }
            if (model.JournalFooters.Any(p => p.CostCenterChartCode1 == 0))
            {
                message = JournalHeaderRes.CostCenterChartCode1Required;
                return false;
            }

            // A null amount does not equal 0, so these two checks reject only lines with an
            // explicit zero. Empty sides pass through to the loop.
            if (model.JournalFooters.Any(p => p.Credit == 0))
            {
                message = JournalHeaderRes.CreditRange;
                return false;
            }
            if (model.JournalFooters.Any(p => p.Debit == 0))
            {
                message = JournalHeaderRes.DebitRange;
                return false;
            }
            foreach (var journalFooter in model.JournalFooters)
            {
                // Converts the editor's 0 ("none") back to null and keeps any real code, so the
                // stored optional cost centers are null when none is chosen.
                if (journalFooter.NotNullCostCenterChartCode2 == 0)
                {
                    journalFooter.CostCenterChartCode2 = null;
                }
                else
                {
                    journalFooter.CostCenterChartCode2 = journalFooter.NotNullCostCenterChartCode2;
                }

                if (journalFooter.NotNullCostCenterChartCode3 == 0)
                {
                    journalFooter.CostCenterChartCode3 = null;
                }
                else
                {
                    journalFooter.CostCenterChartCode3 = journalFooter.NotNullCostCenterChartCode3;
                }

                // Each line must carry exactly one side. Credit 100 with Debit null passes, and so
                // does the reverse. Both null fails, and both set fails because neither continue
                // is reached.
                if (journalFooter.Credit != null || journalFooter.Debit != null)
                {
                    if (journalFooter.Credit == null)
                        continue;
                    if (journalFooter.Debit == null)
                        continue;
                }
                message = JournalHeaderRes.MsgIncorrectJournal;
                return false;
            }

            // Sum ignores null equivalents and gives 0 for no lines. For example, EqDebit 150 on
            // one line and EqCredit 100 and 50 on two others balance at 150, while any difference
            // reports both totals.
            var sumEqCredit = model.JournalFooters.Sum(p => p.EqCredit).GetValueOrDefault();
            var sumEqDebit = model.JournalFooters.Sum(p => p.EqDebit).GetValueOrDefault();
            if (sumEqDebit != sumEqCredit)
            {
                message = string.Format(JournalHeaderRes.MsgEqCreditSumMustEqDebitSum, sumEqCredit, sumEqDebit);
                return false;
            }
            return true;
        }

        #endregion

        #region Edit&delete

        /// <summary>
        /// Deletes by plain integer id, not the encrypted strId the form actions take. Service
        /// failures come back through the shared failure response, and exceptions are logged and
        /// answered with the general error.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23154 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var res = await _apiService.RemoveJournalHeader(id);

                return res.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess }) :
            ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Delete Journal Header Error", false);
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });

        }

        #endregion

        #region Get

        /// <summary>
        /// The double? return is not an ActionResult, so MVC writes it to the response as plain
        /// content. The rate is taken at the server's current time, while UpdateJournalFooter uses
        /// the journal date.
        /// </summary>
        [HttpGet]
        public double? GetCurrencyRate(int currencyCode)
        {
            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            return lookupRepository.GetCurriencyRate(currencyCode, DateTime.Now);
        }
        [HttpGet]
        public async Task<ActionResult> GetJournalTypeFinancialBranchSerial(int financialBranchCode, int journalTypeCode, DateTime journalDate)
        {
            // Returns the service's Response as JSON without checking IsSucceded, so a failed call
            // gives the client whatever Response holds.
            var resp = await _apiService.GetJournalTypeFinancialBranchSerial(financialBranchCode, journalTypeCode, journalDate);
            return Json(resp.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFinancialBranch()
        {
            var resp = await _apiService.GetFinancialBranchFromGenerlLedger();

            if (!resp.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resp.Message, resp.StatusCode);
            }

            return Json(resp.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Grid
        /// <summary>
        /// Feeds the footer grid from the TempData store. Kendo paging, sorting and filtering run
        /// in memory over the stored lines.
        /// </summary>
        public ActionResult JournalFooter_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (JournalFooterList.Count == 0)
            {
                return Json(new List<JournalFooterModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(JournalFooterList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Receives the whole edited line set as JSON and replaces the stored lines, after
        /// converting each line's amounts at the rate for its currency on the journal date.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstJournalFooterModel", JsonDataType = typeof(List<JournalFooterModel>))]
        public ActionResult UpdateJournalFooter(List<JournalFooterModel> lstJournalFooterModel, string journalDate)
        {

            if (string.IsNullOrEmpty(journalDate))
            {
                return Json(new { Result = false, Message = JournalHeaderRes.JournalDateRequired });
            }

            var ExchangeAmount = decimal.One;

            LookupRepository _lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            foreach (var JournalFooter in lstJournalFooterModel)
            {
                // journalDate is parsed with the server's current culture, so the client must send
                // a format that culture accepts.
                var currencyRate = _lookupRepository.GetCurriencyRate((int)JournalFooter.CurrencyCode,
                    Convert.ToDateTime(journalDate));
                // One missing rate rejects the whole batch before the store is touched, so the
                // stored lines stay as they were.
                if (currencyRate == null)
                {
                    return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
                }
                ExchangeAmount = (decimal)currencyRate;
                // Equivalent amounts are the original amounts times the rate, for example Credit
                // 100 at rate 3.75 gives EqCredit 375. Null sides stay null, which the balance
                // check in CheckValidation relies on.
                JournalFooter.EqCredit = JournalFooter.Credit == null ? (decimal?)null : JournalFooter.Credit * ExchangeAmount;
                JournalFooter.EqDebit = JournalFooter.Debit == null ? (decimal?)null : JournalFooter.Debit * ExchangeAmount;
            }

            // Rebuilding the dictionary drops any line the client removed. Duplicate LineNumbers
            // would make ToDictionary throw.
            JournalFooterList = lstJournalFooterModel.ToDictionary(p => p.LineNumber, p => p);

            return Json(new { success = true });
        }


        #endregion

        #region Financial Year
        public async Task<ActionResult> GetFinancialYearByDate(DateTime CurrentDate)
        {
            var resp = await _apiService.getFinancialYearByDate(CurrentDate);
            if (!resp.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resp.Message, resp.StatusCode);
            }
            // Failures return above, so isSucceded is always true in this payload.
            return Json(new
            {
                isSucceded = resp.IsSucceded,
                financialYear = resp.Response
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// The service builds a reversing journal from an existing one. The result opens in the
        /// Save form with the same lookups that action prepares.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> ReverseJournalEntry(int id)
        {
            var resp = await _apiService.ReverseJournalEntry(id);
            var model = resp.Response;
            if (!resp.IsSucceded || model == null)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resp.Message, resp.StatusCode);
            }
            // Next line number follows the highest in the returned lines.
            ViewBag.LineNumber = resp.Response.JournalFooters.Max(p => p.LineNumber) + 1;
            // Uses the financial year of the returned journal's own date rather than the current
            // date.
            var respFinancialYear = await _apiService.getFinancialYearByDate(resp.Response.JournalDate);
            ViewBag.Year = respFinancialYear.Response;
            var currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();
            var costCenterChartNotMain = (await _apiService.GetCostCenterChartsNotMain()).Response ?? new List<CostCenterChartModel>();
            ViewBag.CostCenterNotMain = costCenterChartNotMain;
            var costCenterChartTempNotMain = new List<CostCenterChartModel>();
            costCenterChartTempNotMain.AddRange(costCenterChartNotMain);
            costCenterChartTempNotMain.Insert(0, new CostCenterChartModel()
            {
                CostCenterChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.CostCenterNotMainWithSelectObj = costCenterChartTempNotMain;
            var accountChartNotMain = (await _apiService.GetAccountsChartNotMainByCategoryCode(null)).Response ?? new List<AccountsChartModel>();
            accountChartNotMain.Insert(0, new AccountsChartModel()
            {
                AccountsChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.AccountsChartsNotMain = accountChartNotMain;
            model.JournalTypeFinancialBranchSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalTypeFinancialBranchSerial : model.JournalTypeFinancialBranchSerial.ToString();
            model.JournalHeaderSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalHeaderSerial : model.JournalHeaderSerial.ToString();
            return View("Save", model);
        }

        /// <summary>
        /// Same flow as ReverseJournalEntry, but starting from the service's repeat of the journal.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> RepeatJournalEntry(int id)
        {
            var resp = await _apiService.RepeatJournalEntry(id);
            var model = resp.Response;
            if (!resp.IsSucceded || model == null)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resp.Message, resp.StatusCode);
            }
            ViewBag.LineNumber = resp.Response.JournalFooters.Max(p => p.LineNumber) + 1;
            var respFinancialYear = await _apiService.getFinancialYearByDate(resp.Response.JournalDate);
            ViewBag.Year = respFinancialYear.Response;
            var currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();
            var costCenterChartNotMain = (await _apiService.GetCostCenterChartsNotMain()).Response ?? new List<CostCenterChartModel>();
            ViewBag.CostCenterNotMain = costCenterChartNotMain;
            var costCenterChartTempNotMain = new List<CostCenterChartModel>();
            costCenterChartTempNotMain.AddRange(costCenterChartNotMain);
            costCenterChartTempNotMain.Insert(0, new CostCenterChartModel()
            {
                CostCenterChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.CostCenterNotMainWithSelectObj = costCenterChartTempNotMain;
            var accountChartNotMain = (await _apiService.GetAccountsChartNotMainByCategoryCode(null)).Response ?? new List<AccountsChartModel>();
            accountChartNotMain.Insert(0, new AccountsChartModel()
            {
                AccountsChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر"
            });
            ViewBag.AccountsChartsNotMain = accountChartNotMain;
            model.JournalTypeFinancialBranchSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalTypeFinancialBranchSerial : model.JournalTypeFinancialBranchSerial.ToString();
            model.JournalHeaderSerialStr = model.YearMonth.HasValue ? model.YearMonth + "-" + model.JournalHeaderSerial : model.JournalHeaderSerial.ToString();
            return View("Save", model);
        }

        public async Task<ActionResult> GetJournalStatus()
        {
            var resp = await _apiService.GetJournalStatus();

            if (!resp.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resp.Message, resp.StatusCode);
            }

            return Json(resp.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the other lookups, this returns the whole service response object as JSON, not
        /// just its Response, and does not check IsSucceded.
        /// </summary>
        public async Task<ActionResult> GetCategoryCodeByAccountChartCode(int accountChartCode)
        {

            var resp = await _apiService.GetCategoriesByAccountChartCode(accountChartCode);
            return Json(resp, JsonRequestBehavior.AllowGet);
        }
    }
}
