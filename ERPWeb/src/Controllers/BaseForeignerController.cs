/*
 * Base controller for the foreigner-facing part of the site. It reads the signed-in foreigner and
 * the chosen branch from session keys of its own, sets the culture from a ForeignerLang cookie,
 * and writes audit records for foreigner actions. FillForeignerBranch must run before anything
 * that reads CurrentBranchModel or the BranchAppConnection session value. ChangeEncryptionManager
 * is a one-time migration that re-encrypts stored foreigner passwords and then clears its own
 * trigger flag.
 */
using BLL.Base;
using BLL.Common;
using Microsoft.IdentityModel.Tokens;
using Models.Base;
using Models.Common;
using Models.Common.LicenseDetails;
using Models.DALTATOWebClients;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BLL.Logging;
using ERPWeb.Helper;
using Models.Logging;
using System.Transactions;
using DAL.Recruitment;
using DALTATO.Dapper;

namespace ERPWeb.Controllers
{
    public class BaseForeignerController : DALTATOBaseController
    {
        #region Props
        /// <summary>
        /// Null when there is no session or no foreigner has signed in; Session?[...] avoids a
        /// throw when Session itself is null.
        /// </summary>
        protected ForeignerLoggedUser CurrentUser { get { return Session?["ForeignerLoggedUser"] as ForeignerLoggedUser; } }

        /// <summary>
        /// The direct cast gives null when the key is absent and throws only if an object of
        /// another type was stored under it.
        /// </summary>
        protected BranchModel CurrentBranchModel { get { return (BranchModel)HttpContext.Session["CurrentForeignerSelectedBranch"]; } }

        /// <summary>
        /// Falls back to the fixed folder name when there is no user or the code is zero; otherwise
        /// the code is padded to eight digits, so 42 gives 00000042.
        /// </summary>
        protected string CurrentUserFolderName { get { return CurrentUser == null || CurrentUser.ForeignerUserCode == 0 ? "90909090" : CurrentUser.ForeignerUserCode.ToString("00000000"); } }

        protected void FillForeignerBranch(string branch)
        {
            var branchCode = 0;

            // The branch token is decrypted with the new scheme first and, if that throws, with
            // the old one; a failure there propagates to the caller.
            try
            {
                branchCode = int.Parse(EncryptionManagerNew.Decrypt(branch));
            }
            catch (Exception)
            {
                branchCode = int.Parse(EncryptionManager.Decrypt(branch));
            }

            var branches = new ErpClientRepository(AppConnectionString);
            var curBranch = branches.GetBranchByEncryptedCode(branchCode);
            // The branch and its connection are cached in session so later requests skip the
            // lookup; GetAppSettings then loads that branch's settings.
            HttpContext.Session["CurrentForeignerSelectedBranch"] = curBranch;
            HttpContext.Session["BranchAppConnection"] = curBranch.BranchAppConnection;
            GetAppSettings(curBranch);
        }

