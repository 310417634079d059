/*
 * Logs in foreign users of online recruitment against a selected branch, which
 * CommonHelper.CurrentForeignerSelectedBranch holds and FillForeignerBranch sets from an encrypted
 * branch ID. CheckLogin authenticates against that branch's connection and stores the user in
 * Session["ForeignerLoggedUser"]. After a valid login, the post action sets the forms cookie and
 * checks the OnlineRec license. If the Rec_ShowTermsAndConditions setting is true, it also
 * requires terms approval, which the TermsAndConditions post records. SignOut clears the session
 * and sends the user back to the login page of the same branch.
 */
namespace ERPWeb.Controllers
{
    using System;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using System.Web.Security;
    using BLL.Base;
    using BLL.Common;
    using ERPWeb.Helper;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Common;
    using Models.DALTATOWebClients;
    using DALTATOWebClients;
    using System.Configuration;

    /// <summary>
    /// Defines login controller
    /// </summary>
    public class ForeignerLoginController : BaseForeignerController
    {
        #region Actions
        #region index
        /// <summary>
        /// Displays user login
        /// </summary>
        /// <returns>user login view</returns>
        [Audit]
        public ActionResult Index(string branch)
        {
            // A branch from the query string is applied only when none is selected yet; an
            // existing selection is kept.
            if(!string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
            {
                FillForeignerBranch(branch);
            }
            // Any forms cookie is cleared each time the login page is displayed.
            FormsAuthentication.SignOut();
            return View();
        }

        /// <summary>
        /// Authenticate login credentials and direct user to needed page
        /// </summary>
        /// <param name="loginUser">user login data to authenticate</param>
        /// <returns>Json object for success/fail in authenticating user data</returns>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult Index(ForeignerLoggedUser loginUser, string branch)
        {
            // An invalid model returns the login view, while every other outcome below returns
            // JSON.
            if (!ModelState.IsValid)
                return View(loginUser);

            bool isValidUser = false;

            // The branch is found in one of three ways: an existing selection, the branch
            // parameter, or trying each branch of the configured client until the credentials
            // match.
            if (CommonHelper.CurrentForeignerSelectedBranch != null)
            {
                if (CheckLogin(loginUser))
                {
                    isValidUser = true;
                }
            }
            else if (!string.IsNullOrEmpty(branch))
            {
                FillForeignerBranch(branch);
                if (CheckLogin(loginUser))
                {
                    isValidUser = true;
                }
            }
            else
            {
                ErpClientRepository erpClientRepository = new ErpClientRepository(CommonHelper.AppConnectionString);
                string clientCode = Convert.ToString(ConfigurationManager.AppSettings["ClientCode"]);
                var branches = erpClientRepository.GetBranchListByClientCode(clientCode);
                // Each branch is selected before it is tried. After the loop the selection is the
                // matching branch, or the last branch tried if none matched. An exception for one
                // branch moves on to the next.
                foreach (var item in branches)
                {
                    try
                    {
                        string encBranch = EncryptionManagerNew.Encrypt(item.BranchId.ToString());
                        FillForeignerBranch(encBranch);
                        if (CheckLogin(loginUser))
                        {
                            isValidUser = true;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }

            if (isValidUser)
            {
                // The auth cookie is issued before the license and terms checks below.
                FormsAuthentication.SetAuthCookie(loginUser.Email, loginUser.RememberMe);

                if (!AppSettings.ModulesLicenses[SystemModules.OnlineRec])
                    return View(UnAuthorizedForeigner);

                // The setting's text is parsed with Convert.ToBoolean. When it is true and the
                // user has not approved, the client receives IsValidUser false with the approval
                // flag, while the session user stays set for the TermsAndConditions post.
                if (Convert.ToBoolean(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById("Rec_ShowTermsAndConditions").ConfigValue))
                {
                    bool isApproveTermsAndConditions = CheckIsApproveTermsAndConditions(loginUser);
                    if (!isApproveTermsAndConditions)
                    {
                        return Json(new { IsValidUser = false, isApproveTermsAndConditions });
                    }
                }

                // Unity components are registered with the selected branch's connection only after
                // every check has passed.
                UnityConfig.RegisterComponents(CommonHelper.BranchAppConnection);

                return Json(new
                {
                    IsValidUser = true,
                    RedirectUrl = Url.Content(RouteConfig.DefaultForeignerRedirectPage)
                });
            }

            // Every failed login, including the case where no branch matched, gives this
            // invalid-credentials response.
            return Json(new { IsValidUser = false, Message = ValidationMessageRes.MsgInvalidUserNameOrPassword, NeedToVerifyEmail = true });
        }

        private bool CheckLogin(ForeignerLoggedUser loginUser)
        {
            try
            {
                // Credentials are checked against the selected branch's own connection; a null
                // user means they did not match.
                var user = new ForeignerUserRepository(CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection, CurrentLanguage).AuthenticateUser(loginUser.Email, loginUser.Password);
                if (user == null)
                    return false;

                // Users without a photo get the default anonymous image, so views always have a
                // picture path.
                if (string.IsNullOrEmpty(user.PersonalPhoto))
                {
                    user.PersonalPhoto = Url.Content("~/Content/anymnousImage.png");
                }

                Session["ForeignerLoggedUser"] = user;

                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged with the email and count as a failed login, which lets the
                // branch loop continue.
                LogInterface.LogCategory category = LogInterface.LogCategory.Error;
                LogInterface.WriteLog(String.Format("Error on Check Login : {0} with user name {1}", ex, loginUser.Email), category, "Online Rec", true);
                return false;
            }
        }
        #endregion

        #region SignOut
        /// <summary>
        /// Sign out currently logged in user
        /// </summary>
        /// <returns>Redirects to login page</returns>

        public ActionResult SignOut()
        {
            if (!AppSettings.ModulesLicenses[SystemModules.OnlineRec])
                return View(UnAuthorizedForeigner);

            if (CommonHelper.CurrentForeignerSelectedBranch == null)
                return View(UnAuthorizedForeigner);

            // The branch ID is taken from the session and re-encrypted before the session is
            // cleared, so the redirect returns to the same branch's login.
            string branch = EncryptionManagerNew.Encrypt(((BranchModel)HttpContext.Session["CurrentForeignerSelectedBranch"]).BranchId.ToString());
            Session.Clear();
            Session.Abandon();
            FormsAuthentication.SignOut();
            return RedirectToAction("Index", new { branch = branch});
        }

        #endregion

        #region RedirectToLogin
        /// <summary>
        /// Displays redirecttologin partial view
        /// </summary>
        /// <returns>redirect to login partial view</returns>

        public ActionResult RedirectToLogin()
        {
            ViewBag.IsAuthorized = false;
            return PartialView("_RedirectToLogin");
        }
        #endregion

        #region CheckIsApproveTermsAndConditions
        private bool CheckIsApproveTermsAndConditions(ForeignerLoggedUser loginUser)
        {
            // Approval is looked up by email through the controller's ConnectionString.
            return new ForeignerUserRepository(ConnectionString, CurrentLanguage).IsApproveTermsAndConditions(loginUser.Email);
        }
        #endregion

        #region TermsAndConditions

        [HttpGet]
        [AllowAnonymous]
        public ActionResult TermsAndConditions()
        {
            if (CommonHelper.CurrentForeignerSelectedBranch == null)
            {
                // No branch chosen yet: the client's first branch, as the log-in without a branch tries the client's branches.
                var firstBranch = new ErpClientRepository(CommonHelper.AppConnectionString).GetBranchListByClientCode(ClientCode)[0];
                FillForeignerBranch(EncryptionManagerNew.Encrypt(firstBranch.BranchId.ToString()));
            }
            // If no terms are stored, an empty model is used so the view still renders.
            var termAndCondition = new ForeignerUserRepository(ConnectionString, CurrentLanguage).GetTermAndCondition() ?? new TermAndConditionModel(); 
            // The view receives the connection string through ViewBag.
            ViewBag.AppConnection = ConnectionString;

            return View(termAndCondition);
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<ActionResult> TermsAndConditions(bool isApproveTermsAndConditions)
        {
            bool isValidUser = false;
            string urlString = null;

            // Update IsApproveTermsAndCondition to true if value of checkBox equal true in ForeignerUser Table
            try
            {
                // On approval, the user code comes from the session user set by CheckLogin. One or
                // more updated rows returns the redirect URL; zero rows returns IsValidUser false
                // with a null ReturnUrl.
                if (isApproveTermsAndConditions)
                {
                    //get ForeignerUserCode from Session
                    int foreignerUserCode = Convert.ToInt32(((ForeignerLoggedUser)Session["ForeignerLoggedUser"]).ForeignerUserCode);
                    int rowAffected = new ForeignerUserRepository(ConnectionString, CurrentLanguage).UpdateIsApproveTermsAndConditions(foreignerUserCode);
                    if (rowAffected>0)
                    {
                        return Json(new {IsValidUser =true, RedirectUrl = Url.Content(RouteConfig.DefaultForeignerRedirectPage)});
                    }
                    return Json(new { IsValidUser = isValidUser, ReturnUrl = urlString});
                }
                else
                {
                    // Declining removes the logged user from the session, so the user has to log
                    // in again.
                    Session["ForeignerLoggedUser"] = null;
                    return Json(new { IsValidUser = isValidUser , ReturnUrl = urlString });
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, for example the null reference thrown when no user is in the
                // session, and the client gets the general-error message.
                LogInterface.LogCategory category = LogInterface.LogCategory.Error;
                LogInterface.WriteLog(ex.ToString(), category, "Is First Login");
            }

            return Json(new { IsValidUser = false, Message = ValidationMessageRes.GeneralError });        
        }

        #endregion
        #endregion
    }
}
