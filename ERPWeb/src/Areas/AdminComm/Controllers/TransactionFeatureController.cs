/*
 * Serves the per-transaction feature screens: grid reads of authorities, sending a transaction or
 * its image to authorities, closing, clearing, emailing, referral to the main company, revoking a
 * referral, and pending authorities and locations. Most actions read the signed-in user from
 * CurrentUser (location, authorities, authority codes) and app-wide values from AppSettings, build
 * a search or save model, and pass it to the injected IApiAdminCommService, unwrapping the reply's
 * Response. Several actions choose between a full privilege and its "_View" variant depending on
 * whether transSource equals TransactionSourceEnum.SendInstead. Save actions answer with JSON
 * status and message, and any exception is logged as FATAL and answered with a GeneralError
 * message. Page actions return a partial view for AJAX requests and a full view otherwise.
 */
using BLL.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionFeatureController : BaseController
    {
        #region Constructor  and Properties
        /// <summary>
        /// The only dependency; every read and save below goes through this service, and the
        /// controller keeps no other state between requests.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        public TransactionFeatureController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        #endregion

        #region Transaction Authorities

        /// <summary>
        /// Kendo grid read of the authorities for one transaction, narrowed by serial and name and
        /// scoped to the user's location, own authorities and the configured AC mode; the user must
        /// have a location code, because casting a null LocationCode to int throws.
        /// </summary>
        public async Task<ActionResult> TransactionAuthorities_Read([DataSourceRequest] DataSourceRequest request
            , int transactionCode
            , string authoritySerial
            , string authorityName)
        {
            var search = new TransFeatureAuthoritySearchModel
            {
                LocationCode = (int)CurrentUser.LocationCode,
                AuthoritySerial = authoritySerial,
                AuthorityName = authorityName,
                AcMode = AppSettings.ACMode,
                MyAuthorities = CurrentUser.UserAuthorities,
                TransactionCode = transactionCode
            };
            // The awaited call returns a wrapper; only its Response payload is used here, and
            // IsSucceded is ignored.
            var returnedAuthorities = (await _apiService.GetFeatureTransAuthorities(search)).Response;
            // A null payload becomes an empty list so ToDataSourceResult always has a collection
            // and the grid shows zero rows instead of failing.
            returnedAuthorities = returnedAuthorities ?? new List<TransactionAuthorityModel>() { };
            // ToDataSourceResult applies the grid's paging, sorting and filtering to the list in
            // memory; AllowGet is required because MVC refuses a JSON result on a GET request
            // otherwise.
            return Json(returnedAuthorities.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Send Image Transaction to Authorities

        public async Task<ActionResult> SendImageTransactionToAuthorities_Read([DataSourceRequest] DataSourceRequest request, int transactionCode, int? authorityCode, List<byte?> locationCode)
        {
            // With no locations posted, the filter falls back to the user's own location; for
            // example an empty list becomes a one-item list holding CurrentUser.LocationCode,
            // which may itself be null since the items are byte?.
            if (locationCode == null || locationCode.Count == 0)
            {
                locationCode = new List<byte?>();
                locationCode.Add(CurrentUser.LocationCode);
            }
            var search = new TransFeatureTransImageSearchModel
            {
                TransactionCode = transactionCode,
                AuthorityCode = authorityCode,
                ListLocationCode = locationCode
            };
            var returnedAuthorities = (await _apiService.GetAuthoritiesForSendTransactionImage(search)).Response;
            returnedAuthorities = returnedAuthorities ?? new List<TransactionAuthorityImageModel>() { };
            return Json(returnedAuthorities.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.SendImageTransactionToAuthorities })]
        public async Task<ActionResult> SendImageTransactionToAuthorities(int transactionCode)
        {
            // A user with no authorities cannot send anything, so a message view replaces the
            // page.
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            ViewBag.TransactionCode = transactionCode;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            // Tells the view whether to show the action-type selection, based on the same
            // privilege the attribute names.
            ViewBag.CanShowActionType = CheckAuthorization((int)AdminCommPrivileges.SendImageTransactionToAuthorities);

            // The action types are fetched on every request and handed to the view through
            // ViewBag.
            var actionTypes = (await _apiService.GetActionTypesList()).Response;
            ViewBag.ActionTypes = actionTypes;
            // The cast gives both branches of the conditional the common type ActionResult; AJAX
            // callers get only the partial markup.
            return Request.IsAjaxRequest() ? PartialView() : (ActionResult)View();
        }

        #endregion

        #region Send To Authorities Images

        /// <summary>
        /// transSource decides which privilege pair applies: SendInstead needs
        /// SendImageTransactionToAuthorities, any other value needs the _View variant.
        /// </summary>
        public async Task<ActionResult> SendToAuthorities(int transactionCode, int transSource)
        {
            var privilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.SendImageTransactionToAuthorities : AdminCommPrivileges.SendImageTransactionToAuthorities_View;

            // Authorization is checked before the authorities check, so an unauthorized user sees
            // UnAuthorized even if the user also has no authorities.
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            ViewBag.TransactionCode = transactionCode;
            ViewBag.TransSource = transSource;

            // A second, separate privilege pair controls only whether the view shows the action
            // type, not access to the page.
            var editPrivilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.SendToAuthorities : AdminCommPrivileges.SendToAuthorities_View;
            ViewBag.CanShowActionType = CheckAuthorization((int)editPrivilege);
            var actionTypes = (await _apiService.GetActionTypesList()).Response;
            ViewBag.ActionTypes = actionTypes;

            return Request.IsAjaxRequest() ? PartialView() : (ActionResult)View();
        }

        /// <summary>
        /// JsonFilter reads the request body as JSON and binds it to the transactionAuthorities
        /// parameter as a list.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.SendImageTransactionToAuthorities }), JsonFilter(Param = "transactionAuthorities", JsonDataType = typeof(List<TransactionAuthorityImageModel>))]
        public async Task<ActionResult> SendTransactionImageToAuthorities(List<TransactionAuthorityImageModel> transactionAuthorities)
        {
            try
            {
                // A null location code is sent as 0 through GetValueOrDefault.
                var response = await _apiService.SendTransactionImageToAuthorities(transactionAuthorities, CurrentUser.LocationCode.GetValueOrDefault());
                var successfulMessage = response.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                // The service's Response is passed to the client unchanged as data, next to the
                // status flag and the chosen message.
                return Json(new { status = response.IsSucceded, message = successfulMessage, data = response.Response }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exp)
            {
                // Logging happens here, and execution falls through to the general error reply
                // after the catch.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Send To Authorities Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The privilege check is done inside the method rather than by attribute because it
        /// depends on the posted transSource.
        /// </summary>
        [HttpPost, JsonFilter(Param = "transactionAuthorities", JsonDataType = typeof(List<TransactionAuthorityModel>))]
        public async Task<ActionResult> SendToAuthoritiesSave(List<TransactionAuthorityModel> transactionAuthorities, int transSource)
        {
            var privilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.SendImageTransactionToAuthorities : AdminCommPrivileges.SendImageTransactionToAuthorities_View;

            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            try
            {
                // Along with the posted rows, the save model carries the session's location and
                // authorities, since the service receives nothing else about the caller.
                var saveDto = new TransFeatureSendToAuthoritiesSaveModel
                {
                    TransactionAuthorities = transactionAuthorities,
                    TransSource = transSource,
                    CurrentLocationCode = CurrentUser.LocationCode,
                    UserAuthorities = CurrentUser.UserAuthorities
                };

                WebApiResponse<bool> response = await _apiService.SendToAuthoritiesSave(saveDto);

                var successfulMessage = response.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                return Json(new { status = response.IsSucceded, message = successfulMessage, data = response.Response }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Send To Authorities Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Close Transaction

        [HttpPost]
        public async Task<ActionResult> CloseTransaction(int id, string comment, int transSource)
        {
            // Same transSource rule as the other actions: SendInstead needs CloseTransaction,
            // anything else needs CloseTransaction_View.
            var privilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.CloseTransaction : AdminCommPrivileges.CloseTransaction_View;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            try
            {
                // The transaction code arrives as the route value id and is copied into
                // TransactionCode.
                var saveDto = new TransFeatureCloseTransactionSaveModel
                {
                    Comment = comment,
                    TransSource = transSource,
                    TransactionCode = id,
                    UserAuthorityCode = CurrentUser.UserAuthorityCode,
                    UserAuthorities = CurrentUser.UserAuthorities
                };

                WebApiResponse<bool> response = await _apiService.CloseTransaction(saveDto);

                // Message precedence: on success the close-success text; on failure the API's own
                // message if it is non-empty, else the generic close-failed text.
                var successfulMessage = response.IsSucceded ? TransactionRes.MsgTransactionCloseSuccess : String.IsNullOrEmpty(response.Message) ? TransactionRes.MsgTransactionCloseFailed : response.Message;

                return Json(new { status = response.IsSucceded, message = successfulMessage }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Close Transaction Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Clear Transaction

        /// <summary>
        /// GET page that only users flagged IsDALTATO may open; everyone else gets UnAuthorized.
        /// </summary>
        public ActionResult ClearTransactions()
        {
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            else
                return View();
        }

        [HttpPost]
        public async Task<ActionResult> ClearTransactions(int id)
        {
            // The POST repeats the IsDALTATO check because the endpoint can be called directly
            // without first opening the page.
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            // status stays false if the call throws, so the client receives success false with no
            // message in that case.
            bool status = false;
            try
            {
                status = (await _apiService.ClearTransactions(id)).IsSucceded;
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Clear Transactions Error");
            }
            return Json(new { success = status }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Send Email

        /// <summary>
        /// Prepares the email form after checking, in order, the transSource privilege, that the
        /// user has authorities, that the location has a CEO authority, and in AC2018 mode that it
        /// has an AC authority.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> SendEmail(int transactionCode, int transSource)
        {
            var privilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.SendEmail : AdminCommPrivileges.SendEmail_View;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            // An authority code of 0 is treated as not defined for the location.
            if (CurrentUser.CEOAuthorityCode == 0)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation });

            // The AC authority is only required in AC2018 mode; in other modes an ACAuthorityCode
            // of 0 passes through to the search model.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACModeEnum.AC2018)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

            var searchModel = new TransFeatureSendEmailSearch
            {
                TransactionCode = transactionCode,
                TransSource = transSource,
                LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                ACAuthorityCode = CurrentUser.ACAuthorityCode,
                UserAuthorities = CurrentUser.UserAuthorities,
                ACMode = AppSettings.ACMode
            };

            WebApiResponse<TransFeaturePrepareSendEmailModel> authoritiesEmailList = await _apiService.GetFeaturePrepareSendEmail(searchModel);
            ViewBag.TransactionCode = transactionCode;
            // The authority list fills the recipient choice in the view, while the email template
            // becomes the view model.
            ViewBag.Authorities = authoritiesEmailList.Response.AuthorityList;

            var emailModel = authoritiesEmailList.Response.EmailTemplate;
            return Request.IsAjaxRequest() ? PartialView(emailModel) : (ActionResult)View(emailModel);
        }

        [HttpPost]
        [ValidateInput(false)]
        public async Task<ActionResult> SendEmail(int authorityCode, string subject, string body, int transactionCode)
        {

            // Unlike the GET action, which picks one privilege by transSource, this accepts either
            // SendEmail or SendEmail_View.
            if (!CheckAuthorization((int)AdminCommPrivileges.SendEmail) && !CheckAuthorization((int)AdminCommPrivileges.SendEmail_View))
                return View(UnAuthorized);

            var saveModel = new TransFeatureSendEmailSaveModel
            {
                AuthorityCode = authorityCode,
                Subject = subject,
                Body = body,
                TransactionCode = transactionCode
            };
            // Builds a relative link to the TransactionFlow Index page with the encrypted
            // transaction code as the SrchTransactionCode query value, so the plain code does not
            // appear in the sent link.
            saveModel.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(transactionCode.ToString());
            WebApiResponse<bool> response = await _apiService.SaveFeatureSendEmail(saveModel);
            var returnMessage = response.IsSucceded ? TransactionRes.MsgSentEmailSuccessfully : TransactionRes.MsgFailedToSentEmail;
            var status = response.IsSucceded;
            // The service's boolean Response is returned to the client under the name ACMAil.
            return Json(new { status, message = returnMessage, ACMAil = response.Response }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Export
        /// <summary>
        /// Grid read of export authorities for the user's location; the same null LocationCode cast
        /// precondition applies, and isDelegate is forwarded to the service unchanged.
        /// </summary>
        public async Task<ActionResult> TransactionExportAuthorities_Read([DataSourceRequest] DataSourceRequest request, int? authorityCode, int? transactionCode, bool isDelegate)
        {
            /*For Delegate Methods*/

            var returnedAuthorities = (await _apiService.GetUserExportAuthorities((int)CurrentUser.LocationCode, authorityCode, transactionCode, isDelegate)).Response;
            // A null payload again becomes an empty list so the grid renders zero rows.
            returnedAuthorities = returnedAuthorities ?? new List<TransactionAuthorityModel>() { };

            return Json(returnedAuthorities.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Main Company

        public async Task<ActionResult> ReferralToMainCompany(int id, bool isTransactionFlow = false)
        {

            // Either ReferralToMainCompany or its _View variant is enough to open the referral
            // form.
            if (!CheckAuthorization((int)AdminCommPrivileges.ReferralToMainCompany) && !CheckAuthorization((int)AdminCommPrivileges.ReferralToMainCompany_View))
                return View(UnAuthorized);

            /*Send Transaction Code ID*/
            ViewBag.TransactionCode = id;
            /*If This Page Open From Transaction Flow It Has True Value*/
            ViewBag.IsTransactionFlow = isTransactionFlow;

            // The main location comes from configuration and the user's location defaults to 0
            // when null; the view gets the proposed authority, that location's authorities and the
            // user's authorities.
            var authority = (await _apiService.GetPrepareReferralToMainCompany(id, AppSettings.MainLocationCode, CurrentUser.LocationCode.GetValueOrDefault())).Response;
            ViewBag.AuthorityCode = authority.AuthorityCode;
            ViewBag.Authorities = authority.LocationAuthorityList;
            ViewBag.MyAuthorities = authority.UserAuthorities;
            return Request.IsAjaxRequest() ? PartialView() : (ActionResult)View();
        }

        /// <summary>
        /// POST counterpart of the referral form; the attribute lists both privileges, matching the
        /// either-one rule of the GET action.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.ReferralToMainCompany, (int)AdminCommPrivileges.ReferralToMainCompany_View })]
        public async Task<ActionResult> ReferralToMainCompany(int transactionCode,
           int releaseAuthorityCode, int exportAuthorityCode, string comment)
        {
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
            try
            {
                var saveDto = new FeatureReferralMainCompanySaveModel
                {
                    TransactionCode = transactionCode,
                    ReleaseAuthorityCode = releaseAuthorityCode,
                    ExportAuthorityCode = exportAuthorityCode,
                    Comment = comment,
                    MainLocationCode = AppSettings.MainLocationCode,
                    ACMode = AppSettings.ACMode
                };
                var response = await _apiService.SaveReferralToMainCompany(saveDto);
                // The service's Response is sent back to the client as the ac field.
                var acHasRelated = response.Response;
                // Maps the configured mode to a dashboard mode for the client: AC2018 maps to
                // ACDashboardMode.AC2018 and any other mode maps to NewAC.
                int resultACMode = AppSettings.ACMode == (int)ACModeEnum.AC2018 ? (int)ACDashboardMode.AC2018 : (int)ACDashboardMode.NewAC;

                var successfulMessage = response.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                return Json(new { status = response.IsSucceded, message = successfulMessage, acMode = resultACMode, ac = acHasRelated }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Referral Transaction to main Company Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region PendingAuthority
        public async Task<ActionResult> PendingAuthorities(int id)
        {

            // Access needs either PendingAuthorities or TransactionMenu_Pending_View; the list for
            // transaction id becomes the view model.
            if (!CheckAuthorization((int)AdminCommPrivileges.PendingAuthorities) && !CheckAuthorization((int)AdminCommPrivileges.TransactionMenu_Pending_View))
                return View(UnAuthorized);

            List<AuthorityModel> pendingAuthorities = (await _apiService.GetPendingAuthorities(id)).Response;
            return Request.IsAjaxRequest() ? PartialView(pendingAuthorities) : (ActionResult)View(pendingAuthorities);
        }
        #endregion

        #region Revoke Transaction Referral
        [HttpPost]
        public async Task<ActionResult> RevokeTransactionReferral(int id, int transSource)
        {
            // Revoking uses the same privilege pair as sending an image: SendInstead needs the
            // full privilege, any other transSource the _View one.
            var privilege = transSource == (int)TransactionSourceEnum.SendInstead ? AdminCommPrivileges.SendImageTransactionToAuthorities : AdminCommPrivileges.SendImageTransactionToAuthorities_View;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);
            // True when at least one of the user's authorities is of the AC authority kind.
            var isACPosition = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKindEnum.ACAuthority);
            // The configuration value is read as a boolean, so it must be text such as "True" or
            // "False"; the conversion runs outside the try block.
            var canExportTransaction = Convert.ToBoolean(CommonHelper.GetConfigParameter(ConfigParameters.AcCanExportTransaction).ConfigValue);
            // In AC2018 mode the privilege alone is enough; otherwise the user also needs an AC
            // authority or the export flag, e.g. a non-AC2018 mode with no AC authority and the
            // flag false returns UnAuthorized.
            if (AppSettings.ACMode != (int)ACModeEnum.AC2018 && !isACPosition && !canExportTransaction)
                return View(UnAuthorized);
            try
            {
                // Both the user's AC authority code and own authority code go to the service; its
                // Response is returned as data next to the success status.
                var response = await _apiService.RevokeTransactionReferral(id, transSource, CurrentUser.ACAuthorityCode, CurrentUser.UserAuthorityCode);
                var status = response.Response;
                var returnStatus = response.IsSucceded;
                var returnMessage = returnStatus ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                return Json(new { status = returnStatus, message = returnMessage, data = status }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.FATAL, "Revoke Transaction Referral Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Pending Transaction Locations

        public ActionResult PendingTransactionLocation()
        {
            // The page itself needs only TransactionMenu_Pending_View; the grid data is loaded by
            // the read action below.
            if (!CheckAuthorization((int)AdminCommPrivileges.TransactionMenu_Pending_View))
                return View(UnAuthorized);

            return Request.IsAjaxRequest() ? PartialView() : (ActionResult)View();
        }


        public async Task<ActionResult> PendingTransactionLocation_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Searches by the codes of all the user's authorities, widened to int? to fit
            // MyAuthoritiesIdz, together with the user code and the configured AC mode.
            var searchModel = new TransactionSearch()
            {
                MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode),
                SrchSecurityUserCode = CurrentUser.UserCode,
                SrchACMode = AppSettings.ACMode
            };
            var searchResult = (await _apiService.GetPendingTransactionLocation(searchModel)).Response;
            // Paging, sorting and filtering from the grid request are applied to the returned list
            // before it is sent as JSON.
            return Json(searchResult.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        #endregion
    }
}