        protected void ChangeEncryptionManager(string appConn)
        {
            // All updates share one ambient transaction. Complete is reached only when every step
            // succeeds, so after an exception the scope is disposed without it and any enlisted
            // work is rolled back.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    var query = "select ConfigValue from ConfigParameter where ConfigKey = 'NewEncryptionManager'";

                    var configValue = DapperDataLayer.Query<string>(appConn, query).FirstOrDefault();

                    // A missing row gives null, which Convert.ToBoolean treats as false. Text that
                    // is not a boolean throws and lands in the catch.
                    if (Convert.ToBoolean(configValue))
                    {
                        var foreignerUsers = DapperDataLayer.Query<ForeignerUser>(appConn, "select * from ForeignerUser").ToList();

                        foreach (var user in foreignerUsers)
                        {
                            // Each password is decrypted with the old scheme and re-encrypted with
                            // the new one; despite its name, the variable holds the new
                            // ciphertext.
                            var decrypted = EncryptionManagerNew.Encrypt(EncryptionManager.Decrypt(user.Password));

                            DapperDataLayer.Query<object>(appConn, "update ForeignerUser set Password = @Password where ForeignerUserCode = @ForeignerUserCode",
                                new Dictionary<string, object> { { "Password", decrypted }, { "ForeignerUserCode", user.ForeignerUserCode } });
                        }

                        // Clearing the flag inside the same transaction makes the migration run
                        // once: a later call reads false and does nothing.
                        DapperDataLayer.Query<object>(appConn, "update ConfigParameter set ConfigValue = 'false' where ConfigKey = 'NewEncryptionManager'");
                    }
                    
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "", false);
                }
            }
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var culture = CultureHelper.GetCurrentCulture();

            // Right-to-left layout is switched on only for the exact culture string "ar".
            filterContext.Controller.ViewBag.IsRTL = culture == "ar";
            filterContext.Controller.ViewBag.AppConnection = ConnectionString;

            base.OnActionExecuting(filterContext);
        }

        protected override void Initialize(RequestContext requestContext)
        {
            var langCookie = System.Web.HttpContext.Current.Request.Cookies["ForeignerLang"];
            // Without the cookie the culture defaults to Arabic; the requested name goes through
            // GetImplementedCulture before use.
            var newCulture = new CultureInfo(CultureHelper.GetImplementedCulture(langCookie == null ? "ar" : langCookie.Value));
            // The calendar is forced to Gregorian with dd/MM/yyyy dates, so formatting does not
            // depend on the culture's default calendar.
            newCulture.DateTimeFormat.Calendar = new GregorianCalendar();
            newCulture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            newCulture.DateTimeFormat.AMDesignator = "AM";
            newCulture.DateTimeFormat.PMDesignator = "PM";
            newCulture.DateTimeFormat.DateSeparator = "/";
            // Both cultures are set before base.Initialize and before any action runs, so
            // formatting and resources for this request follow the cookie.
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
            App_Start.HttpContextSynchronizationContext.KeepCulture();

            base.Initialize(requestContext);
        }

        public ActionResult ChangeLanguage(string lang)
        {
            // Any cookie already queued in this response is dropped; the request's cookie is
            // reused if present, otherwise a new one is created.
            Response.Cookies.Remove("ForeignerLang");

            var cookie = System.Web.HttpContext.Current.Request.Cookies["ForeignerLang"] ?? new HttpCookie("ForeignerLang");
            cookie.Value = string.IsNullOrEmpty(lang) ? "ar" : lang;
            // An empty lang falls back to Arabic, and the cookie lives ten days from now.
            cookie.Expires = DateTime.UtcNow.AddDays(10);

            Response.SetCookie(cookie);

            // Redirects back to the referring page; without a referrer an empty response is
            // returned.
            if (Request.UrlReferrer != null)
                Response.Redirect(Request.UrlReferrer.ToString());

            return new EmptyResult();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Writes one audit row per LoggingModel, with the foreigner's names looked up by code.
        /// Every exception is swallowed, so an audit failure never reaches the caller.
        /// </summary>
        protected void LogAsync(HttpRequestBase request, int foreignerUserCode, List<LoggingModel> logs, string connectionString, string loggingConnectionString)
        {
            try
            {
                var ss = new ForeignerUserRepository(connectionString, CurrentLanguage);

                var foreignerUserModel = ss.GetForeignerById(foreignerUserCode);

                var ipAddress = "";
                var hostName = "";

                try
                {
                    // The remote_addr server variable is preferred, with UserHostAddress as the
                    // fallback. If either lookup throws, both values stay empty and logging
                    // continues.
                    ipAddress = request.ServerVariables["remote_addr"] == null ? request.UserHostAddress : request.ServerVariables["remote_addr"];
                    // Mobile browsers are recorded as Mobile; otherwise the server's own DNS host
                    // name is stored, not the client's.
                    hostName = request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();
                }
                catch (Exception)
                {
                }

                foreach (var log in logs)
                {
                    var auditingModel = new AuditDataModel()
                    {
                        AuditType = log.AuditType,
                        Remarks = log.Remarks,
                        RemarksAr = log.RemarksAr,
                        OldEntity = log.OldEntity,
                        NewEntity = log.NewEntity,
                        UserCode = foreignerUserCode,
                        MenuCode = 0,
                        LogDate = GetClientDateTime(DateTime.UtcNow),
                        UserDescription = foreignerUserModel == null ? null : foreignerUserModel.Name,
                        UserDescriptionAr = foreignerUserModel == null ? null : foreignerUserModel.Arabic_Name,
                        MenuDescription = "",
                        MenuDescriptionAr = "",
                        IPAddress = ipAddress,
                        UserNameWin = hostName
                    };

                    // A new repository is created for each entry, always with Arabic as the
                    // language; MenuCode 0 and the empty menu texts leave these rows without a
                    // menu.
                    new AuditingDataRepository(loggingConnectionString, Languages.Arabic).Log(auditingModel);

                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

    }
}
