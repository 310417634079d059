/*
 * Serves the incoming-transaction screens of the AdminComm area as MVC pages and JSON endpoints,
 * with all data coming from the injected API service except one department lookup. Read actions
 * overwrite the caller's authority codes, location code and the configured AC mode on the search
 * object before querying, so results are scoped to the current user whatever filters the client
 * posts. Grid reads turn the Kendo DataSourceRequest into a PagingRequest and turn the returned
 * PagingResult back into a DataSourceResult. Post actions validate, call the service, push a
 * SignalR hub notification on success and reply with a JSON flag and message. Exceptions in post
 * actions are logged and become a general-error JSON reply.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.AdminComm.ViewModels;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Hubs;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using static Models.Base.Resources.EnumRes;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class IncomingTransactionController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and shared by every action; it is the only backend for
        /// transaction data.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        public IncomingTransactionController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        /// <summary>
        /// Runs the privilege check first, then requires at least one user authority, because the
        /// view flags below are derived from that list.
        /// </summary>
        [Audit]
        public ActionResult Index(TransactionSearch search)
        {
            if (!CheckAuthorization((int)SecurityPrivileges.IncomingTransactionList))
                return View(UnAuthorized);

            if (this.CurrentUser.UserAuthorities == null || this.CurrentUser.UserAuthorities.Count == 0)
                return View("_ShowMessage", new WindowMessage { Message = Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            // True when any of the user's authorities is of the CEO kind; the view uses it
            // together with the AC flag to decide what the user may do.
            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKind.Ceo);
            bool IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKind.AU);
            ViewBag.IsAcAuthority = IsAcAuthority;
            ViewBag.ACMode = AppSettings.ACMode;
            ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            // First() cannot throw here because the check above already returned when the list is
            // null or empty; only the first authority's code reaches the view.
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
            return View(search);
        }

        /// <summary>
        /// Counts for the dashboard badges. Unlike the grid reads, it scopes by the single
        /// UserAuthorityCode rather than by every authority the user holds.
        /// </summary>
        public async Task<JsonResult> GetStatistics()
        {
            var myAuthorities = new List<int?>() { CurrentUser.UserAuthorityCode };
            var search = new TransactionSearch
            {
                MyAuthoritiesIdz = myAuthorities,
                LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                SrchACMode = AppSettings.ACMode,
            };
            // A null service response becomes an empty model, so the endpoint still returns the
            // four counts with their default values.
            var statistics = (await _apiService.GetIncomingStatistics(search)).Response
                   ?? new IncomingTransPrepareStatisticsModel { };

            return Json(new
            {
                PendingTransCount = statistics.PendingTransCount,
                PendingOutGoingTransCount = statistics.PendingOutGoingTransCount,
                ClosedTransCount = statistics.ClosedTransCount,
                IncomingTransCount = statistics.IncomingTransCount
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Server-paged grid read. Filter fields come from the client, while the authority list,
        /// authority code, location and AC mode set below replace any posted values.
        /// </summary>
        public async Task<ActionResult> IncomingTransaction_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            if (search == null)
                search = new TransactionSearch();

            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.UserAuthorityCode = CurrentUser.UserAuthorityCode;
            search.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            search.SrchACMode = AppSettings.ACMode;
            // Kendo's page, size, sort and filter state is translated so the API does the paging,
            // not the web tier.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // A null response becomes an empty paging result, so the grid shows no rows instead of
            // an error.
            var pagingResult = (await _apiService.GetIncomingTransactionSearch(search)).Response
               ?? new PagingResult<TransactionModel> { };

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unpaged variant that returns the whole matching list; it does not set UserAuthorityCode,
        /// unlike IncomingTransaction_Read.
        /// </summary>
        public async Task<JsonResult> GetIncomingTransaction_Read(TransactionSearch search)
        {
            if (search == null)
                search = new TransactionSearch();

            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            search.SrchACMode = AppSettings.ACMode;

            var transactionsList = (await _apiService.GetIncomingTransactionList(search)).Response
               ?? new List<TransactionModel> { };

            return Json(transactionsList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the referral form for one transaction; isExternal is passed to the service and
        /// also stored on the model so the post keeps it.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionListView, (int)SecurityPrivileges.IncomingTransactionEdit })]
        public async Task<ActionResult> ReferralTransaction(int id, bool isExternal, TransactionSearch search, bool isTransactionFlow = false)
        {
            if (this.CurrentUser.UserAuthorities == null || this.CurrentUser.UserAuthorities.Count == 0)
                return View("_ShowMessage", new WindowMessage { Message = Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            // Uses the client's local time so the stamped modification date and its Hijri form
            // match the user's day.
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            // Two-digit year as a byte, e.g. 2025 gives 2025 % 100 = 25.
            var currentYear = Convert.ToByte(currentDate.Year % 100);
            var transactionReferral = (await _apiService.GetPrepareIncomingTransactionReferral(id, isExternal)).Response
                  ?? new IncomingTransactionReferralPrepareModel { };

            var model = transactionReferral.TransactionGetByIdDto;
            if (model == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.GeneralError });
            // Picks the most recent history entry by ChangeDate; its null Comment becomes an empty
            // string so the form binds a value.
            var lastTransAction = model.TransactionHistories.OrderByDescending(p => p.ChangeDate).FirstOrDefault();
            if (lastTransAction != null && lastTransAction.Comment == null) lastTransAction.Comment = string.Empty;
            model.IsExternal = isExternal;
            model.ModifiedBy = CurrentUser.UserCode;
            model.ModificationDate = currentDate;
            model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
            // Keeps an existing transaction year and only fills the current two-digit year when
            // none is set.
            model.TransactionYear = model.TransactionYear == null ? currentYear : model.TransactionYear;
            ViewBag.Authorities = transactionReferral.Authorities;
            ViewBag.ActionTypes = transactionReferral.ActionTypes;
            ViewBag.IsTransactionFlow = isTransactionFlow;
            // The list filters are serialized so the view can return to the list with the same
            // search.
            ViewBag.TransactionSearch = search.ToQueryString();

            // Ajax callers get a partial for a popup window; direct navigation gets the full page.
            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionRelatedTransactions })]
        public ActionResult TransactionRelated(int transactionCode)
        {
            // The model is empty; the transaction code travels in ViewBag so the
            // related-transactions grids can request their rows.
            TransactionRelatedModel model = new TransactionRelatedModel();
            ViewBag.transactionCode = transactionCode;
            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionListView, (int)SecurityPrivileges.IncomingTransactionEdit })]
        public async Task<ActionResult> ReferralTransaction(TransactionModel model)
        {
            // Only null is checked here, so an empty authority list passes on to the later checks.
            if (this.CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            // A CEO authority code of 0 means no CEO is defined for the location, and the referral
            // is refused before validation.
            if (this.CurrentUser.CEOAuthorityCode == 0)
                return View("_ShowMessage", new WindowMessage { Message = Models.Base.Resources.ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation });

            // The AC authority is required only when the AC mode is the two-stage setting; other
            // modes allow a code of 0.
            if ((CurrentUser.ACAuthorityCode == 0) && (AppSettings.ACMode == (int)ACMode.ACExistTowStages))
                return View("_ShowMessage", new WindowMessage { Message = Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                // The AC authority comes from the session, not from the posted form.
                model.ACAuthorityCode = CurrentUser.ACAuthorityCode;
                // Builds the link sent with notifications: the TransactionFlow index filtered by
                // the encrypted transaction code, which becomes "0" when the code is null.
                model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.GetValueOrDefault().ToString());

                WebApiResponse<bool> response = await _apiService.SaveIncomingTransactionReferral(model);

                // Hub clients refresh their active in/out transaction lists only after a
                // successful save.
                if (response.IsSucceded)
                    AdminCommHub.GetActiveInOutTransactions();

                // Success gives the fixed success text; on failure the service message is used
                // when non-empty, otherwise the fixed failure text.
                string message = response.IsSucceded ? Models.AdminComm.Resources.TransactionRes.MsgTransactionReferralSuccess : string.IsNullOrEmpty(response.Message) ? Models.AdminComm.Resources.TransactionRes.MsgTransactionReferralFailed : response.Message;

                // The success reply uses the key isSucceeded while the error replies use success,
                // so the client script must read both; EmailSent carries the service's boolean
                // result.
                return Json(new { isSucceeded = response.IsSucceded, message, transactionStatusCode = model.TransactionStatusCode, EmailSent = response.Response });
            }
            catch (System.Exception ex)
            {
                // The exception is logged as a warning and the flow falls through to the
                // general-error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Warnning, "Save Transaction Referral Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionChangePriority })]
        public async Task<ActionResult> EditTransaction(int transactionCode)
        {
            // The service response is passed to the view as is, even when it is null.
            var model = (await _apiService.GetIncomingTransactionById(transactionCode)).Response;
            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionChangePriority })]
        public async Task<ActionResult> EditTransaction(int transactionCode, int priorityDegreeCode)
        {

            try
            {
                // The first authority of the user is recorded as the one changing the priority.
                var currentUserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
                var response = await _apiService.EditTransactionChangePriority(transactionCode, priorityDegreeCode, currentUserAuthorityCode);
                bool values = response.Response ? true : false;
                // The message is always the save-success text; callers must read the success flag
                // to detect failure.
                return Json(new { success = values, message = ValidationMessageRes.SaveSuccess });
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Warnning, "Save Transaction Change Poriorty Degree Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Search for the "add related transaction" picker. The picker's own filter fields are
        /// copied onto the main filter fields so the same incoming search service can be reused.
        /// </summary>
        public async Task<ActionResult> IncomingTransForRelatedAll_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            search.SrchTransactionSerial = search.SrchTransactionSerialRelated;
            search.SrchSubject = search.SrchSubjectRelated;
            search.SrchTransactionDate = search.SrchTransactionRelatedDate;
            search.SrchToTransactionDate = search.SrchToTransactionRelatedDate;
            search.SrchTransactionStatusCode = search.SrchTransactionRelatedStatusCode;
            search.SrchIsExternal = search.SrchIsExternalRelated;

            if (search == null)
                search = new TransactionSearch();

            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            search.SrchACMode = AppSettings.ACMode;
            // IsForRelated tells the service the query is for the related-transactions picker
            // rather than the main list.
            search.IsForRelated = true;
            search.UserAuthorityCode = CurrentUser.UserAuthorityCode;
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var pagingResult = (await _apiService.GetIncomingTransactionSearch(search)).Response
               ?? new PagingResult<TransactionModel> { };

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists transactions already linked to one transaction, using the flow search type with
        /// the user's full authority list.
        /// </summary>
        public async Task<ActionResult> IncomingTransactionRelated_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            var search = new TransactionFlowSearch();
            search.UserAuthorities = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList();
            search.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            search.SrchACMode = AppSettings.ACMode;
            search.UserAuthorityCode = CurrentUser.UserAuthorityCode;
            search.TransactionCode = transactionCode;

            var List = (await _apiService.GetIncomingTransactionRelated(search)).Response
             ?? new List<TransactionModel> { };

            // The full list is returned by the service and paged, sorted and filtered in memory by
            // Kendo, unlike the server-paged reads.
            return Json(List.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter deserializes the posted JSON body into the list parameter before the action
        /// runs.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionRelatedTransactions })]
        [JsonFilter(Param = "transactionRelated", JsonDataType = typeof(List<TransactionRelatedModel>))]
        public async Task<ActionResult> TransactionRelated(List<TransactionRelatedModel> transactionRelated, int transactionCode)
        {

            try
            {
                // Every row is stamped with the transaction code from the request, replacing any
                // code posted inside the rows.
                transactionRelated.ForEach(p => p.TransactionCode = transactionCode);
                var response = await _apiService.SaveTransactionRelated(transactionRelated);
                // A false service result yields the save-failed text with success false.
                var msg = response.Response ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed;
                return Json(new { success = response.Response, message = msg });
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Warnning, "Save Transaction related Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Opens the enquiry form prefilled with creation data and the department choices returned
        /// by the service.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionSendTransactionEnquiry })]
        public async Task<ActionResult> SendTransEnquiry(int transactionCode)
        {
            var transactionEnquiry = await _apiService.GetPrepareSendTransEnquiry(transactionCode);
            var model = transactionEnquiry.Response;
            // ViewBag.IsViewDetails receives the whole service response object here.
            ViewBag.IsViewDetails = transactionEnquiry.Response;
            ViewBag.transactionCode = transactionCode;
            // Always false in this action, whatever the user's authorities.
            ViewBag.IsAcAuthority = false;
            var transactionEnquiryModel = model.TransactionEnquiryDto;
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            // Creation date, author and Hijri date are set on the web side from the client's local
            // time.
            transactionEnquiryModel.CreationDate = currentDate;
            transactionEnquiryModel.CreatedBy = CurrentUser.UserCode;
            transactionEnquiryModel.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
            ViewBag.PenaltyDepartmentName = model.PenaltyDepartmentName;
            ViewBag.Departments = model.DepartmentList;

            return Request.IsAjaxRequest() ? PartialView(transactionEnquiryModel) : (ActionResult)View(transactionEnquiryModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionSendTransactionEnquiry })]
        public async Task<ActionResult> SaveTransEnquiry(TransactionEnquiryModel model)
        {

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                // Same notification link as the referral post, using the encrypted enquiry
                // transaction code.
                model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString());

                WebApiResponse<bool> response = await _apiService.SaveIncomingTransEnquiry(model);

                // The enquiry notification goes out when the boolean result is true, while the
                // message below depends on IsSucceded.
                if (response.Response)
                    AdminCommHub.GetEnquiryNotification(CommonHelper.GetEnquiryTransactionNotifications());

                string message = response.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                // The API status code is returned so the client can react to specific failures.
                return Json(new { isSucceeded = response.IsSucceded, message = message, statusCode = response.StatusCode });
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Warnning, "Save Transaction Enquiry Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Enquiry history grid for one transaction; a missing code is sent to the service as 0.
        /// </summary>
        public async Task<JsonResult> GetTransactionEnquiry_Read([DataSourceRequest] DataSourceRequest request, int? transactionCode)
        {
            var pagingResult = (await _apiService.GetIncomingTransactionEnquiry(transactionCode.GetValueOrDefault(),
                ConvertDataSourceRequestToPagingRequest(request))).Response
               ?? new PagingResult<TransactionEnquiryModel> { };

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens an existing enquiry either read-only or for editing, both in the _TransEnquiry
        /// partial.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.IncomingTransactionSendTransactionEnquiry })]
        public async Task<ActionResult> EditTransactionEnquiry(int transactionEnquiryId, bool isEdit)
        {
            // A null response becomes an empty enquiry model, so the department lookup below runs
            // with its default department code.
            var model = (await _apiService.EditTransactionEnquiry(transactionEnquiryId, isEdit)).Response
                ?? new TransactionEnquiryModel { };
            var penalaty = new DepartmentRepository(ConnectionString, CurrentLanguage).GetDepartmentByCode
                (model.PenaltyDepartmentCode);
            // Shows the Arabic department name for Arabic users and the other name for every other
            // language.
            ViewBag.PenaltyDepartmentName = CurrentLanguage == Languages.Arabic ? penalaty.Arabic_Name : penalaty.Name;
            // View mode returns without the modification stamps, so displayed data stays as
            // stored.
            if (!isEdit)
            {
                ViewBag.IsViewDetails = true;
                return PartialView("_TransEnquiry", model);
            }

            ViewBag.IsViewDetails = false;
            // Edit mode stamps the modifier and the client-local modification date with its Hijri
            // form before the form is shown.
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            model.ModifiedBy = CurrentUser.UserCode;
            model.ModificationDate = currentDate;
            model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);

            return PartialView("_TransEnquiry", model);
        }

    }
}
