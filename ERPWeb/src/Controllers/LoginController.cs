/*
 * Runs the whole sign-in lifecycle of the web app: it shows the login page, checks credentials in
 * one of several modes, loads the signed-in user and branch into session, and signs out. A client
 * record and its branches are read with ErpClientRepository over AppConnectionString. Each branch
 * supplies its own application, log and payroll connections, which the security repositories then
 * use. A successful CheckLogin or CheckLoginByUserName fills Session["LoggedUser"] and related
 * keys. LoginValid then sets the forms cookie and answers with JSON tuples saying whether the
 * browser goes on, must change a default password or must accept terms. Password recovery is a
 * chain the client calls in order (ForgotPassword, CheckVercationCode, EncryptUrl, then
 * ChangeForgotPassword GET and POST), linked by the recovery record id and branch id.
 */
using AutoMapper;
using BLL.Base;
using BLL.Recruitment;
using DAL.Base45;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using ERPWeb.IntegrationService;
using Microsoft.Owin.Security;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Models;
using Models.Common.Resources;
using Models.Logging;
using Models.Payroll;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOWebClients;
using Models.DALTATOWebClients;
using AppModule = Models.Base.SystemModules;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.Protocols;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using BLL.Common;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// MVC controller for login, logout and password recovery. It uses inherited members such as
    /// AppConnectionString, ConnectionString, ClientCode, CurrentLanguage and CurrentUser. It keeps
    /// per-user state in Session under string keys that other actions here read back; for example,
    /// "UserCode" and "SelectedBranch" are set during login and read later by TermsAndConditions
    /// POST.
    /// </summary>
    public class LoginController : DALTATOBaseController
    {
        readonly ApiService _apiService;
        /// <summary>
        /// Workflow API client used by CheckLogin and CheckLoginByUserName to load notifications
        /// and smart request types once a user is authenticated.
        /// </summary>
        readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Receives the workflow API service from dependency injection and stores it for the login
        /// helpers.
        /// </summary>
        public LoginController(IApiWorkFlowService apiWFService)
        {
            _apiService = new ApiService();
            _apiWFService = apiWFService;
        }

        /// <summary>
        /// Builds the login page model. A redirectURL, when given, must be an absolute URI, because
        /// new Uri throws on a relative one. Its branchId query value is passed through
        /// EncryptionManager.DecryptUrl and parsed to preselect the branch; for example, a value
        /// that decrypts to "7" gives SelectedBranchId 7.
        /// </summary>
        [HttpGet]
        public ActionResult Index(string redirectURL = "")
        {
            var loginModel = new LoggedUser { RedirectURL = redirectURL };

            if (!string.IsNullOrEmpty(redirectURL))
            {
                Uri uri = new Uri(redirectURL);

                var branchId = HttpUtility.ParseQueryString(uri.Query).Get("branchId");

                if (!string.IsNullOrEmpty(branchId))
                {
                    var encryptBranchId = EncryptionManager.DecryptUrl(branchId);

                    // Convert.ToInt32 throws FormatException when the decrypted text is not
                    // numeric, and nothing in this action catches it.
                    loginModel.SelectedBranchId = Convert.ToInt32(encryptBranchId);
                }
            }

            ViewBag.IsAuthenticated = false;
            ViewBag.HyperLinkCompany = HyperLinkCompany;

            // The client lookups run only when the app database opens and carries the expected
            // name, so a misconfigured install gets the bare login view instead of failing on
            // repository calls.
            if (CheckConnectionStringValid() && DbNameValid())
            {
                ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
                loginModel.Client = clientRepository.GetClientByCode(ClientCode, true);
                BackgroundEventRepository backgroundEventRepository = new BackgroundEventRepository(AppConnectionString, CurrentLanguage);
                var backgroundEvent = new BackgroundEventModel();

                backgroundEvent = backgroundEventRepository.GetBackgroundImage(AppConnectionString);

                // The repository call above only tests whether an event exists. BackgroundImage
                // queries again and dereferences the event, so it is called only when both the
                // event and the client are present.
                if (backgroundEvent != null && loginModel.Client != null)
                {
                    backgroundEvent = BackgroundImage(AppConnectionString);
                    loginModel.Client.LoginBackgroundImage = backgroundEvent.PathFile;
                }

                // A client flagged TransferToNewHost is sent to TempView, and a client with no
                // branches to the client setup page. Both redirects return before any
                // authentication handling below.
                if (loginModel.Client?.TransferToNewHost == true)
                    return RedirectToAction("TempView");

                if (loginModel.Client?.Branches == null || loginModel.Client.Branches.Count == 0)
                    return RedirectToAction("Index", "Client");
            }

            // When the request already has an authenticated Windows identity, the user name is
            // prefilled without its domain part: "DOMAIN\name" becomes "name", since Split keeps
            // the segment after the first backslash.
            if (HttpContext.User.Identity.IsAuthenticated)
            {
                ViewBag.IsAuthenticated = true;

                string userNameWin = User.Identity.Name.Contains(@"\") ? User.Identity.Name.Split('\\')[1] : User.Identity.Name;

                loginModel.UserName = userNameWin;
            }
            else
            {
                // Reaching the login page anonymously while CurrentUser is still set is treated as
                // an invalid URL and redirected to the error page with that message.
                if (CurrentUser != null)
                {
                    Response.Redirect("/Error/Error?message=" + HttpUtility.UrlEncode(ValidationMessageRes.MsgInvalidUrl));
                }

                // Any stale online-user entry for this session is dropped and logged as a log-out,
                // and the forms cookie is removed, so the page starts from a signed-out state.
                RemoveOnlineUserAndLog();
                FormsAuthentication.SignOut();
            }
            return View(loginModel);
        }

        /// <summary>
        /// Page for clients flagged TransferToNewHost. It hands the view the new URL, the
        /// expiration date and the current UTC time to compare against.
        /// </summary>
        public ActionResult TempView()

        {

            var clientRepository = new ErpClientRepository(AppConnectionString);

            var client = clientRepository.GetClientByCode(ClientCode, true);

            ViewBag.NewUrl = client.NewUrl;

            ViewBag.ExpirationDate = client.ExpirationDate;

            ViewBag.ClientDateTime = DateTime.UtcNow;

            return View();

        }

        /// <summary>
        /// True only when the configured app database name equals the fixed name in the code; both
        /// sides are lower-cased, so case differences are ignored. Both Index actions check it
        /// before touching client data.
        /// </summary>
        private bool DbNameValid()
        {
            return CommonHelper.AppDatabaseName.ToLower() == "DALTATO.ERP_Client".ToLower();
        }

        /// <summary>
        /// Reachability probe that opens and closes a connection with
        /// CommonHelper.AppConnectionString. Any exception, including a malformed connection
        /// string, yields false instead of propagating.
        /// </summary>
        private bool CheckConnectionStringValid()
        {
            try
            {
                using (var sqlConnection = new System.Data.SqlClient.SqlConnection(CommonHelper.AppConnectionString))
                {
                    sqlConnection.Open();
                    sqlConnection.Close();

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Login endpoint that returns JSON tuples, not views. Checks run in order: clear the
        /// previous session user, app database name, app connection, model validation, lockout.
        /// Then one of three paths is chosen by CommonHelper.AppActiveMode and the Windows
        /// identity: "ldap", an authenticated Windows user (domain or local machine accounts), or
        /// plain forms login against the branch database. Any path that does not return success
        /// falls through to the generic invalid-credentials tuple at the end.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<ActionResult> Index(LoggedUser loginUser)
        {
            // Runs first so that logging in again in the same session removes the previous
            // identity from the online list and logs it out before a new user is loaded.
            RemoveOnlineUserAndLog();

            // The name check comes before the connection probe. Each returns a failure tuple
            // before any client or branch lookup is made.
            if (!DbNameValid())
            {
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgInvalidDbName));
            }

            if (!CheckConnectionStringValid())
            {
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgInvalidConnectionString));
            }

            if (!ModelState.IsValid)
            {
                return Json(new TupleResult<bool, string>(false, GetModelError()));
            }

            ErpClientRepository erpClientRepository = new ErpClientRepository(AppConnectionString);

            // The posted SelectedBranchId picks the branch. That branch's BranchAppConnection is
            // what the lockout check and every authentication path below query; the branch result
            // is dereferenced straight away.
            loginUser.Client = erpClientRepository.GetClientByCode(ClientCode, false);

            loginUser.SelectedBranch = erpClientRepository.GetBranchByCode(loginUser.SelectedBranchId);

            loginUser.SelectedBranch.ConnectionProvider = System.Configuration.ConfigurationManager.AppSettings["ConnectionProvider"];

            // Both branch databases are shrunk on every login attempt, before credentials are
            // checked; ShrinkDataBase shows the statements sent.
            ShrinkDataBase(loginUser.SelectedBranch);

            ShrinkDataBaseLog(loginUser.SelectedBranch);

            // Stored in Application state, which every session of the app shares, so the value
            // from the most recent login is what all sessions read.
            HttpContext.Application["SessionExpireNotificationMinutes"] = loginUser.Client.SessionExpireNotificationMinutes;

            // A new AlertNotification with AlertExpireDelegateSeen false is put in session on each
            // attempt, resetting that flag for the new sign-in.
            AlertNotification alertNotification = new AlertNotification();
            alertNotification.AlertExpireDelegateSeen = false;
            Session["AlertNotification"] = alertNotification;

            var securityRepository = new SecurityRepository(loginUser.SelectedBranch.BranchAppConnection, CurrentLanguage);
            // Lockout is checked before any credential test. CheckIsExceededValidLogin gets the
            // user name and the client's ExceededLoginErrorTryAfterMinutes; when it returns true,
            // the login stops with the attempts-exceeded message formatted with that minute count,
            // e.g. 15.
            if (securityRepository.CheckIsExceededValidLogin(loginUser.UserName,
                                                             loginUser.Client.ExceededLoginErrorTryAfterMinutes))
            {
                return Json(new TupleResult<bool, string>(false, string.Format(SecurityUserRes
                                                                   .MsgYouHaveExceededNumberAttemptAllowed,
                                                               loginUser.Client.ExceededLoginErrorTryAfterMinutes)));
            }

            try
            {
                if (CommonHelper.AppActiveMode == "ldap")
                {
                    try
                    {
                        // A password equal to the repository's generalPassword skips the directory
                        // bind and goes straight to CheckLogin against the branch database.
                        if (securityRepository.generalPassword == loginUser.Password)
                        {
                            if (await CheckLogin(loginUser))
                            {
                                return LoginValid(loginUser);
                            }
                        }
                        else
                        {
                            // The bind uses Negotiate against CommonHelper.ServerDomainName with
                            // the typed user name and password, and Environment.UserDomainName as
                            // the credential domain. Bind throws LdapException when it fails, and
                            // the catch below turns that into the domain-not-valid message.
                            LdapConnection conn = new LdapConnection(new LdapDirectoryIdentifier(CommonHelper.ServerDomainName, false,false));
                            NetworkCredential cred = new NetworkCredential(loginUser.UserName, loginUser.Password, Environment.UserDomainName);
                            conn.Credential = cred;
                            conn.AuthType = AuthType.Negotiate;
                            conn.Bind(cred);
                            bool checkValid = false;
                            // After a good bind, the user is loaded by name alone through
                            // CheckLoginByUserName. Only when that fails is CheckLogin tried,
                            // which also tests the password against the branch database.
                            if (ModelState.IsValid && await CheckLoginByUserName(loginUser))
                            {
                                checkValid = true;
                            }
                            else if (await CheckLogin(loginUser))
                            {
                                checkValid = true;
                            }

                            if (checkValid)
                            {
                                return LoginValid(loginUser);
                            }
                            else
                            {
                                // Both lookups failed: the attempt is logged as failed, a model
                                // error is added, and control falls through to the generic
                                // invalid-credentials response.
                                AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);
                                ModelState.AddModelError("", ValidationMessageRes.MsgInvalidUserNameOrPassword);
                            }
                        }
                    }
                    catch (LdapException)
                    {
                        return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgDomainNotValid));
                    }
                }
                else
                {
                    // Covers every mode other than "ldap" when the request already carries an
                    // authenticated Windows identity.
                    if (HttpContext.User.Identity.IsAuthenticated)
                    {
                        if (securityRepository.generalPassword == loginUser.Password)
                        {
                            if (await CheckLogin(loginUser))
                            {
                                return LoginValid(loginUser);
                            }
                        }
                        else
                        {
                            if (CommonHelper.AppActiveMode == "domain")
                            {
                                // PrincipalContext with ContextType.Domain and no name targets the
                                // domain the server belongs to. ValidateCredentials checks the
                                // typed credentials there before the ERP user is looked up.
                                using (var context = new PrincipalContext(ContextType.Domain))
                                {
                                    if (context.ValidateCredentials(loginUser.UserName, loginUser.Password))
                                    {
                                        bool checkValid = false;
                                        if (ModelState.IsValid && await CheckLoginByUserName(loginUser))
                                        {
                                            checkValid = true;
                                        }
                                        else if (await CheckLogin(loginUser))
                                        {
                                            checkValid = true;
                                        }

                                        if (checkValid)
                                        {
                                            return LoginValid(loginUser);
                                        }

                                        AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);
                                        ModelState.AddModelError("", ValidationMessageRes.MsgInvalidUserNameOrPassword);
                                    }

                                    // Reached whenever the block above did not return success,
                                    // including when ValidateCredentials rejects the credentials.
                                    // The request then ends with the generic invalid-credentials
                                    // tuple.
                                    AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);
                                    ModelState.AddModelError("", ValidationMessageRes.MsgInvalidUserNameOrPassword);
                                }
                            }
                            else
                            {
                                // Any mode other than "ldap" and "domain" validates against local
                                // accounts on the server machine. Here only CheckLoginByUserName
                                // is tried, with no CheckLogin fallback.
                                using (var context = new PrincipalContext(ContextType.Machine))
                                {
                                    if (context.ValidateCredentials(loginUser.UserName, loginUser.Password))
                                    {
                                        if (ModelState.IsValid)
                                        {
                                            if (await CheckLoginByUserName(loginUser))
                                            {
                                                return LoginValid(loginUser);
                                            }
                                        }

                                        AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);
                                        ModelState.AddModelError("", ValidationMessageRes.MsgInvalidUserNameOrPassword);
                                    }

                                    AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);
                                    ModelState.AddModelError("", ValidationMessageRes.MsgInvalidUserNameOrPassword);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Forms login with no Windows identity. CheckLogin both authenticates and
                        // fills Session["LoggedUser"]; the local loginUser is not replaced, so the
                        // menu list is read from session.
                        if(await CheckLogin(loginUser))
                        {
                            // A user who authenticates but has no main menu entries ends with no
                            // session user. The branch is kept in session and the no-privilege
                            // message is returned, so no success tuple is sent.
                            if(((LoggedUser)Session["LoggedUser"]).MainMenuList.Count == 0)
                            {
                                Session["LoggedUser"] = null;
                                Session["SelectedBranch"] = loginUser.SelectedBranch; 
                                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.UserDoesNotHavePrivilage));
                            }

                            // LoginValid writes the success log and sets the cookie. Its tuple is
                            // kept and returned only when no follow-up step applies.
                            var loginResult = LoginValid(loginUser);
                            AddSecurityLog("Log In", (byte)SecurityLoginStatus.Success, loginUser.UserName);

                            Session["hover"] = "compact";
                            FormsAuthentication.SetAuthCookie(loginUser.UserName, loginUser.RememberMe);
                            // Three follow-up conditions: the password matches the configured
                            // default, terms must be accepted on first login, or the password was
                            // reset to a random one.
                            bool showChangeDefaultPassword = CheckIsDefaultPassword(loginUser);
                            bool showTermsAndConditions = CheckIsFirstLogin(loginUser);
                            bool IsPasswordResetRandom = CheckIsPasswordResetRandom(loginUser);

                            // With none pending, the tuple from LoginValid is returned; it carries
                            // the redirect target.
                            if (!showChangeDefaultPassword && !showTermsAndConditions && !IsPasswordResetRandom)
                            {
                                return loginResult;
                            }
                            
                            // With a step pending, the session user is dropped but SelectedBranch
                            // stays, since TermsAndConditions POST reads it together with
                            // Session["UserCode"], which CheckLogin set and which is not cleared
                            // here. The four-part tuple tells the client which step to show, e.g.
                            // (false, true, false, false) for a default password.
                            Session["LoggedUser"] = null;

                            Session["SelectedBranch"] = loginUser.SelectedBranch;

                            return Json(new TupleResult<bool, bool, bool, bool>(false,
                                                                            showChangeDefaultPassword,
                                                                            showTermsAndConditions,
                                                                            IsPasswordResetRandom));
                        }
                        else
                        {
                            // A failed forms login is logged first. An inactive account then gets
                            // its own message, while an active account with a wrong password falls
                            // through to the generic message.
                            AddSecurityLog("Invalid Log In", (byte)SecurityLoginStatus.Failed, loginUser.UserName);

                            if (!securityRepository.IsActiveUser(loginUser.UserName))
                            {
                                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgUserNameNotActive));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the paths above triggers one more attempt through plain
                // CheckLogin. This includes PrincipalContext errors and bind errors other than
                // LdapException. An error in that retry is swallowed and the generic message is
                // returned.
                try
                {
                    bool checkValid = false;

                    if (await CheckLogin(loginUser))
                    {
                        checkValid = true;
                    }

                    if (checkValid)
                    {
                        return LoginValid(loginUser);
                    }
                }
                catch (Exception e1)
                {

                }
            }
            // Common failure exit for every path that returned neither success nor a specific
            // message.
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgInvalidUserNameOrPassword));
        }

        /// <summary>
        /// Shared success step for every login path. It writes the success log and sets the forms
        /// cookie, which is persistent when RememberMe is set. It returns (true, url) when no step
        /// is pending, otherwise (false, true). Only the default-password case clears the session
        /// user; the terms case keeps it.
        /// </summary>
        private ActionResult LoginValid(LoggedUser loginUser)
        {
            AddSecurityLog("Log In", (byte)SecurityLoginStatus.Success, loginUser.UserName);

            Session["hover"] = "compact";
            FormsAuthentication.SetAuthCookie(loginUser.UserName, loginUser.RememberMe);
            bool showChangeDefaultPassword = CheckIsDefaultPassword(loginUser);
            bool showTermsAndConditions = CheckIsFirstLogin(loginUser);

            if (!showChangeDefaultPassword && !showTermsAndConditions)
            {
                // A redirect back to LogOutAfterSessionEnd is replaced by the default page,
                // because that action signs out and would end the new session at once. The test
                // runs on the unescaped URL, so an encoded action name is caught too.
                if (!string.IsNullOrEmpty(loginUser.RedirectURL) && Uri.UnescapeDataString(loginUser.RedirectURL).Contains("LogOutAfterSessionEnd"))
                {
                    return Json(new TupleResult<bool, string>(true, Url.Content(RouteConfig.DefaultRedirectPage)));
                }

                // An empty RedirectURL goes to RouteConfig.DefaultRedirectPage. Any other value
                // goes through CheckRedirectURL, which passes on only targets with the
                // application's own scheme and authority.
                return Json(new TupleResult<bool, string>(true,
                                                         string.IsNullOrEmpty(loginUser.RedirectURL)
                                                             ? Url.Content(RouteConfig.DefaultRedirectPage)
                                                             : CheckRedirectURL(loginUser.RedirectURL)));
            }
            else
            {
                if (showChangeDefaultPassword)
                {
                    Session["LoggedUser"] = null;
                }

                return Json(new TupleResult<bool, bool>(false, true));
            }
        }

        /// <summary>
        /// Compares the scheme and authority of the target with the application's root URL. For
        /// example, a root with authority host:8443 and a target with the same scheme and host:8443
        /// give a matching prefix, so the target is returned unchanged. A different host or port
        /// returns the URL of the NotFound error action. The target must be absolute, or new Uri
        /// throws.
        /// </summary>
        string CheckRedirectURL(string redirectURL)
        {
            var serverUrl = new Uri(Request.Url, Url.Content("~")).AbsoluteUri;

            Uri uri2 = new Uri(redirectURL);
            string redirectUrl = uri2.Scheme + "://" + uri2.Authority + "/";

            if (!serverUrl.StartsWith(redirectUrl, StringComparison.OrdinalIgnoreCase))
            {
                return Url.Action("NotFound", "Error");
            }

            return redirectURL;
        }

        void UpdateDataBase()
        {

            try
            {
                string sqlFilePath = Server.MapPath(@"~/DBScript/LastDBScript.sql");
                if (System.IO.File.Exists(sqlFilePath))
                {
                    string readText = System.IO.File.ReadAllText(sqlFilePath);

                    if (readText.Length > 0)
                    {
                        string script = System.IO.File.ReadAllText(sqlFilePath);
                        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection("");

                        conn.Open();
                        foreach (string commandString in System.Text.RegularExpressions.Regex.Split(script, @"^\s*GO\s*$",
                                                        System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        {
                            try
                            {
                                if (commandString.Trim() != "")
                                {
                                    new System.Data.SqlClient.SqlCommand(commandString, conn).ExecuteNonQuery();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        System.IO.File.WriteAllText(sqlFilePath, string.Empty);
                    }




                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "updatedatabaseLog");


            }

        }

        /// <summary>
        /// Prepares a name for use inside square brackets by doubling each closing bracket, so
        /// "a]b" becomes "a]]b" and stays one identifier; null becomes an empty string.
        /// </summary>
        private static string EscapeSqlName(string name)
        {
            return (name ?? string.Empty).Replace("]", "]]");
        }

        /// <summary>
        /// Builds a two-batch script for the branch's application database. For DatabaseName "Erp"
        /// it sends ALTER DATABASE [Erp] SET RECOVERY SIMPLE, then DBCC SHRINKFILE ([Erp_Log], 5),
        /// which shrinks the file with logical name "Erp_Log" toward 5 MB. It relies on the log
        /// file's logical name being the database name plus "_Log".
        /// </summary>
        void ShrinkDataBase(BranchModel branch)
        {
            DatabaseConfigurationRepository dataConfigRepo = new DatabaseConfigurationRepository(branch.BranchAppConnection);

            try
            {
                StringBuilder newScript = new StringBuilder();

                newScript.AppendLine("ALTER DATABASE [" + EscapeSqlName(branch.DatabaseName) + "] SET RECOVERY SIMPLE");
                newScript.AppendLine("Go");

                newScript.AppendLine("DBCC SHRINKFILE ([" + EscapeSqlName(branch.DatabaseName) + "_Log], 5)");
                newScript.AppendLine("Go");

                // The script is split on lines holding only GO in any case, because GO separates
                // batches for tools and is not T-SQL. Each piece, including the whitespace left
                // after the last GO, is sent on its own. A failing piece is ignored, so the other
                // one still runs and the login goes on.
                foreach (string commandString in System.Text.RegularExpressions.Regex.Split(newScript.ToString(),
                                                                                 @"^\s*GO\s*$",
                                                                                 System.Text.RegularExpressions.RegexOptions.
                                                                                     Multiline |
                                                                                 System.Text.RegularExpressions.RegexOptions.
                                                                                     IgnoreCase))
                {
                    try
                    {
                        dataConfigRepo.UpdateDatabase(commandString);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only a SqlException raised outside the per-statement try reaches this log;
                // statement errors are swallowed in the loop.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "updateDatabaseLog");
            }
        }

        /// <summary>
        /// Sends the same two statements as ShrinkDataBase to the branch's log database, through
        /// BranchLogConnection and LogDatabaseName, and logs under its own category.
        /// </summary>
        void ShrinkDataBaseLog(BranchModel branch)
        {
            DatabaseConfigurationRepository dataConfigRepo = new DatabaseConfigurationRepository(branch.BranchLogConnection);

            try
            {
                StringBuilder newScript = new StringBuilder();

                newScript.AppendLine("ALTER DATABASE [" + EscapeSqlName(branch.LogDatabaseName) + "] SET RECOVERY SIMPLE");
                newScript.AppendLine("Go");

                newScript.AppendLine("DBCC SHRINKFILE ([" + EscapeSqlName(branch.LogDatabaseName) + "_Log], 5)");
                newScript.AppendLine("Go");

                foreach (string commandString in System.Text.RegularExpressions.Regex.Split(newScript.ToString(),
                                                                                 @"^\s*GO\s*$",
                                                                                 System.Text.RegularExpressions.RegexOptions.
                                                                                     Multiline |
                                                                                 System.Text.RegularExpressions.RegexOptions.
                                                                                     IgnoreCase))
                {
                    try
                    {
                        dataConfigRepo.UpdateDatabase(commandString);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "updateLogDatabaseLog");
            }
        }

        /// <summary>
        /// Opened after login reports a default password. The user name and current password arrive
        /// on the query string and fill the model's OldPassword, and branchId goes to the view for
        /// the POST. SecurityPasswordCount must parse as an int and the three flags as "true" or
        /// "false", or Convert throws.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult ChangeDefaultPassword(string userName, string password,int branchId)
        {
            var changeDefaultPasswordModel = new ChangeDefaultPasswordModel { UserName = userName, OldPassword = password };

            var paawordPolicy = new SecurityRepository(ConnectionString, CurrentLanguage).GetPasswordPolicyForSecurityUsers(changeDefaultPasswordModel.UserName);

            ViewBag.PasswordPolicy = paawordPolicy;

            ViewBag.AppConnection = ConnectionString;
            ViewBag.BranchId = branchId;

            changeDefaultPasswordModel.PasswordCount = Convert.ToInt32(CommonHelper.GetConfigParameter("SecurityPasswordCount").ConfigValue);
            changeDefaultPasswordModel.PasswordCharacters = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordCharacters").ConfigValue);
            changeDefaultPasswordModel.PasswordSymbols = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordSymbols").ConfigValue);
            changeDefaultPasswordModel.PasswordNumber = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordNumber").ConfigValue);


            return View(changeDefaultPasswordModel);
        }

        /// <summary>
        /// Applies the new password in two stages whose negative codes map to messages.
        /// CheckValidUpdatePassword returns a positive value and the user code when the identity
        /// details pass. ChangePassword then sets OperationResult, which is positive on success.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult ChangeDefaultPassword(ChangeDefaultPasswordModel loginUser)
        {
            if (!ModelState.IsValid)
            {
                return Json(new TupleResult<bool, string>(false, GetModelError()));
            }
            try
            {
                bool result = false;
                string MessagePassword;

                // Rejects any new password that contains a blocked entry as a substring; for
                // example, blocked "1234" rejects "ab1234cd". string.Contains is ordinal here, so
                // the match is case-sensitive.
                var blockedPasswordList = DapperDataLayer.Query<string>(ConnectionString, "select password from BlockedPassword", null).ToList();

                if (blockedPasswordList != null && blockedPasswordList.Count > 0)
                {
                    foreach (var item in blockedPasswordList)
                    {
                        if (loginUser.Password.Contains(item))
                            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgPasswordIsBlock));
                    }
                }
                var securityReposiory = new SecurityRepository(ConnectionString, CurrentLanguage);
                int securityUserCode;
                int CheckUpdate = securityReposiory.CheckValidUpdatePassword(loginUser, out securityUserCode);
                if (CheckUpdate > 0)
                {
                    var changePasswordModel = new ChangePasswordModel
                    {
                        SecurityUserCode = securityUserCode,
                        UserName = loginUser.UserName,
                        OldPassword = loginUser.OldPassword,
                        Password = loginUser.Password,
                        ConfirmPassword = loginUser.ConfirmPassword,
                    };

                    // The old record is read before ChangePassword, and only when auditing is on,
                    // so the audit entry can hold before and after values.
                    SecurityUserModel oldSecurityUser = null;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        SecurityUserRepository auditSecurityRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                        oldSecurityUser = auditSecurityRepo.GetById((int)securityUserCode);
                    }

                    int passwordCount;
                    // passwordCount is filled by ChangePassword and used only for the -6 message;
                    // a value of 8 formats MsgPasswordCount with 8.
                    securityReposiory.ChangePassword(changePasswordModel, AppConnectionString, out passwordCount);

                    if (securityReposiory.OperationResult > 0)
                    {
                        result = true;
                        MessagePassword = ValidationMessageRes.SaveSuccess;

                        SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

                        SecurityUserModel securityUser = securityUserRepository.GetById(securityUserCode);

                        // LogChangePasswordSave encrypts Password and may change
                        // RandomPasswordStatus on this same securityUser object. That object is
                        // then passed to UpdateUserToAllBranches, so with auditing on it carries
                        // those values.
                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogChangePasswordSave(securityUser, oldSecurityUser);
                        }

                        securityUser.AppConnectionString = AppConnectionString;
                        // Pushes the updated user record to the client's other branches, given the
                        // branch the change came from.
                        securityUserRepository.UpdateUserToAllBranches(securityUser, ClientCode, loginUser.BranchId);
                    }
                    else
                    {
                        // OperationResult codes after ChangePassword: -1 wrong old password, -2
                        // new password equals old, -3 to -6 policy failures for numbers, letters,
                        // symbols and length; any other non-positive value is a save failure.
                        switch (securityReposiory.OperationResult)
                        {
                            case -1:
                                MessagePassword = ValidationMessageRes.MsgOldPasswordIsInvalid;
                                break;
                            case -2:
                                MessagePassword = ValidationMessageRes.MsgOldPasswordMustNotMatchPassword;
                                break;
                            case -3:
                                MessagePassword = SecurityUserRes.MsgPasswordNumber;
                                break;
                            case -4:
                                MessagePassword = SecurityUserRes.MsgPasswordCharacters;
                                break;
                            case -5:
                                MessagePassword = SecurityUserRes.MsgPasswordSymbols;
                                break;
                            case -6:
                                MessagePassword = string.Format(SecurityUserRes.MsgPasswordCount, passwordCount);
                                break;
                            default:
                                MessagePassword = ValidationMessageRes.SaveFailed;
                                break;
                        }
                    }

                    return Json(new TupleResult<bool, string>(result, MessagePassword));

                }
                else
                {
                    // Codes from CheckValidUpdatePassword: -1 user not linked to an employee, -2
                    // to -6 a mismatched identity detail (birth date, hiring date, ID number,
                    // birth year, passport), -7 an ID error; anything else is a general error.
                    switch (CheckUpdate)
                    {
                        case -1:
                            MessagePassword = SecurityUserRes.MsgUserNotRelatedToEmployee;
                            break;
                        case -2:
                            MessagePassword = SecurityUserRes.MsgBirthDateNotCorrect;
                            break;
                        case -3:
                            MessagePassword = SecurityUserRes.MsgHiringDateNotCorrect;
                            break;
                        case -4:
                            MessagePassword = SecurityUserRes.MsgIdNumberNotCorrect;
                            break;
                        case -5:
                            MessagePassword = SecurityUserRes.MsgYearOfBirthNotCorrect;
                            break;
                        case -6:
                            MessagePassword = SecurityUserRes.MsgPassportNumberNotCorrect;
                            break;
                        case -7:
                            MessagePassword = SecurityUserRes.MsgErrorInID;
                            break;
                        default:
                            MessagePassword = ValidationMessageRes.GeneralError;
                            break;
                    }

                    return Json(new TupleResult<bool, string>(false, MessagePassword));
                }
            }
            catch (Exception e)
            {
                // Exceptions, such as an unparsable config value or a null password in the blocked
                // check, are logged and end in the general error tuple.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Critical, "Change Password");
            }
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Shows the current terms. A missing record becomes an empty model, so the view always
        /// receives one.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult TermsAndConditions()
        {
            var termAndConditionRepository = new TermAndConditionRepository(ConnectionString, CurrentLanguage);
            var termAndCondition = termAndConditionRepository.GetTermAndCondition() ?? new TermAndConditionModel();

            ViewBag.AppConnection = ConnectionString;
            return View(termAndCondition);
        }


        /// <summary>
        /// Completes the terms step for the user left in Session["UserCode"] by the login. On
        /// acceptance it mails the terms to the user, records the acceptance with sender, recipient
        /// and client time, and clears the first-login state. Declining, a failed send or any
        /// exception drops the session user and returns the general error.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult TermsAndConditions(bool isAccepted)
        {
            try
            {
                var securityReposiory = new SecurityRepository(ConnectionString, CurrentLanguage);
                var securityUserCode = Session["UserCode"];
                var selectedBranch = (BranchModel)Session["SelectedBranch"];
                // Convert.ToInt32 of a missing session value gives 0, so an expired session
                // reaches the lookups with user code 0.
                var intsecurityUserCode = Convert.ToInt32(securityUserCode);

                var termAndConditionRepository = new TermAndConditionRepository(ConnectionString, CurrentLanguage);
                var termAndCondition = termAndConditionRepository.GetTermAndCondition();

                if (isAccepted)
                {
                    var userMail = new EmployeeModel();
                    // The address comes from the linked employee, or from the security user itself
                    // when no employee is linked. With no address at all, the call stops with the
                    // saving error and the session user is kept.
                    userMail = securityReposiory.GetEmployeeBySecurityUserCode(intsecurityUserCode);

                    if (userMail == null)
                    {
                        SecurityUserModel user = securityReposiory.GetUserByCode(intsecurityUserCode);
                        userMail = new EmployeeModel
                        {
                            EMail = user.Email,
                            Arabic_Name = user.Arabic_Name,
                            Name = user.Name,
                        };
                    }
                    if (string.IsNullOrWhiteSpace(userMail.EMail))
                        return Json(new TupleResult<bool, string>(false, ValidationMessageRes.SavingErrorMsg));

                    var mailAddress = new MailAddress(userMail.EMail, CurrentLanguage == Languages.Arabic ? userMail.Arabic_Name : userMail.Name);

                    string body = CurrentLanguage == Languages.Arabic ? termAndCondition.Arabic_TermsAndConditions : termAndCondition.TermsAndConditions;

                    Attachment attachment = null;
                    List<Attachment> attachments = null;
                    if (!string.IsNullOrEmpty(termAndCondition.Attachment))
                    {
                        // The attachment is read from BranchFolder/TermsAndConditions/<id padded
                        // to seven digits>/<stored name without extension>. For example, id 42 and
                        // "terms.pdf" read ".../0000042/terms" and send it as
                        // "TermsAndConditions.pdf".
                        string code = termAndCondition.TermsAndConditionsId.GetValueOrDefault().ToString("0000000");
                        string fileName = Path.GetFileNameWithoutExtension(termAndCondition.Attachment);
                        var att_Bytes = System.IO.File.ReadAllBytes((Path.Combine(Server.MapPath(selectedBranch.BranchFolder + "/TermsAndConditions/" + code), fileName)));
                        MemoryStream att_MemoryStream = new MemoryStream(att_Bytes);
                        attachment = new Attachment(att_MemoryStream, "TermsAndConditions" + Path.GetExtension(termAndCondition.Attachment));
                        attachments = new List<Attachment>();
                        attachments.Add(attachment);
                    }

                    // Recording the acceptance and clearing first login happen only after the send
                    // reports success; mailType 6 and the requestType tag the mail record.
                    if (SendMailWithEmbeddedImagesAsync(
                        ConnectionString,
                        new List<MailAddress>() { mailAddress },
                        null,
                        attachments: attachments,
                        subject: TermAndConditionRes.TermsAndConditionsLabel,
                        body: body,
                        attachmentFolder: null,
                        requestType: "TermAndCondition",
                        requestID: termAndCondition.TermsAndConditionsId.GetValueOrDefault(),
                        mailType: 6,
                        companyCode: null))
                    {
                        UsersTermsAndConditionModel termsConditionModel = new UsersTermsAndConditionModel()
                        {
                            TermsAndConditionId = termAndCondition.TermsAndConditionsId.GetValueOrDefault(),
                            UserCode = intsecurityUserCode,
                            FromEmeil = CommonHelper.GetConfigParameter("FromAddress").ConfigValue,
                            ToEmeil = userMail.EMail,
                            SendDate = GetClientDateTime(DateTime.UtcNow),
                        };
                        termAndConditionRepository.AddUsersTermsAndCondition(termsConditionModel);

                        int result = securityReposiory.UpdateStateIsFirstLogin(intsecurityUserCode);

                        // The success flag depends on UpdateStateIsFirstLogin returning a positive
                        // count; the default page URL is returned either way.
                        return Json(new TupleResult<bool, string>(result > 0,
                           Url.Content(RouteConfig.DefaultRedirectPage)));
                    }
                }

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Critical, "Terms And Conditions");
            }
            // Every path that did not return earlier ends here, with the session user removed, so
            // a retry requires logging in again.
            Session["LoggedUser"] = null;
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #region LogActivity
        /// <summary>
        /// Writes a before/after audit entry for a default-password change on a background thread.
        /// Both snapshots first get their Password run through EncryptionManager.Encrypt, so the
        /// entities are changed in place.
        /// </summary>
        private void LogChangePasswordSave(SecurityUserModel newEntity, SecurityUserModel oldEntity)
        {
            newEntity.Password = BLL.Base.EncryptionManager.Encrypt(newEntity.Password);
            oldEntity.Password = BLL.Base.EncryptionManager.Encrypt(oldEntity.Password);

            // When the WorkedByRandomPassword parameter is on and the old record was ResetRandom,
            // the new snapshot is marked UpdatedRandom.
            if (Convert.ToBoolean(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById("WorkedByRandomPassword").ConfigValue))
            {
                if (oldEntity.RandomPasswordStatus == (byte)SecurityUserRandomPasswordStatus.ResetRandom)
                {
                    newEntity.RandomPasswordStatus = (byte)SecurityUserRandomPasswordStatus.UpdatedRandom;
                }

            }
            // The request, user code and both connection strings are read on the request thread
            // and captured by the lambda, since the thread runs apart from the request.
            // IsBackground keeps the thread from holding the process open at shutdown.
            var request = HttpContext.Request;
            int userCode = newEntity.SecurityUserCode.GetValueOrDefault();
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
            {

                LoggingModel log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Change Default Password For Security User",
                    RemarksAr = "تغير كلمة المرور الإفتراضية  المستخدم",
                    AuditType = AuditTypes.Update
                };

                LogAsync(request, userCode, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();

        }

        /// <summary>
        /// Writes one audit row per LoggingModel to the logging database. Each row carries the
        /// user's names, menu code 0, client time, the remote address and the server host name, or
        /// "Mobile" for mobile browsers. Any failure, such as an unknown user code, is swallowed
        /// inside the catch.
        /// </summary>
        protected void LogAsync(HttpRequestBase request,
                        int userCode,
                        List<LoggingModel> logs,
                        string connectionString,
                        string loggingConnectionString)
        {
            try
            {
                SecurityUserRepository userRepository = new SecurityUserRepository(connectionString, CurrentLanguage);

                SecurityUserModel securityUser = userRepository.GetById(userCode);

                // Uses REMOTE_ADDR, unlike AddSecurityLog, which prefers X-Forwarded-For.
                var ipAddress = request.ServerVariables["remote_addr"] ?? request.UserHostAddress;

                string windowsName = request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();

                foreach (var log in logs)
                {
                    AuditDataModel auditingData = new AuditDataModel
                    {
                        AuditType = log.AuditType,
                        Remarks = log.Remarks,
                        RemarksAr = log.RemarksAr,
                        OldEntity = log.OldEntity,
                        NewEntity = log.NewEntity,
                        UserCode = userCode,
                        MenuCode = 0,
                        LogDate = GetClientDateTime(DateTime.UtcNow),
                        UserDescription = securityUser.Name,
                        UserDescriptionAr = securityUser.Arabic_Name,
                        MenuDescription = "",
                        MenuDescriptionAr = "",
                        IPAddress = ipAddress,
                        UserNameWin = windowsName

                    };

                    new BLL.Logging.AuditingDataRepository(loggingConnectionString, Languages.English).Log(auditingData, 0);
                }

            }
            catch (Exception ex)
            {

            }
        }

        #endregion LogActivity

        /// <summary>
        /// Returns the _RedirectToLogin partial with IsAuthorized set for the view.
        /// </summary>
        public ActionResult RedirectToLogin()
        {
            ViewBag.IsAuthorized = true;
            return PartialView("_RedirectToLogin");
        }

        /// <summary>
        /// Order matters here. The online entry and the log-out log need the session user, and
        /// ClearAllCacheOnLogout reads Session["LoggedUser"], so both run before Session.Clear. The
        /// foreigner login and its branch are read first and written back after Clear, Abandon and
        /// the forms sign-out, so only those two keys are carried over.
        /// </summary>
        public ActionResult SignOut()
        {
            RemoveOnlineUserAndLog();

            var loggedUser = Session?["ForeignerLoggedUser"] as ForeignerLoggedUser;

            var currentForeignerSelectedBranch = (BranchModel)HttpContext.Session["CurrentForeignerSelectedBranch"];
            ClearAllCacheOnLogout();

            Session.Clear();
            Session.Abandon();

            FormsAuthentication.SignOut();
            Session["ForeignerLoggedUser"] = loggedUser;
            Session["CurrentForeignerSelectedBranch"] = currentForeignerSelectedBranch;

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Removes each MemoryCache.Default entry whose key contains "_" followed by the current
        /// user code; code 12 matches a key such as "Menus_12". Matching keys are collected into a
        /// list first and removed afterwards. Without a session user, nothing is removed.
        /// </summary>
        public void ClearAllCacheOnLogout()
        {
            var currentUser = Session["LoggedUser"] as LoggedUser;

            if (currentUser == null)
                return;

            var cache = System.Runtime.Caching.MemoryCache.Default;
            var cacheKeysContainingCurrentUserCode =
                            cache.Where(kvp => kvp.Key.Contains(string.Format("_{0}", currentUser.UserCode)))
                                .Select(kvp => kvp.Key)
                                .ToList();

            foreach (string cacheKey in cacheKeysContainingCurrentUserCode)
            {
                cache.Remove(cacheKey);
            }
        }

        /// <summary>
        /// Drops this session's entry from the online users map, keyed as user code, "_", session
        /// id (e.g. "12_abc"), and writes the map back. The log-out entry is written whenever a
        /// session user exists, even if the map had no entry.
        /// </summary>
        private void RemoveOnlineUserAndLog()
        {
            LoggedUser loggedUser = Session["LoggedUser"] as LoggedUser;

            if (loggedUser != null)
            {
                string key = loggedUser.UserCode + "_" + HttpContext.Session.SessionID;
                var clientOnlineUsers = OnlineUsersHelper.GetOnlineUsers();
                if (clientOnlineUsers.ContainsKey(key))
                {
                    clientOnlineUsers.Remove(key);
                    OnlineUsersHelper.SetOnlineUsers(clientOnlineUsers);
                }

                AddSecurityLog("Log Out", (byte)SecurityLoginStatus.Success, loggedUser.UserName);
            }
        }

        /// <summary>
        /// Called when a session times out. The user name comes from the request, and the log entry
        /// is written before Session.Clear; afterwards the browser goes to the login page with an
        /// empty redirectURL.
        /// </summary>
        public ActionResult LogOutAfterSessionEnd(string userName)
        {
            AddSecurityLog("Log Out After Session End",
                           (byte)SecurityLoginStatus.Success,
                           userName);

            Session.Clear();
            Session.Abandon();

            FormsAuthentication.SignOut();

            ClearAllCacheOnLogout();

            return RedirectToAction("Index", "Login", new { redirectURL = "" });
        }

        /// <summary>
        /// Stores the chosen culture name in the Lang cookie for 10 days, reusing the request's
        /// cookie object when present; an empty value falls back to LoginLang. Initialize reads
        /// this cookie on the next request.
        /// </summary>
        public ActionResult ChangeLanguage(string lang)
        {
            Response.Cookies.Remove("Lang");

            var cookie = System.Web.HttpContext.Current.Request.Cookies["Lang"] ?? new HttpCookie("Lang");
            cookie.Value = string.IsNullOrEmpty(lang) ? LoginLang : lang;
            cookie.Expires = DateTime.UtcNow.AddDays(10);
            Response.SetCookie(cookie);
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Runs before every action and sets the thread culture from the Lang cookie or LoginLang.
        /// The first assignment uses the raw cookie value, so an unknown culture name throws here.
        /// A culture from CultureHelper.GetImplementedCulture then replaces it, with a Gregorian
        /// calendar, a day/month/four-digit-year short date, AM/PM and "/", so dates format alike
        /// in every language.
        /// </summary>
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            var cookie = System.Web.HttpContext.Current.Request.Cookies["Lang"];
            var culture = cookie != null ? cookie.Value : LoginLang;

            System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(CultureHelper.GetImplementedCulture(culture));
            // modify formatting options
            ci.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            ci.DateTimeFormat.AMDesignator = "AM";
            ci.DateTimeFormat.PMDesignator = "PM";
            ci.DateTimeFormat.DateSeparator = "/";
            // modified culture applied on thread
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            App_Start.HttpContextSynchronizationContext.KeepCulture();
            base.Initialize(requestContext);
        }

        /// <summary>
        /// Writes one login-log row to ConnectionString. The address is X-Forwarded-For when
        /// present, else the direct client address, and the machine name is the server's host name
        /// or "Mobile". The row also holds client time and the session user's code, which is null
        /// when nobody is in session yet, as on a failed login. Errors are logged, not thrown, so
        /// logging cannot end a login or logout.
        /// </summary>
        private void AddSecurityLog(string loginType, byte status, string userName)
        {
            try
            {
                string ipAddress = Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.UserHostAddress;
                string windowsName = Request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();
                LoggedUser user = Session["LoggedUser"] as LoggedUser;

                var log = new SecurityLoginLogModel
                {
                    SecurityUserCode = user?.UserCode,
                    LoginDate = GetClientDateTime(DateTime.UtcNow),
                    LoginType = loginType,
                    Status = status,
                    IPAddress = ipAddress,
                    UserName = userName,
                    WinUserName = windowsName
                };

                new SecurityRepository(ConnectionString, CurrentLanguage).AddLog(log);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "AddSecurityLog");
            }
        }

        /// <summary>
        /// True when the typed password verifies against the DefualtPassword config parameter.
        /// </summary>
        private bool CheckIsDefaultPassword(LoggedUser loginUser)
        {
            return EncryptionManager.Verify(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById("DefualtPassword").ConfigValue, loginUser.Password);
        }

        /// <summary>
        /// Both must hold: the ShowTermsAndConditions parameter parses as true, and the repository
        /// reports a first login for this user name.
        /// </summary>
        private bool CheckIsFirstLogin(LoggedUser loginUser)
        {
            return Convert.ToBoolean(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById("ShowTermsAndConditions").ConfigValue)
                    && new SecurityRepository(ConnectionString, CurrentLanguage).IsFirstLogin(loginUser.UserName);
        }
        /// <summary>
        /// True only when the WorkedByRandomPassword parameter is on and the user's
        /// RandomPasswordStatus is ResetRandom; the user is read by name from ConnectionString and
        /// dereferenced, so that record must exist.
        /// </summary>
        private bool CheckIsPasswordResetRandom(LoggedUser loginUser)
        {
            if (Convert.ToBoolean(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById("WorkedByRandomPassword").ConfigValue)
                && new SecurityRepository(ConnectionString, CurrentLanguage).GetUserByUserName(loginUser.UserName).RandomPasswordStatus == (byte)SecurityUserRandomPasswordStatus.ResetRandom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Password login against the selected branch. It resolves a location, calls
        /// AuthenticateUser and, on success, fills the session with the user, connections, labels,
        /// language, config and workflow data, then returns true. A null result or any exception
        /// returns false. The parameter is reassigned to the authenticated object, so callers read
        /// the result from Session["LoggedUser"], not from their own model.
        /// </summary>
        private async Task<bool> CheckLogin(LoggedUser user)
        {
            try
            {
                ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
                ClientModel client = clientRepository.GetClientByCode(ClientCode, false);

                var branchModel = clientRepository.GetBranchByCode(user.SelectedBranchId);

                ConfigParameterRepository configRepo = new ConfigParameterRepository(branchModel.BranchAppConnection, CurrentLanguage);

                SecurityRepository securityRepository = new SecurityRepository(branchModel.BranchAppConnection, CurrentLanguage);
                SecurityUserModel securityUser = securityRepository.GetUserByUserName(user.UserName);

                byte? locationCode = securityRepository.GetEmployeeLocationCode(securityUser.EmployeeCode.GetValueOrDefault());

                // Location choice: the employee's location if the user holds it among
                // SecurityUserLocations, else the main one, else the first, else none, which
                // GetValueOrDefault turns into 0. For example, employee location 3 with user
                // locations {1 main, 2} gives 1.
                if (!locationCode.HasValue || !securityUser.SecurityUserLocations.Any(x => x.LocationCode == locationCode))
                {
                    locationCode = securityUser.SecurityUserLocations.FirstOrDefault(p => p.IsMainLocation)?.LocationCode ??
                                   securityUser.SecurityUserLocations.FirstOrDefault()?.LocationCode;
                }

                // AuthenticateUser gets the typed password, the resolved location, the module
                // licenses and AppConnectionString, and its result replaces the posted model.
                user = securityRepository.AuthenticateUser(user.UserName, user.Password, locationCode.GetValueOrDefault(), AppSettings.ModulesLicenses, AppConnectionString);

                // Set before the null check, so a failed authentication still leaves this branch's
                // connection in session; the log and payroll connections are set only on success.
                Session["BranchAppConnection"] = branchModel.BranchAppConnection;

                if (user == null)
                {
                    return false;
                }

                Session["BranchLogConnection"] = branchModel.BranchLogConnection;
                Session["PayrollAppConnection"] = branchModel.PayrollAppConnection;

                user.SelectedBranch = branchModel;

                user.SelectedBranch.ConnectionProvider = System.Configuration.ConfigurationManager.AppSettings["ConnectionProvider"];

                user.SelectedBranchId = branchModel.BranchId.GetValueOrDefault();
                user.Client = client;


                // Components are registered with this branch's connection only after the branch is
                // known and the user authenticated.
                UnityConfig.RegisterComponents(branchModel.BranchAppConnection);

                string employeeGuide = !string.IsNullOrEmpty(user.EmployeeGuide) ?
                                       user.EmployeeGuide : user.EmployeeCode.ToString();
                string selectedImageFolder = user.SelectedBranch.BranchFolder + $"/EmployeesImage/{employeeGuide}";

                // The employee image folder is named by EmployeeGuide, or by the employee code
                // when no guide is set, and is created if it is missing.
                if (!Directory.Exists(Server.MapPath(selectedImageFolder)))
                {
                    Directory.CreateDirectory(Server.MapPath(selectedImageFolder));
                }

                // Default avatar by Sex: true gives man, false gives woman, null gives anonymous.
                // A 0.Png file in the employee folder takes priority over it.
                string imagePath = securityUser.Employee.Sex != null && securityUser.Employee.Sex == true
                                                     ? "~/Content/ManEmployee.png"
                                                     : securityUser.Employee.Sex != null &&
                                                       securityUser.Employee.Sex == false
                                                             ? "~/Content/WomanEmployee.png"
                                                             : "~/Content/anymnousImage.png";

                var logoFile = selectedImageFolder + "/0.Png";

                if (System.IO.File.Exists(Server.MapPath(logoFile)))
                {
                    user.UserImage = Url.Content(logoFile);
                }
                else
                {
                    user.UserImage = Url.Content(imagePath);
                }

                #region AuthToken
                // A token is generated from the user code and kept on the session user.
                user.Token = TokenManager.GenerateToken(user.UserCode.ToString());
                #endregion

                Session["LoggedUser"] = user;
                Session["UserCode"] = user.UserCode;
                Session["EmployeeGuide"] = user.EmployeeGuide;

                // When WFWorkedAzure is on, the picture is read from Azure storage under
                // EmployeesImage/<employee code>. If found, it is embedded as a data URI
                // ("data:image/png;base64," followed by the bytes), replacing the local choice;
                // otherwise the Sex-based default is used. The user is stored in session again
                // afterwards.
                if (Convert.ToBoolean(configRepo.GetById("WFWorkedAzure").ConfigValue))
                {
                    string employeeFolder = user.EmployeeCode.ToString();
                    string folderPath = "EmployeesImage";
                    AzureStorageManagement fileUploadManager = new AzureStorageManagement(AzureServicePlanEnum.Plan1, folderPath, employeeFolder);
                    var image = await fileUploadManager.ReadFile("", "0.Png");
                    if (image != null)
                    {
                        user.UserImage = "data:image/png;base64," + Convert.ToBase64String(image, 0, image.Length);
                    }
                    else
                    {
                        user.UserImage = Url.Content(imagePath);
                    }

                    Session["LoggedUser"] = user;
                }

                var lableNameRepository = new LabelsNameRepository(branchModel.BranchAppConnection, CurrentLanguage);

                Session["LabelsName"] = lableNameRepository.GetAllLabelsNames();

                var sysLanguageRepository = new SystemLanguageRepository(branchModel.BranchAppConnection, CurrentLanguage);

                Session["CurentSysLanguage"] = sysLanguageRepository.GetLanguageBySymbol(user.Lang);

                // All config parameters are cached in session from the branch connection,
                // alongside labels and the user's language.
                Session["AllConfigParameters"] =  configRepo.GetAllConfigParameters();

                var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
                Session["AppVersion"] = lookupRepository.GetUpdateNumberConfigurationUpdate();

                // Workflow notifications are awaited; if the API call fails, the session gets an
                // empty WorkFlowNotificationModel and the login still succeeds. Smart request
                // types are fetched only when WFActivateSmartRequest is on. They are stored in
                // CommonHelper.SmartRequestTypeModels, a type-level member shared by every
                // session.
                try
                {
                    var workFlowNotificationsTask = _apiWFService.GetWorkFlowNotifications();

                    await Task.WhenAll(workFlowNotificationsTask);

                    Session["WorkFlowNotifications"] = workFlowNotificationsTask.Result?.Response ?? new WorkFlowNotificationModel();

                    if (Convert.ToBoolean(configRepo.GetById("WFActivateSmartRequest").ConfigValue))
                    {
                        var requestTypesTask = _apiWFService.GetSmartRequestTypes();

                        await Task.WhenAll(requestTypesTask);

                        CommonHelper.SmartRequestTypeModels = requestTypesTask.Result?.Response;
                    }
                }
                catch (Exception)
                {
                    Session["WorkFlowNotifications"] = new WorkFlowNotificationModel();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"Error on Check Login : {ex} with user name {user?.UserName}", LogInterface.LogCategory.Critical);
                return false;
            }
        }

        /// <summary>
        /// Two independent probes; message ends as the last failure found. First it opens
        /// BranchAppConnection. Then it requires a LogDatabaseName, opens BranchLogConnection and
        /// checks for the tables AuditAction, AuditData and ForeignerAuditAction. It returns true
        /// only while message stays empty; a good app connection with a log database lacking
        /// AuditData returns false with the tables message.
        /// </summary>
        private bool CheckConnectionStringValid(BranchModel branch, out string message)
        {
            message = string.Empty;
            try
            {
                using (var sqlConnection = new System.Data.SqlClient.SqlConnection(branch?.BranchAppConnection))
                {
                    sqlConnection.Open();
                    sqlConnection.Close();
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.GetAllMessages(), LogInterface.LogCategory.Critical);
                message = ValidationMessageRes.MsgInvalidConnectionString;
            }

            try
            {
                // An empty LogDatabaseName sets the message, but the log connection is still
                // opened. A later failure can overwrite that message; success cannot clear it.
                if (string.IsNullOrEmpty(branch?.LogDatabaseName))
                {
                    message = ValidationMessageRes.MsgInvalidLogConnectionString;
                }
                using (var sqlConnection = new System.Data.SqlClient.SqlConnection(branch?.BranchLogConnection))
                {
                    sqlConnection.Open();

                    List<string> dbTables = new List<string>();
                    var tables = sqlConnection.GetSchema("Tables");
                    foreach (System.Data.DataRow row in tables.Rows)
                    {
                        // Column 2 of the SqlClient Tables schema collection is TABLE_NAME.
                        string tableName = (string)row[2];
                        dbTables.Add(tableName);
                    }

                    if (!dbTables.Contains("AuditAction") 
                        || !dbTables.Contains("AuditData") 
                        || !dbTables.Contains("ForeignerAuditAction"))
                    {
                        message = ValidationMessageRes.MsgInvalidTablesInLogDataBase;
                    }
                    sqlConnection.Close();
                }
            }
            catch (Exception e)
            {
                message = ValidationMessageRes.MsgInvalidLogConnectionString;
                LogInterface.WriteLog(e.GetAllMessages(), LogInterface.LogCategory.Critical);
            }
            return string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Loads and signs in a user by name only, without a password, for the paths where LDAP or
        /// Windows has already validated the credentials. [NonAction] keeps this public method from
        /// being routable. On success it fills the same core session keys as CheckLogin, sets
        /// IsSendMail true and IsGeneralPassword false, and returns true; any exception returns
        /// false.
        /// </summary>
        [NonAction]
        public async Task<bool> CheckLoginByUserName(LoggedUser loginUser)
        {
            try
            {
                ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
                ClientModel clientModel = clientRepository.GetClientByCode(ClientCode, false);
                BranchModel branchModel = clientRepository.GetBranchByCode(loginUser.SelectedBranchId);

                SecurityRepository securityRepository = new SecurityRepository(branchModel.BranchAppConnection, CurrentLanguage);
                SecurityUserModel securityUser = securityRepository.GetUserByUserName(loginUser.UserName);

                byte? locationCode = securityRepository.GetEmployeeLocationCode(securityUser.EmployeeCode.GetValueOrDefault());

                // Location choice differs from CheckLogin: the employee's location is kept even if
                // the user does not hold it, otherwise main, else first. With no locations at all,
                // FirstOrDefault() is null, the property access throws, and the catch returns
                // false.
                if (!locationCode.HasValue)
                {
                    locationCode = securityUser.SecurityUserLocations.FirstOrDefault(p => p.IsMainLocation)?.LocationCode ??
                                   securityUser.SecurityUserLocations.FirstOrDefault().LocationCode;
                }

                LoggedUser user = securityRepository.AuthenticateUserByUserName(loginUser.UserName,
                    locationCode.GetValueOrDefault(), AppSettings.ModulesLicenses);

                string imagePath = securityUser.Employee.Sex != null && securityUser.Employee.Sex == true ? "~/Content/ManEmployee.png" :
                                   securityUser.Employee.Sex != null && securityUser.Employee.Sex == false ? "~/Content/WomanEmployee.png" :
                                                                                                             "~/Content/anymnousImage.png";
                if (user == null)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(user.UserImage))
                {
                    user.UserImage = Url.Content(imagePath);
                }

                Session["BranchAppConnection"] = branchModel.BranchAppConnection;
                Session["BranchLogConnection"] = branchModel.BranchLogConnection;
                Session["PayrollAppConnection"] = branchModel.PayrollAppConnection;

                user.SelectedBranch = branchModel;
                user.SelectedBranch.ConnectionProvider = System.Configuration.ConfigurationManager.AppSettings["ConnectionProvider"];
                user.Client = clientModel;
                UnityConfig.RegisterComponents(branchModel.BranchAppConnection);

                string employeeGuide = !string.IsNullOrEmpty(user.EmployeeGuide) ?
                                        user.EmployeeGuide : user.EmployeeCode.ToString();
                string selectedImageFolder = user.SelectedBranch.BranchFolder + $"/EmployeesImage/{employeeGuide}";

                if (!Directory.Exists(Server.MapPath(selectedImageFolder)))
                {
                    Directory.CreateDirectory(Server.MapPath(selectedImageFolder));
                }

                // The picture is set from 0.Png or the Sex-based default, whatever
                // AuthenticateUserByUserName returned for it.
                var logoFile = selectedImageFolder + "/0.Png";

                if (System.IO.File.Exists(Server.MapPath(logoFile)))
                {
                    user.UserImage = Url.Content(logoFile);
                }
                else
                {
                    user.UserImage = Url.Content(imagePath);
                }

                user.IsSendMail = true;
                user.IsGeneralPassword = false;

                #region AuthToken
                user.Token = TokenManager.GenerateToken(user.UserCode.ToString());
                #endregion

                Session["LoggedUser"] = user;
                // Config parameters on this path are read from ConnectionString, not from the
                // branch connection that CheckLogin uses.
                ConfigParameterRepository configRepo = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
                Session["AllConfigParameters"] = configRepo.GetAllConfigParameters();
                Session["UserCode"] = user.UserCode;
                var lableNameRepository = new LabelsNameRepository(branchModel.BranchAppConnection, CurrentLanguage);

                Session["LabelsName"] = lableNameRepository.GetAllLabelsNames();

                var sysLanguageRepository = new SystemLanguageRepository(branchModel.BranchAppConnection, CurrentLanguage);

                Session["CurentSysLanguage"] = sysLanguageRepository.GetLanguageBySymbol(user.Lang);

                // Only notifications are loaded here; smart request types are not fetched on this
                // path.
                try
                {
                    var workFlowNotificationsTask = _apiWFService.GetWorkFlowNotifications();

                    await Task.WhenAll(workFlowNotificationsTask);

                    Session["WorkFlowNotifications"] = workFlowNotificationsTask.Result?.Response ?? new WorkFlowNotificationModel();
                }
                catch (Exception)
                {
                    Session["WorkFlowNotifications"] = new WorkFlowNotificationModel();
                }

                var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
                Session["AppVersion"] = lookupRepository.GetUpdateNumberConfigurationUpdate();

                return true;
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(string.Format("Error on Check Login :  with user name {0} ", e, loginUser.UserName), LogInterface.LogCategory.Critical);
                return false;
            }
        }

        /// <summary>
        /// Called for a user name on a chosen branch. It returns the full SecurityUserModel only
        /// when the SecurityUserDescription parameter is exactly "true"; otherwise it returns an
        /// object that carries just IsVerificationLevelAtLogin. Unknown users, and branchId 0 or
        /// less, get an empty model.
        /// </summary>
        public ActionResult GetNameByUserName(string username, int branchId)
        {
            if (branchId > 0)
            {
                var securityUserMess = new SecurityUserModel();

                var clientRepository = new ErpClientRepository(AppConnectionString);

                var branchModel = clientRepository.GetBranchByCode(branchId);

                ConfigParameterRepository configReo = new ConfigParameterRepository(branchModel.BranchAppConnection, CurrentLanguage);

                string securityUserDescription = configReo.GetById("SecurityUserDescription").ConfigValue;

                string verificationLevelAtLogin = configReo.GetById("VerificationLevelAtLogin").ConfigValue;

                SecurityRepository securityRepository = new SecurityRepository(branchModel.BranchAppConnection, CurrentLanguage);
                SecurityUserModel securityUser = securityRepository.GetUserByUserName(username);

                if (securityUser == null)
                {
                    return Json(new SecurityUserModel());
                }

                securityUser.IsVerificationLevelAtLogin = verificationLevelAtLogin;
                securityUserMess.IsVerificationLevelAtLogin = verificationLevelAtLogin;

                GetAppSettings(branchModel);

                try
                {
                    // Only for one fixed user name, compared upper-cased. It checks that a
                    // reporting engine assembly exists at a fixed path with a fixed file version,
                    // and that a licensed Recruitment module has its client API registered. Either
                    // problem sets securityUser.Message, the Recruitment one replacing the first,
                    // and any exception here is ignored.
                    if (username.ToUpper() == "DALTATO")
                    {
                        string crystalPath = @"C:\\Program Files (x86)\\SAP BusinessObjects\\Crystal Reports for .NET Framework 4.0\\Common\\SAP BusinessObjects Enterprise XI 4.0\\win64_x64\\dotnet";

                        System.Diagnostics.FileVersionInfo myFileVersionInfo = null;

                        if (Directory.Exists(crystalPath))
                        {
                            myFileVersionInfo =
                            System.Diagnostics.FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(crystalPath, @"CrystalDecisions.CrystalReports.Engine.dll"));
                        }

                        // The order of the || tests matters: myFileVersionInfo stays null when the
                        // folder is missing, and the version test runs only when both folder and
                        // file exist.
                        if (!Directory.Exists(crystalPath)
                            || !System.IO.File.Exists(Path.Combine(crystalPath, "CrystalDecisions.CrystalReports.Engine.dll"))
                            || myFileVersionInfo.FileVersion != "13.0.32.4286")
                        {
                            securityUser.Message = ValidationMessageRes.InstailCrystalReport;
                            securityUser.ShowURLSetup = true;
                        }

                        var recModule = new AppModuleRepository(branchModel.BranchAppConnection, CurrentLanguage).GetById(
                            (int)AppModule.Recruitment);
                        bool recApiIsExist = clientRepository.GetClientApisIsExist(branchModel.ClientCode,
                            (int)ClientApis.Recruitment);

                        if (recModule.IsLicensed && !recApiIsExist)
                        {
                            securityUser.Message = ValidationMessageRes.MsgShouldSetupRecruitmentApi;
                        }
                    }
                }
                catch (Exception)
                { }

                // The string comparison is exact, so "True" or "TRUE" in the parameter also yields
                // the reduced object.
                if (securityUserDescription != "true")
                {
                    return Json(securityUserMess ?? new SecurityUserModel());
                }
                return Json(securityUser ?? new SecurityUserModel());
            }

            return Json(new SecurityUserModel());
        }

        /// <summary>
        /// Runs the branch probe and returns (false, message) on failure or (true, "") otherwise;
        /// UpdateAuditingBranch runs either way. A branchId of 0 or less returns success without
        /// any check.
        /// </summary>
        public ActionResult CheckBranchConnection(int branchId)
        {
            if (branchId > 0)
            {
                var clientRepository = new ErpClientRepository(AppConnectionString);

                var branchModel = clientRepository.GetBranchByCode(branchId);
                string Message;
                bool result = CheckConnectionStringValid(branchModel, out Message);

                clientRepository.UpdateAuditingBranch(branchId);

                if (!result)
                {
                    return Json(new TupleResult<bool, string>(false, Message));
                }

                return Json(new TupleResult<bool, string>(true, string.Empty));
            }
            return Json(new TupleResult<bool, string>(true, string.Empty));
        }

        #region Helper
        /// <summary>
        /// Uses the branch logo only when the LoginPage app setting is "true" in any case, with the
        /// "" prefix turning null into empty, and when the file exists on disk; otherwise it uses
        /// the default logo.
        /// </summary>
        public ActionResult LoadHeaderLogo(int branchId)
        {
            var defaultLogo = Url.Content("~/assets/images/Log.png");

            if (branchId > 0)
            {
                var clientRepository = new ErpClientRepository(AppConnectionString);
                var selectedBranch = clientRepository.GetBranchByCode(branchId);

                if (("" + selectedBranch.GetAppSettingByKey(ClientKeySetting.LoginPage)).ToLower() == "true" &&
                       !string.IsNullOrEmpty(selectedBranch.BranchLogo))
                {
                    var logoFile = Url.Content(selectedBranch.BranchLogo);
                    if (System.IO.File.Exists(Server.MapPath(logoFile)))
                        return PartialView("_LogoDiv", logoFile);
                }
            }
            return PartialView("_LogoDiv", defaultLogo);
        }

        /// <summary>
        /// Passes "footer" as the partial's model when LoginPage is true, else an empty string.
        /// </summary>
        public ActionResult LoadFooterLogo(int branchId)
        {
            if (branchId > 0)
            {
                var clientRepository = new ErpClientRepository(AppConnectionString);
                var selectedBranch = clientRepository.GetBranchByCode(branchId);
                var logo = ("" + selectedBranch.GetAppSettingByKey(ClientKeySetting.LoginPage)).ToLower() == "true" ? "footer" : string.Empty;

                return PartialView("_LogoDiv", logo);
            }

            return PartialView("_LogoDiv", string.Empty);
        }
        /// <summary>
        /// Reads the background event and builds its URL as
        /// ~/_DC/BackgroundEventFils/&lt;Code&gt;/&lt;FileName&gt;; Code 3 and "a.jpg" give
        /// "~/_DC/BackgroundEventFils/3/a.jpg" before Url.Content. The event is dereferenced
        /// directly, so callers test the repository result first. The parameter shadows the
        /// inherited AppConnectionString.
        /// </summary>
        public BackgroundEventModel BackgroundImage(string AppConnectionString)
        {
            string folderPath = "~/_DC";
            BackgroundEventRepository backgroundEventRepository = new BackgroundEventRepository(AppConnectionString, CurrentLanguage);
            var backgroundEvent = backgroundEventRepository.GetBackgroundImage(AppConnectionString);
            var imagePath = folderPath + "/BackgroundEventFils/" + backgroundEvent.Code.ToString() + "/" + backgroundEvent.FileName;

            if (imagePath != null)
                backgroundEvent.PathFile = Url.Content(imagePath);

            return backgroundEvent;
        }

        /// <summary>
        /// Same data as ForgotPassword, for the view of this action's name: a background from the
        /// event when one exists and File.Exists accepts PathFile, otherwise a random built-in
        /// image, plus the client's branch list.
        /// </summary>
        [HttpGet]
        public ActionResult ForgotPasswordVuexy()
        {
            var loginModel = new LoggedUser();
            BackgroundEventRepository backgroundEventRepository = new BackgroundEventRepository(AppConnectionString, CurrentLanguage);
            var backgroundEvent = new BackgroundEventModel();
            string backgroundImage;

            if (backgroundEventRepository.GetBackgroundImage(AppConnectionString) != null)
            {
                backgroundEvent = BackgroundImage(AppConnectionString);
                backgroundImage = backgroundEvent.PathFile;

                if (!System.IO.File.Exists(backgroundEvent.PathFile))
                {
                    backgroundImage = SetRandomBackgroundImage();
                }
            }
            else
            {
                backgroundImage = SetRandomBackgroundImage();
            }
            ViewBag.LoginBackgroundImage = backgroundImage;

            ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
            ViewBag.Branches = clientRepository.GetBranchListByClientCode(ClientCode);

            return View();
        }

        /// <summary>
        /// The URL from BackgroundImage is passed to File.Exists as is; when that test fails,
        /// SetRandomBackgroundImage supplies the background.
        /// </summary>
        [HttpGet]
        public ActionResult ForgotPassword()
        {
            var loginModel = new LoggedUser();
            ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
            BackgroundEventRepository backgroundEventRepository = new BackgroundEventRepository(AppConnectionString, CurrentLanguage);
            var backgroundEvent = new BackgroundEventModel();
            var backgroundImage = "";

            if (backgroundEventRepository.GetBackgroundImage(AppConnectionString) != null)
            {
                backgroundEvent = BackgroundImage(AppConnectionString);
                backgroundImage = backgroundEvent.PathFile;

                if (!System.IO.File.Exists(backgroundEvent.PathFile))
                {
                    backgroundImage = SetRandomBackgroundImage();
                }
            }
            else
            {
                backgroundImage = SetRandomBackgroundImage();
            }
            ViewBag.LoginBackgroundImage = backgroundImage;
            ViewBag.Branches = clientRepository.GetBranchListByClientCode(ClientCode);
            return View();
        }

        /// <summary>
        /// First step of password recovery. Inputs are checked in the order branch, user name,
        /// email; the branch must then exist and be visible, and IsUserNameAndEmailValid must
        /// accept the pair. A recovery record with a verification code is saved, and the
        /// ForgotPassword template is rendered and mailed. The reply (true, message, user code,
        /// record id) gives the client the record id it passes to CheckVercationCode and
        /// EncryptUrl.
        /// </summary>
        [HttpPost]
        public ActionResult ForgotPassword(string username,string email, int branchId)
        {
            try
            {
                if (branchId <= 0)
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

                if (string.IsNullOrEmpty(username))
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgUserNameRequired));

                if (string.IsNullOrEmpty(email))
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgEmailRequired));

                var clientRepository = new ErpClientRepository(AppConnectionString);
                var selectedBranch = clientRepository.GetBranchByCode(branchId);

                if (selectedBranch == null || selectedBranch.IsVisible == false)
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

                var securityRepository = new SecurityRepository(selectedBranch.BranchAppConnection, CurrentLanguage);

                string Message;
                var securityUser = new SecurityUserModel();
                bool result = securityRepository.IsUserNameAndEmailValid(username, email, out Message, out securityUser);
                if (!result) 
                    return Json(new TupleResult<bool, string>(false,Message));

                // CreationDate is stored in UTC, while ChangeForgotPassword later compares
                // ChangeValidUntilDate with local DateTime.Now.
                var securityUserForgotPassword = new SecurityUserForgotPasswordModel()
                {
                    VercationCode = securityRepository.GetVercationCode(),
                    SecurityUserCode = securityUser.SecurityUserCode.GetValueOrDefault(),
                    UserName = username,
                    CreationDate = DateTime.UtcNow                 
                };
                int foregetPasswordId = securityRepository.AddUserForgotPassword(securityUserForgotPassword);

                // Mail is sent only when the insert returned a positive id; a zero id and a failed
                // send both give the unable-to-send message.
                if (foregetPasswordId > 0)
                {
                    var emailTemplate = new EmailTemplateRepository(selectedBranch.BranchAppConnection, CurrentLanguage).GetEmailTemplate((int)SecurityUserEmailTemplate.ForgotPassword);

                    var toMailingList = GetToMailingByEmail(email, username);
                    var body = GetEmailBodyFields(securityUserForgotPassword, emailTemplate);


                    if (SendMailWithEmbeddedImagesAsync(
                            selectedBranch.BranchAppConnection,
                            toMailingList,
                            null,
                            attachments: null,
                            subject: emailTemplate.Subject,
                            body: body,
                            attachmentFolder: Server.MapPath(selectedBranch.EmailFilesFolder ?? ""),
                            requestType: "ForgotPassword",
                            requestID: foregetPasswordId,
                            mailType: (byte)RequestMailType.OpenRequest,
                            companyCode: null,
                            true))
                    {
                        return Json(new TupleResult<bool, string, int, int>(true, ValidationMessageRes.VerificationCodeHasBeenSentYourEmailMsg, securityUser.SecurityUserCode.GetValueOrDefault(), foregetPasswordId));
                    }
                }
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.UnableSendVerificationCodeYourEmailMSg));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "Forgot Password");
            }
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Renders the template body with the user name and code through RazorParse and writes the
        /// result back into emailTemplate.Body, so the passed template object is changed.
        /// </summary>
        string GetEmailBodyFields(SecurityUserForgotPasswordModel securityUserForgotPassword, EmailTemplateModel emailTemplate)
        {
            ForgotPasswordFields model = new ForgotPasswordFields
            {
                UserName = securityUserForgotPassword.UserName,
                VercationCode = securityUserForgotPassword.VercationCode.ToString(),
            };
            emailTemplate.Body = Helper.ExtentionMethods.RazorParse(emailTemplate.Body, model);
            return emailTemplate.Body;
        }

        /// <summary>
        /// Second step. A code of 0 or less, a branchId of 0 or less, or a missing branch is
        /// rejected up front. When the repository matches the code to the record,
        /// UpdateSecurityUserForgotPassword updates that record before success is returned.
        /// </summary>
        [HttpPost]
        public ActionResult CheckVercationCode(int vercationCode, int branchId,int forgotPasswordId)
        {
            if(vercationCode <= 0)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.InvalidVerificationCodeMsg), JsonRequestBehavior.AllowGet);
            if (branchId <= 0)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag), JsonRequestBehavior.AllowGet);
            try
            {
                var clientRepository = new ErpClientRepository(AppConnectionString);
                var selectedBranch = clientRepository.GetBranchByCode(branchId);

                if (selectedBranch == null)
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag), JsonRequestBehavior.AllowGet);

                var securityRepository = new SecurityRepository(selectedBranch.BranchAppConnection, CurrentLanguage);

                var result = securityRepository.CheckVercationCode(vercationCode, forgotPasswordId);
                if (result)
                {
                    securityRepository.UpdateSecurityUserForgotPassword(forgotPasswordId);
                    return Json(new TupleResult<bool, string>(true, ValidationMessageRes.VerificationCodeSuccessfulMsg), JsonRequestBehavior.AllowGet); 
                }
                else
                    return Json(new TupleResult<bool, string>(false, ValidationMessageRes.InvalidVerificationCodeMsg), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Critical, "Check Vercation Code");
            }
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Third step: builds the ChangeForgotPassword link with both ids encrypted and then
        /// URL-encoded into strForgotPasswordId and strBranchId. ChangeForgotPassword reverses this
        /// with UrlDecode and then DecryptUrl.
        /// </summary>
        [HttpPost]
        public ActionResult EncryptUrl(int branchId, int forgotPasswordId)
        {
            string encryptedBranchId = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(branchId.ToString()));
            string encryptedForgotPasswordId = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(forgotPasswordId.ToString()));
            string url = Url.Action("ChangeForgotPassword", "login", new { strForgotPasswordId = "" }) + "?strForgotPasswordId=" + encryptedForgotPasswordId + "&strBranchId=" + encryptedBranchId;
            return Json(new TupleResult<string>(url), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fourth step. It decrypts the ids, and Convert.ToInt32 throws on non-numeric results. It
        /// checks the branch and the record, and sends the user back to login when
        /// CheckChangeValidUntilDate fails.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult ChangeForgotPassword(string strForgotPasswordId, string strBranchId)
        {
            int forgotPasswordId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strForgotPasswordId)));
            int branchId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strBranchId)));

            if (branchId <= 0)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

            var clientRepository = new ErpClientRepository(AppConnectionString);
            var selectedBranch = clientRepository.GetBranchByCode(branchId);

            if (selectedBranch == null || selectedBranch.IsVisible == false)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

            var securityRepository = new SecurityRepository(selectedBranch.BranchAppConnection, CurrentLanguage);

            var securityUserForgotPassword = securityRepository.GetForgotPasswordById(forgotPasswordId);
            if (securityUserForgotPassword == null)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));

            bool result = securityRepository.CheckChangeValidUntilDate(securityUserForgotPassword.ForgotPasswordId);
            if(!result) return RedirectToAction("Index", "Login");

            var securityUser = securityRepository.GetUserByCode(securityUserForgotPassword.SecurityUserCode);
            var passwordPolicy = securityRepository.GetPasswordPolicyForSecurityUsers(securityUser.UserName);
            ViewBag.PasswordPolicy = passwordPolicy;

            // Remaining time is ChangeValidUntilDate minus local now, shown as mm:ss, so 90
            // seconds gives "01:30"; the format has no hours part. No time left means a redirect
            // to login.
            var timeLeft = securityUserForgotPassword.ChangeValidUntilDate.Value - DateTime.Now;
            if (timeLeft.TotalSeconds > 0)
                ViewBag.ChangeValidUntilDate = timeLeft.ToString(@"mm\:ss");
            else
                return RedirectToAction("Index", "Login");

            // Password rule values come from the branch's config parameters and go to the view
            // with the record id, branch id and user name that the POST needs.
            var loginUser = new ForgetPasswordModel();
            ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(selectedBranch.BranchAppConnection, CurrentLanguage);
            loginUser.PasswordCount = Convert.ToInt32(configParameterRepository.GetById("SecurityPasswordCount").ConfigValue);
            loginUser.PasswordCharacters = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordCharacters").ConfigValue);
            loginUser.PasswordSymbols = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordSymbols").ConfigValue);
            loginUser.PasswordNumber = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordNumber").ConfigValue);

            loginUser.ForgotPasswordId = forgotPasswordId;
            loginUser.BranchId = branchId;
            loginUser.UserName = securityUser.UserName;

            return View(loginUser);
        }

        /// <summary>
        /// Same steps as ChangeForgotPassword GET; View(loginUser) resolves by action name, so this
        /// renders the ChangeForgotPasswordVuexy view.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult ChangeForgotPasswordVuexy(string strForgotPasswordId, string strBranchId)
        {
            int forgotPasswordId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strForgotPasswordId)));
            int branchId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strBranchId)));

            if (branchId <= 0)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

            var clientRepository = new ErpClientRepository(AppConnectionString);
            var selectedBranch = clientRepository.GetBranchByCode(branchId);

            if (selectedBranch == null || selectedBranch.IsVisible == false)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.PlaseSelectBranchMag));

            var securityRepository = new SecurityRepository(selectedBranch.BranchAppConnection, CurrentLanguage);

            var securityUserForgotPassword = securityRepository.GetForgotPasswordById(forgotPasswordId);
            if (securityUserForgotPassword == null)
                return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));

            bool result = securityRepository.CheckChangeValidUntilDate(securityUserForgotPassword.ForgotPasswordId);
            if (!result) return RedirectToAction("Index", "Login");

            var securityUser = securityRepository.GetUserByCode(securityUserForgotPassword.SecurityUserCode);
            var passwordPolicy = securityRepository.GetPasswordPolicyForSecurityUsers(securityUser.UserName);
            ViewBag.PasswordPolicy = passwordPolicy;

            var timeLeft = securityUserForgotPassword.ChangeValidUntilDate.Value - DateTime.Now;
            if (timeLeft.TotalSeconds > 0)
                ViewBag.ChangeValidUntilDate = timeLeft.ToString(@"mm\:ss");
            else
                return RedirectToAction("Index", "Login");

            var loginUser = new ForgetPasswordModel();
            ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(selectedBranch.BranchAppConnection, CurrentLanguage);
            loginUser.PasswordCount = Convert.ToInt32(configParameterRepository.GetById("SecurityPasswordCount").ConfigValue);
            loginUser.PasswordCharacters = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordCharacters").ConfigValue);
            loginUser.PasswordSymbols = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordSymbols").ConfigValue);
            loginUser.PasswordNumber = Convert.ToBoolean(configParameterRepository.GetById("SecurityPasswordNumber").ConfigValue);

            loginUser.ForgotPasswordId = forgotPasswordId;
            loginUser.BranchId = branchId;
            loginUser.UserName = securityUser.UserName;

            return View(loginUser);
        }

        /// <summary>
        /// Last step. The validity window is checked again on submit, so a form posted after expiry
        /// gets the timeout message and the login URL. The blocked-password test and the
        /// CheckValidUpdatePassword and ChangePassword code mappings match ChangeDefaultPassword,
        /// but all run against the branch's connection.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult ChangeForgotPassword(ForgetPasswordModel loginUser)
        {
            if (!ModelState.IsValid)
            {
                return Json(new TupleResult<bool, string>(false, GetModelError()));
            }
            try
            {
                bool result = false;
                string MessagePassword;

                var clientRepository = new ErpClientRepository(AppConnectionString);
                var selectedBranch = clientRepository.GetBranchByCode(loginUser.BranchId);

                var securityRepository = new SecurityRepository(selectedBranch.BranchAppConnection, CurrentLanguage);

                bool changeResult = securityRepository.CheckChangeValidUntilDate(loginUser.ForgotPasswordId);
                if (!changeResult)
                {
                    return Json(new TupleResult<bool, string, string>(false, ValidationMessageRes.PasswordChangeTimeoutMsg, Url.Action("Index", "Login")), JsonRequestBehavior.AllowGet);
                }

                // The blocked list here comes from the selected branch's database instead of
                // ConnectionString.
                var blockedPasswordList = DapperDataLayer.Query<string>(selectedBranch.BranchAppConnection, "select password from BlockedPassword", null).ToList();
                if (blockedPasswordList != null && blockedPasswordList.Count > 0)
                {
                    foreach (var item in blockedPasswordList)
                    {
                        if (loginUser.Password.Contains(item))
                            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.MsgPasswordIsBlock));
                    }
                }

                int securityUserCode;                

                var isValid = securityRepository.CheckValidUpdatePassword(loginUser, out securityUserCode);
                if (isValid > 0)
                {
                    var changePasswordModel = new ChangePasswordModel
                    {
                        SecurityUserCode = securityUserCode,
                        UserName = loginUser.UserName,                        
                        Password = loginUser.Password,
                        ConfirmPassword = loginUser.ConfirmPassword
                    };

                    SecurityUserModel oldSecurityUser = null;

                    SecurityUserRepository securityUserRepository = new SecurityUserRepository(selectedBranch.BranchAppConnection, CurrentLanguage);
                    // The stored password becomes OldPassword, since recovery has no typed old
                    // password. ChangePassword also gets an extra true argument that the
                    // default-password change does not pass.
                    oldSecurityUser = securityUserRepository.GetById((int)securityUserCode);
                    changePasswordModel.OldPassword = oldSecurityUser.Password;

                    int passwordCount;
                    securityRepository.ChangePassword(changePasswordModel, AppConnectionString, out passwordCount,true);

                    if (securityRepository.OperationResult > 0)
                    {
                        result = true;
                        MessagePassword = ValidationMessageRes.PasswordSuccessfullyResetMsg;

                        SecurityUserModel securityUser = securityUserRepository.GetById(securityUserCode);

                        // Unlike ChangeDefaultPassword, the old record is always read here, and
                        // the audit uses the branch's application and log connections.
                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogForgotPasswordSave(securityUser, oldSecurityUser, selectedBranch.BranchAppConnection, selectedBranch.BranchLogConnection);
                        }

                        securityUser.AppConnectionString = AppConnectionString;
                        securityUserRepository.UpdateUserToAllBranches(securityUser, ClientCode, loginUser.BranchId);
                    }
                    else
                    {
                        switch (securityRepository.OperationResult)
                        {
                            case -1:
                                MessagePassword = ValidationMessageRes.MsgOldPasswordIsInvalid;
                                break;
                            case -2:
                                MessagePassword = ValidationMessageRes.MsgOldPasswordMustNotMatchPassword;
                                break;
                            case -3:
                                MessagePassword = SecurityUserRes.MsgPasswordNumber;
                                break;                            
                            case -4:
                                MessagePassword = SecurityUserRes.MsgPasswordCharacters;
                                break;
                            case -5:
                                MessagePassword = SecurityUserRes.MsgPasswordSymbols;
                                break;
                            case -6:
                                MessagePassword = string.Format(SecurityUserRes.MsgPasswordCount, passwordCount);
                                break;
                            default:
                                MessagePassword = ValidationMessageRes.SaveFailed;
                                break;
                        }
                    }

                    return Json(new TupleResult<bool, string>(result, MessagePassword));

                }
                else
                {
                    switch (isValid)
                    {
                        case -1:
                            MessagePassword = SecurityUserRes.MsgUserNotRelatedToEmployee;
                            break;
                        case -2:
                            MessagePassword = SecurityUserRes.MsgBirthDateNotCorrect;
                            break;
                        case -3:
                            MessagePassword = SecurityUserRes.MsgHiringDateNotCorrect;
                            break;
                        case -4:
                            MessagePassword = SecurityUserRes.MsgIdNumberNotCorrect;
                            break;
                        case -5:
                            MessagePassword = SecurityUserRes.MsgYearOfBirthNotCorrect;
                            break;
                        case -6:
                            MessagePassword = SecurityUserRes.MsgPassportNumberNotCorrect;
                            break;
                        case -7:
                            MessagePassword = SecurityUserRes.MsgErrorInID;
                            break;
                        default:
                            MessagePassword = ValidationMessageRes.GeneralError;
                            break;
                    }

                    return Json(new TupleResult<bool, string>(false, MessagePassword));
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Critical, "Save Forgot Password ");
            }
            return Json(new TupleResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Background audit like LogChangePasswordSave, but with the given branch connections and
        /// no random-password status handling. Both entities' Password fields are encrypted in
        /// place first, before UpdateUserToAllBranches receives the new one.
        /// </summary>
        private void LogForgotPasswordSave(SecurityUserModel newEntity, SecurityUserModel oldEntity, string connectionString, string loggingConnectionString)
        {
            newEntity.Password = BLL.Base.EncryptionManager.Encrypt(newEntity.Password);
            oldEntity.Password = BLL.Base.EncryptionManager.Encrypt(oldEntity.Password);
            
            var request = HttpContext.Request;
            int userCode = newEntity.SecurityUserCode.GetValueOrDefault();
           
            new Thread((t) =>
            {

                LoggingModel log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Forgot Password For Security User",
                    RemarksAr = "نسيت كلمة المرور للمستخدم ",
                    AuditType = AuditTypes.Update
                };

                LogAsync(request, userCode, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();

        }
        #endregion
        #region Login&Vuexy 
        /// <summary>
        /// Variant of GET Index. It uses a random built-in background when there is no event or
        /// File.Exists rejects the event's path, and it does not redirect when CurrentUser is set.
        /// The branch preselection, client redirects and Windows user prefill match Index.
        /// </summary>
        [HttpGet]
        public ActionResult IndexOld(string redirectURL = "")
        {
            var loginModel = new LoggedUser { RedirectURL = redirectURL };

            if (!string.IsNullOrEmpty(redirectURL))
            {
                Uri uri = new Uri(redirectURL);

                var branchId = HttpUtility.ParseQueryString(uri.Query).Get("branchId");

                if (!string.IsNullOrEmpty(branchId))
                {
                    var encryptBranchId = EncryptionManager.DecryptUrl(branchId);

                    loginModel.SelectedBranchId = Convert.ToInt32(encryptBranchId);
                }
            }

            ViewBag.IsAuthenticated = false;

            if (CheckConnectionStringValid() && DbNameValid())
            {
                ErpClientRepository clientRepository = new ErpClientRepository(AppConnectionString);
                loginModel.Client = clientRepository.GetClientByCode(ClientCode, true);
                BackgroundEventRepository backgroundEventRepository = new BackgroundEventRepository(AppConnectionString, CurrentLanguage);
                BackgroundEventModel backgroundEvent = new BackgroundEventModel();

                if (backgroundEventRepository.GetBackgroundImage(AppConnectionString) != null)
                {
                    backgroundEvent = BackgroundImage(AppConnectionString);
                    loginModel.Client.LoginBackgroundImage = backgroundEvent.PathFile;

                    if (!System.IO.File.Exists(backgroundEvent.PathFile))
                    {
                        loginModel.Client.LoginBackgroundImage = SetRandomBackgroundImage();
                    }
                }
                else
                {
                    loginModel.Client.LoginBackgroundImage = SetRandomBackgroundImage();
                }
                if (loginModel.Client.TransferToNewHost)
                    return RedirectToAction("TempView");

                if (loginModel.Client?.Branches == null || loginModel.Client.Branches.Count == 0)
                    return RedirectToAction("Index", "Client");
            }

            if (HttpContext.User.Identity.IsAuthenticated)
            {
                ViewBag.IsAuthenticated = true;

                string userNameWin = User.Identity.Name.Contains(@"\") ? User.Identity.Name.Split('\\')[1] : User.Identity.Name;

                loginModel.UserName = userNameWin;
            }
            else
            {
                RemoveOnlineUserAndLog();
                FormsAuthentication.SignOut();
            }
            return View(loginModel);
        }


        /// <summary>
        /// Picks one of three built-in background GIFs; Next(3) returns 0, 1 or 2, and a new Random
        /// is created on each call.
        /// </summary>
        public string SetRandomBackgroundImage()
        {
            // List of string  
            List<string> images = new List<string>()
                {
                    "/assets/images/Login/hrBak1.gif",
                    "/assets/images/Login/hrBak2.gif",
                    "/assets/images/Login/hrBak3.gif"

                };

            // Creating Random Class instance  
            Random generateRandom = new Random();
            // Getting random index using Next method  
            int generateRandomIndex = generateRandom.Next(images.Count);
            // Getting random image using particular index  
            var image = images[generateRandomIndex];
            return image;
        }

        #endregion


    }
}
