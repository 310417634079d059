/*
 * Serves the employee self-service home area: the landing redirect, the profile page and its tabs,
 * the per-user settings (language, skin, authority, menu, location, password, image) and the Kendo
 * grid read endpoints behind those tabs. The employee being viewed is kept in TempData through
 * CurrentEmployeeCode and CurrentEmployeeGuide, so Index or MyProfile chooses it first and the
 * later partial-view and *_Read calls all read the same employee. User state lives in
 * Session["LoggedUser"]; the Change* actions rebuild part of it and write it back so later
 * requests see the change. Audit entries are written on background threads that get copies of
 * request data taken beforehand.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using Models.Base;
using Models.Base.Resources;
using Models.Attendance;
using Models.Common;
using Models.Common.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.AdminComm;
using ERPWeb.App_Start;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOWeb;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Models.WorkFlow.ApiDto;
using System.Threading.Tasks;
using ERPWeb.Areas.WorkFlow;
using DALTATO.Integration.Dto;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Derives from BaseController, which supplies CurrentUser, ConnectionString, CurrentLanguage,
    /// CheckAuthorization, LogAsync and the shared view names used throughout.
    /// </summary>
    public class HomeController : BaseController
    {
        /// <summary>
        /// Client for the workflow web API, injected through the constructor; it serves the
        /// profile, request types, vacation and permission types, tasks, employee guides and the
        /// blocked-word password check.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Employee whose data the profile tabs show, which can differ from the logged-in user when
        /// a manager opens a subordinate.
        /// </summary>
        int CurrentEmployeeCode
        {
            get
            {
                // Peek reads the TempData value without marking it for removal, so the chosen
                // employee survives across the many AJAX tab requests that follow one page load.
                Object employeeCode = TempData.Peek("CurrentEmployeeCode");
                // Fallback when nothing was stored: the logged-in user's own employee code, or 0
                // when the user has none.
                if (employeeCode == null) employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                return (int)employeeCode;
            }
            set { TempData["CurrentEmployeeCode"] = value; }
        }

        private string CurrentEmployeeGuide
        {
            get
            {
                // Same TempData pattern as CurrentEmployeeCode; when no value is stored it falls
                // back to the logged-in user's EmployeeGuide, which may itself be null or empty.
                String employeeGuide = TempData.Peek("CurrentEmployeeGuide") as String;
                if (employeeGuide == null) employeeGuide = CurrentUser.EmployeeGuide;
                return employeeGuide;
            }
            set { TempData["CurrentEmployeeGuide"] = value; }
        }

        /// <summary>
        /// True only while the viewed employee is the logged-in user's own record; every profile
        /// partial receives it through ViewBag.ShowMyEmployeeLink.
        /// </summary>
        private bool ShowMyEmployeeLink => CurrentEmployeeCode == CurrentUser.EmployeeCode.GetValueOrDefault();

        public HomeController(IApiWorkFlowService apiWFService) : base()
        {
            _apiWFService = apiWFService;
        }

        /// <summary>
        /// Landing action; it picks the employee to show and then sends the user to their default
        /// menu page, or to MyProfile when no usable default exists.
        /// </summary>
        [Audit]
        [HandleError]
        public ActionResult Index(int? empCode)
        {
            if (CurrentUser == null) return View(CommonHelper.LoginUrl);

            // Resets the viewed employee to the user's own record on each landing, so a
            // subordinate chosen earlier does not carry over.
            CurrentEmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

            SecurityRepository userRepo = new SecurityRepository(ConnectionString, CurrentLanguage);

            // With the terms-and-conditions setting on, a first-time login that is not using a
            // general password is signed out instead of shown the home page.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("ShowTermsAndConditions").ConfigValue) &&
                    userRepo.IsFirstLogin(CurrentUser.UserName) && CurrentUser.IsGeneralPassword == false)
            {
                return RedirectToAction("SignOut", "Login");
            }


            // A requested employee is accepted when it is the user's own code or appears in
            // UserEmployees; anything else returns the UnAuthorized view without changing
            // CurrentEmployeeCode.
            if (empCode.HasValue)
            {
                if (empCode.GetValueOrDefault() != CurrentUser.EmployeeCode.GetValueOrDefault() && !CurrentUser.UserEmployees.Contains(empCode.GetValueOrDefault()))
                    return View(UnAuthorized);
                CurrentEmployeeCode = empCode.GetValueOrDefault();
            }

            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);

            ViewBag.EventDate = currentDateTime;

            ViewBag.IsMobileDevice = this.Request.Browser.IsMobileDevice;

            ViewBag.EmpCode = CurrentEmployeeCode;

            int? userDefaultMenuCode = CurrentUser.DefaultMenuCode;
            // Main menu 9 with no personal default gets the fixed default menu 132.
            if (CurrentUser.MainMenuCode == 9 && !userDefaultMenuCode.HasValue)
            {
                userDefaultMenuCode = 132;
            }

            if (userDefaultMenuCode.HasValue)
            {
                SystemMenuModel systemMenuModel = userRepo.GetSystemMenu(userDefaultMenuCode.GetValueOrDefault());

                // ControllerName is split on '/' with the first segment dropped: "/X" gives parts
                // ["", "X"] (controller X, no area), while "/A/X" gives ["", "A", "X"] (area A,
                // controller X).
                string[] url = systemMenuModel.ControllerName.Split('/');
                string controller = url.Length == 2 ? url[1] : url[2];
                string area = url.Length == 2 ? string.Empty : url[1];

                // The default page is used only if the user still holds the privilege for that
                // menu under the licensed modules.
                if (userRepo.CheckPrivilegeByMenuCode(CurrentUser.UserCode, systemMenuModel.SystemMenuCode, AppSettings.ModulesLicenses))
                {
                    // A default that points back into Home is followed only for MyProfile, so
                    // Index never redirects to itself; every other Home action drops through to
                    // the MyProfile redirect below.
                    if (controller != "Home" || systemMenuModel.ActionName == "MyProfile")
                    {
                        return RedirectToAction(systemMenuModel.ActionName, controller, new RouteValueDictionary(new { area = area }));
                    }
                }
            }
            return RedirectToAction("MyProfile");
        }

        #region Seach function

        /// <summary>
        /// Works out the attendance period that holds today from the day the period starts
        /// (startPeriod). If today comes before that start day, the period began last month, with
        /// the start day capped at the length of that month; otherwise it begins this month. Worked
        /// cases: start 25 on the 10th of March gives Feb 25 to Mar 24; start 31 on the 10th of
        /// March in a 28-day February gives Feb 28 to Mar 27; start 5 on the 10th gives the 5th of
        /// this month to the 4th of next. A start of 0 or less falls into the else branch, where
        /// the DateTime constructor throws ArgumentOutOfRangeException.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate, int startPeriod)
        {

            int intDay = Convert.ToInt32(DateTime.Now.Day);
            DateTime dtBeginDate;
            if (startPeriod > intDay)
            {

                // First day of the previous month; the next line moves forward to the start day,
                // capped at the length of that month.
                dtBeginDate = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).AddMonths(-1);
                dtBeginDate = dtBeginDate.AddDays(Math.Min(startPeriod, DateTime.DaysInMonth(dtBeginDate.Year, dtBeginDate.Month)) - 1);
                // End of the period is one day before the same day one month later.
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            else
            {
                // The else branch runs only when startPeriod is at most today's day number, so a
                // positive start day is always a valid day of the current month.
                dtBeginDate = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, startPeriod));
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            return dtBeginDate;
        }

        #endregion

        /// <summary>
        /// Change Language
        /// </summary>
        /// <param name="lang">Language</param>
        /// <returns></returns>
        public ActionResult ChangeLanguage(string lang)
        {
            // An empty or null language leaves the stored setting alone but still sends the user
            // back to the referring page.
            if (!string.IsNullOrEmpty(lang))
            {
                SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);

                // Saves the new language for the user; the session copy is updated only when
                // OperationResult reports at least one affected row.
                securityRepository.ChangeLanguage(CurrentUser.UserCode, lang.Trim());

                if (securityRepository.OperationResult > 0)
                {
                    LoggedUser user = CurrentUser;
                    user.Lang = lang.Trim();
                    // The changed LoggedUser is written back to Session so later requests render
                    // in the new language.
                    Session["LoggedUser"] = user;
                    SystemLanguageRepository systemLanguageRepository = new SystemLanguageRepository(ConnectionString, CurrentLanguage);
                    // Also caches the language record looked up by its symbol, under the session
                    // key "CurentSysLanguage".
                    Session["CurentSysLanguage"] = systemLanguageRepository.GetLanguageBySymbol(user.Lang);
                }
            }

            // Sends the browser back to the page it came from through the Response directly; the
            // EmptyResult only completes the action, and without a referrer the reply is empty.
            if (Request.UrlReferrer != null) Response.Redirect(Request.UrlReferrer.ToString());
            return new EmptyResult();
        }

        public ActionResult ChangeSkin(string skin)
        {
            // Same flow as ChangeLanguage: persist the trimmed skin, and update the session user
            // only if the save reports success.
            if (!string.IsNullOrEmpty(skin))
            {
                SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);

                securityRepository.ChangeSkin(CurrentUser.UserCode, skin.Trim());

                if (securityRepository.OperationResult > 0)
                {
                    LoggedUser user = CurrentUser;
                    user.Skin = skin.Trim();
                    Session["LoggedUser"] = user;
                }
            }

            if (Request.UrlReferrer != null) Response.Redirect(Request.UrlReferrer.ToString());
            return new EmptyResult();
        }


        /// <summary>
        /// Switches the active authority. The requested code must appear among the user's
        /// authorities for the current location; otherwise the session is left unchanged. Both
        /// paths return the referrer URL so the client can reload.
        /// </summary>
        public ActionResult ChangeAuthority(int authorityCode)
        {
            LoggedUser user = CurrentUser;
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            if (!securityRepository.GetUserAuthoritiesByLocation(CurrentUser.UserCode, user.LocationCode.GetValueOrDefault()).Any(a => a.AuthorityCode == authorityCode))
                return Json(new { referrer = Request.UrlReferrer });
            // UserAuthorities is reloaded for the chosen authority code and stored together with
            // that code, keeping the two consistent in the session.
            user.UserAuthorities = securityRepository.GetUserAuthority(authorityCode);
            user.UserAuthorityCode = authorityCode;
            Session["LoggedUser"] = user;
            return Json(new { referrer = Request.UrlReferrer});
        }


        /// <summary>
        /// change main manu
        /// </summary>
        /// <param name="mainMenuCode">memCode</param>
        /// <returns></returns>
        public ActionResult ChangeMenu(int mainMenuCode)
        {
            // Switches the main menu and redirects to that menu's default page for this user,
            // falling back to MyProfile.
            SecurityRepository userRepo = new SecurityRepository(ConnectionString, CurrentLanguage);
            //dashboard is the user default page from the main page
            int? defaultMenuCode = userRepo.GetDefaultForParentMenuForUser(CurrentUser.UserCode, mainMenuCode);
            // The new main menu is set on the session user before any lookup, so it stays changed
            // even when the redirect falls back to MyProfile.
            CurrentUser.MainMenuCode = mainMenuCode;
            if (mainMenuCode == 9 && (defaultMenuCode ?? 0) == 0) defaultMenuCode = 132; //ProjectList

            try
            {
                // A null or zero default means no default page, so the user lands on MyProfile.
                if ((defaultMenuCode ?? 0) > 0)
                {
                    SystemMenuModel systemMenuModel = userRepo.GetSystemMenu(defaultMenuCode.GetValueOrDefault());
                    // Same ControllerName split as in Index: two parts mean no area, three mean
                    // area then controller.
                    string[] url = systemMenuModel.ControllerName.Split('/');
                    string controller = url.Length == 2 ? url[1] : url[2];
                    string area = url.Length == 2 ? string.Empty : url[1];

                    // check if user have privileges to default menu page
                    if (userRepo.CheckPrivilegeByMenuCode(CurrentUser.UserCode, systemMenuModel.SystemMenuCode,
                                                          AppSettings.ModulesLicenses) && systemMenuModel.ActionName != null)
                    {
                        return RedirectToAction(systemMenuModel.ActionName, controller, new RouteValueDictionary(new { area = area }));
                    }
                }
            }
            catch
            {
            }
            // Reached when there is no default, the privilege check fails, the action name is
            // null, or the lookup above threw (the catch swallows the error).
            return RedirectToAction("MyProfile");
        }

        /// <summary>
        /// Switches the user's working location and rebuilds every location-dependent part of the
        /// session LoggedUser before writing it back once at the end.
        /// </summary>
        public ActionResult ChangeLocation(byte locationCode, bool isMain)
        {
            LoggedUser user = CurrentUser;
            user.LocationCode = locationCode;
            user.IsMainLocation = isMain;

            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            // Authority list and authorities are both reloaded for the new location; the active
            // authority becomes the first one found, or 0 when the location gives none.
            user.UserAuthorityLst = securityRepository.GetUserAuthorityLst(CurrentUser.UserCode, user.LocationCode);
            List<AuthorityM> authoritiesByLocation = securityRepository.GetUserAuthoritiesByLocation(CurrentUser.UserCode, locationCode);
            user.UserAuthorities = authoritiesByLocation;
            user.UserAuthorityCode = authoritiesByLocation?.FirstOrDefault()?.AuthorityCode ?? 0;

            AdminCommCommonRepository adminRepository = new AdminCommCommonRepository(ConnectionString, CurrentLanguage);
            // Kind codes 1 and 2 pick the two location authorities named in the trailing comments.
            user.CEOAuthorityCode = adminRepository.GetAuthorityByLocationAndKind(locationCode, 1);//Kind: CEO
            user.ACAuthorityCode = adminRepository.GetAuthorityByLocationAndKind(locationCode, 2);//Kind: Audit Committee

            SecurityUserSectionRepository sectionRepository = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            // Employees the user may view at this location; Index, MyProfile and AddUserImage
            // check requested employee codes against this list.
            user.UserEmployees = sectionRepository.GetEmployeesByUser(CurrentUser.UserCode, locationCode, DropDownTextKinds.EmployeeName).Select(p => p.EmployeeCode).ToList();
            user.UserEmployeesFullOption = sectionRepository.GetUserEmployeesFullOption(CurrentUser.UserCode, locationCode).ToList();
            // The full-option list also gets the user's own employee code, so
            // EmployeesPromotionView_Read treats the user's own record like one of their
            // employees.
            if (CurrentUser.EmployeeCode.HasValue)
            {
                user.UserEmployeesFullOption.Add(CurrentUser.EmployeeCode.GetValueOrDefault());
            }
            // Sections, departments and divisions are derived in that order, each from the
            // previous list, so the order of these three calls must be kept.
            user.UserSections = sectionRepository.GetSectionsByUser(CurrentUser.UserCode, locationCode).Select(p => p.SectionCode).ToList();
            user.UserDepartments = sectionRepository.GetDepartmentsByUserSections(user.UserSections);
            user.UserDivisions = sectionRepository.GetDivisionsByUserDepartments(user.UserDepartments);

            Session["LoggedUser"] = user;
            return Json(new { referrer = Request.UrlReferrer });

        }  

        [HttpPost]
        public ActionResult ChangeCompact(bool? Ischecked)
        {
            // Only an explicit true stores "compact"; false or a missing value stores an empty
            // string.
            Session["hover"] = Ischecked == true ? "compact" : "";
            var result = new { result = true, res = "2" };

            return Json(result);
        }

        #region Change password

        /// <summary>
        /// Change password
        /// </summary>
        /// <returns></returns>
        public ActionResult ChangePassword()
        {
            // Privilege 1002 guards the form; the POST uses a separate privilege, 1003.
            if (!CheckAuthorization(1002))
                return View(UnAuthorized);

            ChangePasswordModel model = new ChangePasswordModel { SecurityUserCode = CurrentUser.UserCode, UserName = CurrentUser.UserName };

            // The password rules (minimum count and whether letters, symbols and numbers are
            // required) come from configuration and go to the view with the model.
            model.PasswordCount = Convert.ToInt32(CommonHelper.GetConfigParameter("SecurityPasswordCount").ConfigValue);
            model.PasswordCharacters = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordCharacters").ConfigValue);
            model.PasswordSymbols = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordSymbols").ConfigValue);
            model.PasswordNumber = Convert.ToBoolean(CommonHelper.GetConfigParameter("SecurityPasswordNumber").ConfigValue);

            return View(model);
        }


        /// <summary>
        /// Change password
        /// </summary>
        /// <param name="loginuser">Login model</param>
        /// <returns>Return success validation </returns>
        [HttpPost]
        [ValidateHeaderAntiForgeryToken]
        public async Task<ActionResult> ChangePassword(ChangePasswordModel loginuser)
        {
            // Changes the password of the logged-in user only, whatever user the posted model
            // names, and then copies the updated user to all branches.
            if (!CheckAuthorization(1003))
                return View(UnAuthorized);
            try
            {
                // Blocked-word check through the workflow API; a successful call that returns
                // false rejects the password. If the API call itself fails, the change goes ahead.
                WebApiResponse<bool> response = await _apiWFService.CheckIsPasswordContainsBlockedWord(loginuser.Password);
                if (response.IsSucceded && !response.Response)
                {
                    return Json(new { result = false, message = ValidationMessageRes.MsgPasswordIsBlock });
                }
                bool resultb = false;
                string resulrs = string.Empty;
                SecurityRepository userRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                // SecurityUserCode is overwritten with the session user, so the posted value is
                // never used.
                loginuser.SecurityUserCode = CurrentUser.UserCode;

                //For Audit Model
                SecurityUserModel dbModelForAudit = null;
                // When auditing is on, the user record is read before the change so the log can
                // show old and new values.
                if (AppSettings.AuditingDataEnabled)
                {
                    SecurityUserRepository secUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    dbModelForAudit = secUserRepo.GetById(CurrentUser.UserCode);
                }

                // The repository reports its outcome through OperationResult; nPasswordCount
                // carries the length used in the -6 message.
                userRepository.ChangePassword(loginuser, AppConnectionString, out int nPasswordCount, false);

                // Positive means saved; the chain below turns each negative code into its message,
                // for example -6 with a count of 8 formats MsgPasswordCount with 8.
                if (userRepository.OperationResult > 0)
                {
                    resultb = true;
                    resulrs = ValidationMessageRes.SaveSuccess;


                    SecurityUserRepository userSecurityRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    // Fresh copy of the changed user; it is given the app connection string and
                    // pushed to every branch for the client code, passing the currently selected
                    // branch id.
                    SecurityUserModel userModel = userSecurityRepository.GetById(CurrentUser.UserCode);
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The audit entry gets its own fresh GetById result as the new entity and
                        // the snapshot taken before the change as the old one.
                        LogChangePasswordSave(userSecurityRepository.GetById(CurrentUser.UserCode), dbModelForAudit);
                    }


                    userModel.AppConnectionString = AppConnectionString;
                    userSecurityRepository.UpdateUserToAllBranches(userModel, ClientCode, CurrentUser.SelectedBranchId);
                }
                else if (userRepository.OperationResult == -1)
                    resulrs = ValidationMessageRes.MsgOldPasswordIsInvalid;
                else if (userRepository.OperationResult == -2)
                    resulrs = ValidationMessageRes.MsgOldPasswordMustNotMatchPassword;
                else if (userRepository.OperationResult == -3)
                    resulrs = SecurityUserRes.MsgPasswordNumber;
                else if (userRepository.OperationResult == -4)
                    resulrs = SecurityUserRes.MsgPasswordCharacters;
                else if (userRepository.OperationResult == -5)
                    resulrs = SecurityUserRes.MsgPasswordSymbols;
                else if (userRepository.OperationResult == -6)
                    resulrs = string.Format(SecurityUserRes.MsgPasswordCount, nPasswordCount);
                else resulrs = ValidationMessageRes.SaveFailed;

                return Json(new { result = resultb, message = resulrs });
            }
            catch (Exception exp)
            {
                // Any exception is logged under the Security category, and the client gets the
                // general error JSON below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Security, "Change Password", false);
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes the password-change audit entry on a background thread so the response does not
        /// wait for logging.
        /// </summary>
        private void LogChangePasswordSave(SecurityUserModel newEntity, SecurityUserModel oldEntity)
        {
            // Both Password values go through EncryptionManager.Encrypt before they are placed in
            // the log entry; this changes the two passed objects themselves.
            newEntity.Password = EncryptionManager.Encrypt(newEntity.Password);
            oldEntity.Password = EncryptionManager.Encrypt(oldEntity.Password);

            // for keeping connection alive
            HttpRequestBase request = HttpContext.Request;
            // Values from the controller are copied into locals on the request thread, so the
            // thread uses what was read while the request was still being handled.
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = this.LoggingConnectionString;
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart((t) =>
            {
                LoggingModel loggingModelMain = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Change Password For Security User",
                    RemarksAr = "تغير كلمة مرور المستخدم",
                    AuditType = AuditTypes.OtherData
                };

                List<LoggingModel> entities = new List<LoggingModel> {loggingModelMain};


                LogAsync(request, userCode, SystemMenus.ChangePassword, entities, connectionString, loggingConnectionString);
            });

            // IsBackground means the thread does not keep the process running at shutdown; an
            // unfinished log write can be lost then.
            new Thread(threadStart) { IsBackground = true }.Start();
        }

        #endregion

        #region MyProfile

        /// <summary>
        /// Saves a new profile image chosen earlier (already uploaded to a temporary path) as the
        /// viewed employee's image and refreshes the session copy.
        /// </summary>
        [HttpPost]
        public ActionResult SaveMyProfile(MyProfileModel model)
        {
            if (!CheckAuthorization(1005))
                return View(UnAuthorized);
            if (!ModelState.IsValid) return Json(new { result = false, message = GetModelError() });

            try
            {
                if (!string.IsNullOrEmpty(model.UserImage))
                {
                    // The posted path must lie inside the user's temp folder or the employee's
                    // image folder before any file is read.
                    if (!IsUserImagePathAllowed(model.UserImage))
                        return Json(new { result = false, message = ValidationMessageRes.SaveFailed });
                    byte[] imageBytes = System.IO.File.ReadAllBytes(Server.MapPath(model.UserImage));
                    // Image folders are keyed by the employee guide when there is one, otherwise
                    // by the employee code.
                    string empCodeOrGuide = !string.IsNullOrEmpty(CurrentEmployeeGuide) ? CurrentEmployeeGuide : CurrentEmployeeCode.ToString();

                    string folderPath = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empCodeOrGuide;
                    if (!Directory.Exists(Server.MapPath(folderPath)))
                    {
                        Directory.CreateDirectory(Server.MapPath(folderPath));
                    }

                    #region == Remove File IF Exists ==

                    // The unary plus only turns the ImageSize.XS value into text; the path becomes
                    // folder/{number}.Png, the same name written below.
                    string outputFilepath = folderPath + "/" + +(int)(ImageSize.XS) + ".Png";
                    // Any existing file of that name is deleted first, then the new bytes are
                    // written.
                    if (System.IO.File.Exists(Server.MapPath(outputFilepath)))
                    {
                        System.IO.File.Delete(Server.MapPath(outputFilepath));
                    }

                    #endregion

                    #region == Save Image As "0.Png" [Size = XS] ==

                    string sizeName = ((int)(ImageSize.XS)) + ".Png";
                    string imagePath = Path.Combine(Server.MapPath(folderPath), sizeName);
                    System.IO.File.WriteAllBytes(imagePath, imageBytes);

                    #endregion

                    #region == Save Image In Session ==

                    // The session user gets the image as a base64 PNG data URI, so pages can show
                    // it without another file request.
                    LoggedUser loggedUser = (LoggedUser)Session["LoggedUser"];
                    imageBytes = System.IO.File.ReadAllBytes(Server.MapPath(model.UserImage));

                    string imageFile = string.Empty;
                    if (model.Sex == true)
                    {
                        imageFile = "~/Content/ManEmployee.png";
                    }
                    else if (model.Sex == false)
                    {
                        imageFile = "~/Content/WomanEmployee.png";
                    }
                    else
                    {
                        imageFile = "~/Content/anymnousImage.png";
                    }

                    if (imageBytes != null)
                    {
                        loggedUser.UserImage = "data:image/png;base64," + Convert.ToBase64String(imageBytes, 0, imageBytes.Length);
                    }
                    else
                    {
                        loggedUser.UserImage = Url.Content(imageFile);
                    }

                    Session["LoggedUser"] = loggedUser;

                    #endregion
                }

                bool result = true;
                string message = ValidationMessageRes.SaveSuccess;
                // The temp folder is cleared only after the bytes are read and written, because
                // the source image lives in that folder.
                ClearTempImage();
                // serverPath echoes the posted temporary path back to the caller.
                return Json(new { result, message, serverPath = model.UserImage });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Security, "Save My Profile", false);
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        void LogUpdateUserImage(SecurityUserModel newEntity, SecurityUserModel oldEntity)
        {
            // for keeping connection alive
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = this.LoggingConnectionString;
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart((t) =>
            {
                LoggingModel loggingModelMain = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Update User Image",
                    RemarksAr = "تغير صوره المستخدم",
                    AuditType = AuditTypes.OtherData
                };

                List<LoggingModel> entities = new List<LoggingModel> { loggingModelMain };


                LogAsync(request, userCode, SystemMenus.MyProfile, entities, connectionString, loggingConnectionString);
            });

            new Thread(threadStart) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Profile page. It chooses the employee to show, may redirect to the payslip module when
        /// Payroll is unlicensed, and fills ViewBag with the period, date and lookup data the
        /// profile tabs expect.
        /// </summary>
        public async Task<ActionResult> MyProfile(int? empCode)
        {
            if (!CheckAuthorization(1004))
                return View(UnAuthorized);

            // Like Index, it starts from the user's own record; a requested code must be in
            // UserEmployees, so here even the user's own code passes only when that list holds it.
            CurrentEmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            if (empCode.HasValue)
            {
                if (!CurrentUser.UserEmployees.Contains(empCode.GetValueOrDefault()))
                    return View(UnAuthorized);
                CurrentEmployeeCode = empCode.GetValueOrDefault();
            }

            ViewBag.EmpCode = CurrentEmployeeCode;

            AppModuleRepository appModuleRepository = new AppModuleRepository(ConnectionString, CurrentLanguage);
            List<AppModuleModel> licenses = appModuleRepository.GetAll();
            AppModuleModel payrollModuleModel = licenses.FirstOrDefault(x => x.AppModuleCode == (byte)SystemModules.Payroll);
            // Without a Payroll licence but with NotificationService licensed, the user is
            // redirected to the EmailPaySlip index in the NotificationService area.
            if (!payrollModuleModel.IsLicensed)
            {
                AppModuleModel notificationModuleModel = licenses.FirstOrDefault(x => x.AppModuleCode == (byte)SystemModules.NotificationService);
                if (notificationModuleModel.IsLicensed == true)
                {
                    // Main menu 1 is changed to 479 before that redirect so the menu matches the
                    // module the user is sent to.
                    if (CurrentUser.MainMenuCode == 1)
                        CurrentUser.MainMenuCode = 479;
                    return RedirectToAction("Index", "EmailPaySlip", new { area = "NotificationService" });
                }
            }

            WebApiResponse<MyProfileModel> empProfileResponse = await _apiWFService.GetEmployeeProfile(CurrentEmployeeCode);
            // A null API response shows the ApiResponseFailure view; a non-null response is used
            // even if it reports failure.
            if (empProfileResponse == null)
                return View(ApiResponseFailure);
            MyProfileModel empProfile = empProfileResponse.Response;
            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            // Hijri mode takes the year as the first four characters of the converted date and the
            // month as the text between index 5 and the last '/'; a string shaped like "1445/9/12"
            // gives year "1445" and month "9".
            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.Month = CommonHelper.IsHijri ? currentDateHiri.Substring(5, currentDateHiri.LastIndexOf("/", StringComparison.Ordinal) - 5) : DateTime.Now.Month.ToString();

            WebApiResponse<IList<ApiRequestTypeModel>> requestTypeResponse = await _apiWFService.GetRequestTypeList();
            // Any failure to load request types leaves an empty list, so the view always gets a
            // non-null list.
            ViewBag.RequestTypes = requestTypeResponse == null || !requestTypeResponse.IsSucceded || requestTypeResponse.Response == null ? 
                                    new List<ApiRequestTypeModel>() :  requestTypeResponse.Response.ToList();

            ConfigParameterModel configParameter = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");
            DateTime dtEndDate;
            // WFStartPeriodTransaction is the period start day that DtBeginDate expects; the view
            // gets the date parts of the period bounds.
            DateTime dtBeginDate = DtBeginDate(out dtEndDate, Convert.ToInt32(configParameter.ConfigValue));
            ViewBag.BeginDate = dtBeginDate.Date;
            ViewBag.EndDate = dtEndDate.Date;

            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.EventDate = currentDateTime;

            //Get Employee Skills
            EmployeeSkillRepository rep = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);
            ViewBag.EmployeeSkills = rep.GetEmployeeSkillByEmployeeCode(CurrentEmployeeCode);
            ViewBag.TempTotalsize = 0;
            // The size of the server temp folder is computed only for users on a general password,
            // and only once per session thanks to the isTempSizeShown flag.
            if (CurrentUser.IsGeneralPassword && Session["isTempSizeShown"] == null)
            {
                string tempPath = System.IO.Path.GetTempPath();
                ViewBag.TempTotalsize = GetDirectorySizeSafe(tempPath);
                Session["isTempSizeShown"] = true;

            }

            return View(empProfile);
        }

        #region ==PS-5532 :: Temp_Upload ==
        /// <summary>
        /// Adds up the sizes of all files under rootPath with an explicit stack instead of
        /// recursion, so deep trees cannot overflow the call stack. Unreadable files are skipped
        /// one by one. A directory whose file listing fails is skipped together with its
        /// subdirectories, because the continue jumps past the push step. A missing root throws
        /// DirectoryNotFoundException, which is an IOException, so the result is 0.
        /// </summary>
        private static long GetDirectorySizeSafe(string rootPath)
        {
            long directorySize = 0;

            // A stack is a LIFO container.
            Stack<string> directoryStack = new Stack<string>();
            directoryStack.Push(rootPath);

            while (directoryStack.Count > 0)
            {
                string currentPath = directoryStack.Pop();
                try
                {
                    // Files are listed before subdirectories are pushed; an exception here ends
                    // work on this directory at once.
                    string[] filePaths = Directory.EnumerateFiles(currentPath).ToArray();

                    foreach (string filePath in filePaths)
                    {
                        try
                        {

                            FileInfo fileInfo = new FileInfo(filePath);
                            directorySize += fileInfo.Length;


                        }
                        catch (System.IO.PathTooLongException)
                        {

                        }
                        catch (UnauthorizedAccessException)
                        {

                        }
                        catch (System.IO.IOException)
                        {

                        }
                    }
                }
                catch (System.IO.PathTooLongException)
                {
                    continue;

                }
                catch (UnauthorizedAccessException)
                {

                    continue;

                }
                catch (System.IO.IOException)
                {

                    continue;

                }

                // Push the subdirectories onto the
                // stack for traversal.
                try
                {
                    string[] subdirectoryPaths = Directory.EnumerateDirectories(currentPath).ToArray();
                    foreach (string subdirectoryPath in subdirectoryPaths)
                    {
                        try
                        {
                            // Subdirectory paths of 248 characters or more are not pushed, so
                            // neither they nor anything below them is counted.
                            if (subdirectoryPath.Length < 248)
                            {
                                directoryStack.Push(subdirectoryPath);
                            }
                        }
                        catch (System.IO.PathTooLongException)
                        {

                        }

                    }

                }
                catch (System.IO.PathTooLongException)
                {

                }
                catch (UnauthorizedAccessException)
                {

                }
                catch (System.IO.IOException)
                {

                }
            }
            return directorySize;
            #endregion
        }


        /// <summary>
        /// Contract tab. The ShowEmployeesSubContracts setting chooses between the sub-contracts
        /// grid view, given only the employee code, and the single contract partial built from
        /// GetMyContract.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Contract })]
        public ActionResult Contract()
        {
            bool showEmployeesSubContracts = Convert.ToBoolean(CommonHelper.GetConfigParameter("ShowEmployeesSubContracts").ConfigValue);
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            if (showEmployeesSubContracts == true)
            {
                return PartialView("_EmployeesSubContractsView", CurrentEmployeeCode);
            }
            else
            {
                MyProfileModel contractInfo = repo.GetMyContract(CurrentEmployeeCode);
                return PartialView("_Contract", contractInfo);
            }
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.EmployeeHealthCard })]
        public ActionResult GetEmployeeHealthCard()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            HealthCardModel cardInfo = repo.GetEmployeeHealthCard(CurrentEmployeeCode);
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            // A missing health card is replaced by an empty model so the partial always receives
            // one.
            if (cardInfo == null)
                cardInfo = new HealthCardModel();
            return PartialView("_EmployeeHealthCard", cardInfo);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.ComprehensiveHealthInsuranceData })]
        public ActionResult GetComprehensiveHealthInsuranceData()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ComprehensiveHealthInsuranceModel data = repo.GetComprehensiveHealthInsuranceData(CurrentEmployeeCode);
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            // Same null-to-empty handling as the health card tab.
            if (data == null)
                data = new ComprehensiveHealthInsuranceModel();
            return PartialView("_ComprehensiveHealthInsuranceData", data);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Contract })]
        public ActionResult EmployeesSubContractsView_Read([DataSourceRequest]DataSourceRequest request)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The repository always receives true for its sub-contracts flag from this grid.
            bool alwaysSubs = true;
            List<EmployeesSubContractsView> resultEmployeesMultiContractsInfo = repo.GetAllEmployeesSubContractsView(CurrentEmployeeCode, alwaysSubs);
            DataSourceResult result = resultEmployeesMultiContractsInfo.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Promotion })]
        public ActionResult Promotion()
        {
            ViewBag.EmployeeCode = CurrentEmployeeCode;
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;
            return PartialView("_EmployeesPromotionsView");
        }

        public ActionResult EmployeesPromotionView_Read([DataSourceRequest]DataSourceRequest request)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            bool readTimeAttandancePayRoll = Convert.ToBoolean(CommonHelper.GetConfigParameter("ReadTimeAttandancePayRoll").ConfigValue);
            // With ReadTimeAttandancePayRoll turned off, the grid gets an empty result instead of
            // a repository query.
            if (readTimeAttandancePayRoll == false)
            {
                DataSourceResult emptyResult = new List<EmployeesPromotionsView>().ToDataSourceResult(request);
                return Json(emptyResult, JsonRequestBehavior.AllowGet);
            }

            //me or my employee
            bool IsTrue = CurrentUser.UserEmployeesFullOption.Contains(CurrentEmployeeCode);
            // The flag tells the repository whether the viewed employee is in the user's
            // full-option list, which ChangeLocation fills with the user's own code too.
            List<EmployeesPromotionsView> resultEmployeesPromotionInfo = repo.GetEmployeesPromotionView(CurrentEmployeeCode, IsTrue);
            DataSourceResult result = resultEmployeesPromotionInfo.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Qualifications })]
        public ActionResult Qualification()
        {
            ViewBag.EmployeeCode = CurrentEmployeeCode;
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            return PartialView("_EmployeesQualificationsView");
        }

        public ActionResult EmployeesQualificationView_Read([DataSourceRequest]DataSourceRequest request)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            List<EmployeesQualificationsView> resultEmployeesQualificationInfo = repo.GetEmployeesQualificationView(CurrentEmployeeCode);
            DataSourceResult result = resultEmployeesQualificationInfo.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.EmployeesPermissions })]
        public ActionResult Permission()
        {
            // Hijri or Gregorian year for the view, using the same four-character rule as
            // MyProfile.
            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.EmployeeCode = CurrentEmployeeCode;
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            return PartialView("_EmployeesPermissions");
        }

        public ActionResult EmployeesPermission_Read([DataSourceRequest]DataSourceRequest request, byte? timePermissionTypeCode, int? year)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            //me or my employee
            List<EmployeesPermissionsView> result = repo.GetEmployeesPermissions(CurrentEmployeeCode, timePermissionTypeCode, year);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.SalaryDetails })]
        public ActionResult SalaryDetails()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            List<SalaryItemModel> salaryItems = repo.GetEmployeeSalaryDetails(CurrentEmployeeCode);
            ViewBag.SalaryDetails = salaryItems;

            // Convert.ToInt32 on a double rounds halves to the even number: a total of 1500.5
            // becomes 1500 and 1501.5 becomes 1502.
            bool RoundSalaryDetailsToInteger = Convert.ToBoolean(CommonHelper.GetConfigParameter("RoundSalaryDetailsToInteger").ConfigValue);
            // Sum over nullable values skips nulls and yields 0 for an empty list, so totalSalary
            // always has a value.
            double? totalSalary = salaryItems.Sum(s => s.ItemValue);
            if (RoundSalaryDetailsToInteger == true)
            {
                totalSalary = Convert.ToInt32(totalSalary);
            }
            ViewBag.TotalSalary = totalSalary;

            return PartialView("_SalaryDetails");
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.MonthlySalary })]
        public ActionResult MonthlySalary()
        {
            CommonFunctionRepository commonRepository = new CommonFunctionRepository(ConnectionString, CurrentLanguage);
            // Year and period come from the latest closing found by
            // GetMaxClosingYearMonthByConfig, not from today's date.
            var closingModel = commonRepository.GetMaxClosingYearMonthByConfig(false);
            ViewBag.Year = closingModel.PYear.ToString();
            ViewBag.Month = closingModel.Period.ToString();
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;
            ViewBag.CurrentEmployeeCode = CurrentEmployeeCode;
            return PartialView("_MonthlySalary");
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.LoanRequests })]
        public ActionResult LoanRequests()
        {

            return PartialView("_LoanRequests");
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.SocialInsurance })]
        public ActionResult SocialInsurance()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            MyProfileModel model = repo.GetSocialInsurance(CurrentEmployeeCode);
            ViewBag.EmployeeCode = CurrentEmployeeCode;
            return PartialView("_SocialInsurance", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.MedicalInsurance })]
        public ActionResult GetMedicalInsurance()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            MyProfileModel model = repo.GetMedicalInsurance(CurrentEmployeeCode);
            return PartialView("_MedicalInsurance", model);
        }

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Balance })]
        public ActionResult GetBalanceCheck(int? year)
        {
            // One action serves two views: without a year it returns the full balance view for the
            // current client year, with a year it returns only the tables partial for refreshing.
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);
            int emp = CurrentEmployeeCode;
            // The client-local date (from GetClientDateTime) decides the default year, which can
            // differ from the server year near midnight.
            int? pDueYear = year.HasValue ? year : currentDateTime.Date.Year;
            VacationDueModel vacationDue = repo.GetEmployeeBalanceCheck(emp, pDueYear);
            // A null result becomes an empty model so both partials always receive one.
            if (vacationDue == null)
                vacationDue = new VacationDueModel();

            if (year.HasValue)
            {
                return PartialView("_BalanceCheckTabels", vacationDue);
            }

            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            return PartialView("_BalanceCheck", vacationDue);
        }


        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Task })]
        public ActionResult EmployeeTask()
        {
            // Checked twice: privilege attribute and CheckAuthorization(1249) must both pass.
            if (!CheckAuthorization(1249))
                return View(UnAuthorized);

            // Month and day are not zero-padded, so single-digit values stay one character in this
            // string.
            ViewBag.Date = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString();

            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            return PartialView("EmployeeTask");
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.MonthlyAttendance })]
        public ActionResult GetMyAttendance()
        {
            #region == Get the Date (from-to) of Current Month ==

            // Computes the current attendance period from WFStartPeriodTransaction through
            // DtBeginDate, as in MyProfile.
            ConfigParameterModel configParameter = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");
            DateTime dtEndDate;
            DateTime dtBeginDate = DtBeginDate(out dtEndDate, Convert.ToInt32(configParameter.ConfigValue));
            ViewBag.BeginDate = dtBeginDate.Date;
            ViewBag.EndDate = dtEndDate.Date;

            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.Month = CommonHelper.IsHijri ? currentDateHiri.Substring(5, currentDateHiri.LastIndexOf("/", StringComparison.Ordinal) - 5) : DateTime.Now.Month.ToString();
            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.EventDate = currentDateTime;

            #endregion

            // The attendance partial is given the model that GetMedicalInsurance returns for the
            // viewed employee.
            MyProfileModel model = new EmployeeRepository(ConnectionString, CurrentLanguage).GetMedicalInsurance(CurrentEmployeeCode);
            return PartialView("_MyAttendance", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.AttendancePureData })]
        public ActionResult GetAttendancePureData()
        {

            MyProfileModel model = new MyProfileModel();
            bool readTimeAttandancePayRoll = Convert.ToBoolean(CommonHelper.GetConfigParameter("ReadTimeAttandancePayRoll").ConfigValue);
            // With ReadTimeAttandancePayRoll off, the partial gets an empty model whose EmpCode is
            // left at its default.
            if (!readTimeAttandancePayRoll)
            {
                return PartialView("_AttendancePureData", model);
            }
            model.EmpCode = CurrentEmployeeCode;



            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.Month = CommonHelper.IsHijri ? currentDateHiri.Substring(5, currentDateHiri.LastIndexOf("/", StringComparison.Ordinal) - 5) : DateTime.Now.Month.ToString();

            return PartialView("_AttendancePureData", model);
        }


        public ActionResult EmployeeAttendancePureData_Read([DataSourceRequest]DataSourceRequest request, int? year, int? month)
        {
            ConfigParameterModel configParameter = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");

            // Missing year or month default to the current server date; the period bounds come
            // from the shared helper given the configured start day, the end bound returned
            // through the out parameter.
            var BeginEndDate = BLL.Base.CommonFunctions.GetFromToDateByYearAndPeriod(year.GetValueOrDefault(DateTime.Now.Year),
                                                                                    month.GetValueOrDefault(DateTime.Now.Month),
                                                                                    Convert.ToInt32(configParameter.ConfigValue), out DateTime dtEndDate);
            var result = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeAttendancePureData(CurrentEmployeeCode, BeginEndDate, dtEndDate);

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.MedicalCareData })]
        public ActionResult GetMedicalCareData()
        {
            MyProfileModel model = new MyProfileModel();
            model.EmpCode = CurrentEmployeeCode;
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;

            return PartialView("_MedicalCareData", model);
        }

        /// <summary>
        /// The medical type filter may be null and is passed through to the repository unchanged.
        /// </summary>
        public ActionResult MedicalCareData_Read([DataSourceRequest]DataSourceRequest request, int? medicalTypeCode)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            List<MedicalCareModel> resultMedical = repo.GetMedicalCareData(CurrentEmployeeCode, medicalTypeCode);
            DataSourceResult result = resultMedical.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetMedicalTypes()
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            List<LookupModel> medicalTypes = repo.GetMedicalTypes();
            return Json(medicalTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get My Attendance Menu from Profile page
        /// </summary>
        /// <returns>My Attendance menu and grids</returns>
        public ActionResult GetAttendance()
        {
            MyProfileModel model = new MyProfileModel { EmpCode = CurrentEmployeeCode };
            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);

            ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            ViewBag.Month = CommonHelper.IsHijri ? currentDateHiri.Substring(5, currentDateHiri.LastIndexOf("/", StringComparison.Ordinal) - 5) : DateTime.Now.Month.ToString();
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;
            return PartialView("_Attendance", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.Vacations })]
        public ActionResult GetVacations()
        {
            #region ==PS-4754 :: Add_NewSettings  ==
            // WFMonthOfEndYear decides which Gregorian year the vacations view starts on; Hijri
            // mode always uses the current Hijri year.
            int monthOfEndYear = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthOfEndYear").ConfigValue);


            var currentDateHiri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            int currentMonth = DateTime.Now.Month;
            // When the year-end month has been reached the current year is used; with an earlier
            // month and a year-end other than 12, for example year-end 6 in month 3, the previous
            // year is used; year-end 12 always gives the current year.
            if (monthOfEndYear <= currentMonth)
            {
                ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            }
            else if (monthOfEndYear != 12)
            {
                ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : (DateTime.Now.Year - 1).ToString();
            }
            else
            {
                ViewBag.Year = CommonHelper.IsHijri ? currentDateHiri.Substring(0, 4) : DateTime.Now.Year.ToString();
            }

            ViewBag.Month = CommonHelper.IsHijri ? currentDateHiri.Substring(5, currentDateHiri.LastIndexOf("/", StringComparison.Ordinal) - 5) : DateTime.Now.Month.ToString();
            ViewBag.ShowMyEmployeeLink = ShowMyEmployeeLink;


            #endregion == PS-4754 :: Add_NewSettings ==
            return PartialView("_Vacations");
        }

        public ActionResult EmployeeSalary_Read([DataSourceRequest]DataSourceRequest request, int? year, int? month, byte? calculateNo, bool? iseffect)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            bool hasSentNotificationForSalary = false;
            // Salary details are returned only when CheckSendedNotificationForSalary returns true
            // for this year, month and calculation number; otherwise the grid gets an empty
            // result.
            if (!repo.CheckSendedNotificationForSalary(year.GetValueOrDefault(), month.GetValueOrDefault(), calculateNo.GetValueOrDefault(), out hasSentNotificationForSalary))
            {

                DataSourceResult emptyResult = new List<SalaryItemDetailModel>().ToDataSourceResult(request);
                return Json(emptyResult, JsonRequestBehavior.AllowGet);
            }



            bool roundSalaryDetailsToInteger = Convert.ToBoolean(CommonHelper.GetConfigParameter("RoundSalaryDetailsToInteger").ConfigValue);
            // Missing year, month or calculation number become 0 and a missing effect flag becomes
            // false before the query; rounding follows the RoundSalaryDetailsToInteger setting.
            List<SalaryItemDetailModel> resultSalaryDetails = repo.GetEmpSalaryDetails(CurrentEmployeeCode, year.GetValueOrDefault(), month.GetValueOrDefault(), calculateNo.GetValueOrDefault(), iseffect.GetValueOrDefault(), roundSalaryDetailsToInteger);
            DataSourceResult result = resultSalaryDetails.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Info About Employee Loan Requests
        /// </summary>
        /// <param name="request">kendo grid request</param>
        /// <returns>Return List of loan requests</returns>
        public ActionResult EmpLoanRequests_Read([DataSourceRequest]DataSourceRequest request)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            List<EmployeeInstallmentModel> resultModel = repo.GetEmpInstallments(CurrentEmployeeCode);
            DataSourceResult result = resultModel.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Info About Employee Issue Relatives
        /// </summary>
        /// <param name="request">kendo grid request</param>
        /// <returns>Return List of issue relatives</returns>
        public ActionResult IssueRelative_Read([DataSourceRequest]DataSourceRequest request)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            List<IssueRelativeModel> loansRequestsFiter = repo.GetIssueRelative(CurrentEmployeeCode);
            DataSourceResult result = loansRequestsFiter.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletes the files directly inside the user's temp upload folder; subfolders and their
        /// contents are left alone, and a missing folder is ignored.
        /// </summary>
        private void ClearTempImage()
        {
            string folderPath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);

            if (Directory.Exists(folderPath))
            {
                DirectoryInfo di = new DirectoryInfo(folderPath);

                #region Delete All The Files In Folder
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                #endregion
            }
        }



        /// <summary>
        /// Accepts a virtual image path only if its fully resolved form lies strictly inside the
        /// user's temp folder or the viewed employee's image folder. GetFullPath resolves ".."
        /// segments before the check, the comparison ignores case, and a separator is added to each
        /// folder so a sibling with the same prefix fails: with allowed folder
        /// "...\EmployeesImage\15", the path "...\EmployeesImage\150\0.Png" does not match
        /// "...\EmployeesImage\15\".
        /// </summary>
        private bool IsUserImagePathAllowed(string userImage)
        {
            string empCodeOrGuide = !string.IsNullOrEmpty(CurrentEmployeeGuide) ? CurrentEmployeeGuide : CurrentEmployeeCode.ToString();
            string fullPath = Path.GetFullPath(Server.MapPath(userImage));
            string[] allowedFolders = { CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName, CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empCodeOrGuide };
            return allowedFolders.Any(f => fullPath.StartsWith(Path.GetFullPath(Server.MapPath(f)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
        }

        private string GetUserImage(string userImage)
        {
            if (userImage.Contains("data:image/gif;base64,")) return userImage;

            byte[] bytes = System.IO.File.ReadAllBytes(Server.MapPath(userImage));
            return "data:image/gif;base64," + Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Error page
        /// </summary>
        /// <returns>PS Error page</returns>
        public ActionResult ErrorPage()
        {
            // Shows the "Security/Error" view.
            return View("Security/Error");
        }

        public ActionResult EmployeeAttendance_Read([DataSourceRequest]DataSourceRequest request, int? year, int? month)
        {
            EmployeeRepository empRepsitory = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A missing year or month defaults to the current server date.
            var result = empRepsitory.GetEmployeeAttendance(CurrentEmployeeCode, year ?? DateTime.Now.Year, month ?? DateTime.Now.Month);


            // Attendance rows get their status from EmployeeAttendanceStatus before going to the
            // grid.
            result = empRepsitory.EmployeeAttendanceStatus(result);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> GetEmployeeAttendanceInfo(int? year, int? month)
        {
            EmployeeRepository empRepositry = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var result = empRepositry.GetEmployeeAttendance(CurrentEmployeeCode, year ?? DateTime.Now.Year, month ?? DateTime.Now.Month);
            // With no attendance rows, an empty profile object is returned and the two API calls
            // below are skipped.
            if (result.Count == 0)
            {
                return Json(new EmployeeAttandanceProfile());
            }

            // Vacation types and time-permission types come from the workflow API, and
            // EmployeeAttendanceInfo combines them with the attendance rows to build the summary.
            var vacTypes = await _apiWFService.GetAllVacationTypes();
            var vacTypesList = vacTypes.Response;
            var ltReponse = await _apiWFService.GetTimePermissionsTypeCustom();
            var ltList = ltReponse.Response;
            var model = empRepositry.EmployeeAttendanceInfo(result, vacTypesList, ltList);


            return Json(model);
        }

        public ActionResult EmployeeVacationWithHijryDate_Read([DataSourceRequest]DataSourceRequest request, int? year, int? vacationCode)
        {
            EmployeeRepository empRepsitory = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Null year and vacation code are passed through to the repository as filters.
            var result = empRepsitory.GetEmployeeVacationLeaveTransaction(CurrentEmployeeCode, year, vacationCode);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EmployeeVacation_Read([DataSourceRequest]DataSourceRequest request, int? year)
        {
            EmployeeRepository empRepsitory = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Asks the repository for the vacation transactions of all months.
            var result = empRepsitory.GetEmployeeVacationLeaveTransaction(CurrentEmployeeCode, vAllMonths: true);

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult MyAttendance_Read([DataSourceRequest]DataSourceRequest request)
        {
            #region == Get the Date (from-to) of Current Month ==

            ConfigParameterModel configParameter = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");
            #endregion == Get the Date (from-to) of Current Month ==
            EmployeeRepository empRepsitory = new EmployeeRepository(ConnectionString, CurrentLanguage);
            //Get Employee Current Month Attendance
            var result = empRepsitory.GetEmployeeAttendanceForSchedule(CurrentEmployeeCode, DateTime.Now, Convert.ToInt32(configParameter.ConfigValue));
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.MyUserSettings })]
        public ActionResult UserSettings()
        {
            // Besides the privilege attribute, CheckAuthorization(1061) must pass.
            if (!CheckAuthorization(1061))
                return View(UnAuthorized);

            SecurityRepository userRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            UserSettingsModel userSettingsModel = userRepository.GetUserSettings(CurrentUser.UserCode);


            string empCodeOrGuide = !string.IsNullOrEmpty(this.CurrentEmployeeGuide) ? CurrentEmployeeGuide : CurrentEmployeeCode.ToString();
            string folderPath = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empCodeOrGuide;
            if (!Directory.Exists(Server.MapPath(folderPath)))
            {
                Directory.CreateDirectory(Server.MapPath(folderPath));
            }
            string outputFilepath = folderPath + "/" + +(int)(ImageSize.XS) + ".Png";

            // An existing saved image is shown by URL; otherwise a default image is picked from
            // the viewed employee's sex, with a third image when it is unknown.
            if (System.IO.File.Exists(Server.MapPath(outputFilepath)))
            {
                userSettingsModel.UserImage = Url.Content(outputFilepath);
            }
            else
            {
                bool? sex = userRepository.GetSex(CurrentEmployeeCode);
                string imageFile = string.Empty;
                if (sex == true)
                {
                    imageFile = "~/Content/ManEmployee.png";
                }
                else if (sex == false)
                {
                    imageFile = "~/Content/WomanEmployee.png";
                }
                else
                {
                    imageFile = "~/Content/anymnousImage.png";
                }
                userSettingsModel.UserImage = Url.Content(imageFile);
            }

            #region == Main Menus As FavoritePages ==
            ViewBag.SystemMenusContainSupMenue = userRepository.GetSystemMenusContainSupMenueForUser(CurrentUser.UserCode);
            #endregion

            #region == Pages For Each Parent Menu ==
            userSettingsModel.DefaultPagesForParentMenu = userRepository.GetDefaultPagesForParentMenu(CurrentUser.UserCode);
            #endregion

            #region == Favorites Menus For Each Menu ==
            List<SystemMenuModel> systemMenus = userRepository.GetSystemMenusForUser(CurrentUser.UserCode);
            ViewBag.SystemMenus = systemMenus; // for to get Links not found in user models UserFavoriteMenus
            // The saved favorites are copied aside and the list is rebuilt with one entry per menu
            // the user can access: saved ones marked selected, others added unselected with
            // OrderNo 0. SingleOrDefault throws if a menu code appears more than once among saved
            // favorites.
            var userMenusTemp = new List<SecurityUserFavoriteMenuModel>(userSettingsModel.UserFavoriteMenus);
            userSettingsModel.UserFavoriteMenus = new List<SecurityUserFavoriteMenuModel>();

            foreach (var systemMenu in systemMenus)  //ERPSYStem Menus
            {
                SecurityUserFavoriteMenuModel mm = userMenusTemp.SingleOrDefault(p => p.SystemMenuCode == systemMenu.SystemMenuCode);
                if (mm == null)
                {
                    mm = new SecurityUserFavoriteMenuModel();
                    mm.SystemMenuCode = systemMenu.SystemMenuCode.GetValueOrDefault();
                    mm.SecurityUserCode = CurrentUser.UserCode;
                    mm.OrderNo = 0;
                    mm.IsSelected = false;
                }

                else
                {
                    mm.IsSelected = true;
                }
                userSettingsModel.UserFavoriteMenus.Add(mm);
            }
            #endregion

            #region == Email Notifications ==
            EmailTemplateRepository emailTemplateTypeRepos = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            List<EmailTemplateTypeModel> emailTemplateTypes = emailTemplateTypeRepos.GetEmailTemplateTypesByModule((byte)SystemModules.Attendance);
            ViewBag.EmailTemplateTypes = emailTemplateTypes;

            // Same merge for email notifications, limited to template types of the Attendance
            // module.
            List<SecurityUserEmailNotificationModel> userNotifications = new List<SecurityUserEmailNotificationModel>(userSettingsModel.UserEmailNotifications);
            userSettingsModel.UserEmailNotifications = new List<SecurityUserEmailNotificationModel>();
            foreach (EmailTemplateTypeModel emailTemplateType in emailTemplateTypes)
            {
                SecurityUserEmailNotificationModel m = userNotifications.SingleOrDefault(p => p.EmailTemplateTypeCode == emailTemplateType.EmailTemplateTypeCode);
                if (m == null)
                {
                    m = new SecurityUserEmailNotificationModel();
                    m.EmailTemplateTypeCode = emailTemplateType.EmailTemplateTypeCode;
                    m.SecurityUserCode = CurrentUser.UserCode;
                    m.IsSelected = false;
                }
                else
                {
                    m.IsSelected = true;
                }
                userSettingsModel.UserEmailNotifications.Add(m);
            }
            #endregion
            return View(userSettingsModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.SaveMyUserSettings })]
        public ActionResult UserSettings(UserSettingsModel model)
        {
            if (!ModelState.IsValid) return Json(new { result = false, message = GetModelError() });



            #region == Define Old User ImageData ==
            // The user code is forced onto the model and onto every default-page entry, so posted
            // user codes are never saved.
            model.SecurityUserCode = CurrentUser.UserCode;
            model.DefaultPagesForParentMenu.ForEach(p => p.SecurityUserCode = CurrentUser.UserCode);

            SecurityUserModel dbModelForAudit = null;
            // Audit snapshot, including favorite menus, taken before any change.
            if (AppSettings.AuditingDataEnabled)
            {
                SecurityUserRepository userRepository1 = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                dbModelForAudit = userRepository1.GetSecurityUserWithFavoriteMenusById(CurrentUser.UserCode);
            }
            #endregion

            try
            {
                if (!string.IsNullOrEmpty(model.UserImage))
                {
                    string empCodeOrGuide = !string.IsNullOrEmpty(this.CurrentEmployeeGuide) ? CurrentEmployeeGuide : CurrentEmployeeCode.ToString();
                    string folderPath = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empCodeOrGuide;
                    if (!Directory.Exists(Server.MapPath(folderPath)))
                    {
                        Directory.CreateDirectory(Server.MapPath(folderPath));
                    }  

                    #region == Remove File IF Exists ==

                    // The existing image file is removed before the new one is written, as in
                    // SaveMyProfile.
                    string outputFilepath = folderPath + "/" + +(int)(ImageSize.XS) + ".Png";
                    if (System.IO.File.Exists(Server.MapPath(outputFilepath)))
                    {
                        System.IO.File.Delete(Server.MapPath(outputFilepath));
                    }

                    #endregion

                    #region == Sava Image As "0.Png" [Size = XS] ==

                    string sizeName = ((int)(ImageSize.XS)) + ".Png";
                    string imagePath = Path.Combine(Server.MapPath(folderPath), sizeName);

                    // The temp image is copied only if its path passes IsUserImagePathAllowed and
                    // the file exists; otherwise a default image chosen by sex is written in its
                    // place.
                    if (IsUserImagePathAllowed(model.UserImage) && System.IO.File.Exists(Server.MapPath(model.UserImage)))
                    {
                        byte[] imageBytes = System.IO.File.ReadAllBytes(Server.MapPath(model.UserImage));
                        System.IO.File.WriteAllBytes(imagePath, imageBytes);
                    }
                    else
                    {
                        // Here the sex is looked up for the logged-in user's own employee code,
                        // not for CurrentEmployeeCode.
                        bool? sex = new SecurityUserRepository(ConnectionString, CurrentLanguage)
                                        .GetSex(CurrentUser.EmployeeCode.GetValueOrDefault());
                        string imageFile = string.Empty;
                        if (sex == true)
                        {
                            imageFile = "/ERPWeb/Content/ManEmployee.png";
                        }
                        else if (sex == false)
                        {
                            imageFile = "/ERPWeb/Content/WomanEmployee.png";
                        }
                        else
                        {
                            imageFile = "/ERPWeb/Content/anymnousImage.png";
                        }
                        byte[] bytes = System.IO.File.ReadAllBytes(Server.MapPath(imageFile));
                        System.IO.File.WriteAllBytes(imagePath, bytes);
                    }
                    #endregion
                }

                // UserImage is cleared before saving, so the repository gets no image path and the
                // response's serverPath is null.
                model.UserImage = null;
                bool result;
                string message;

                SecurityRepository userRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                userRepository.SaveUserSettings(model);

                if (userRepository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                    // On success the session user gets the new default menu and reloaded
                    // favorites, which Index reads when choosing where to land.
                    LoggedUser userLogin = CurrentUser;
                    userLogin.DefaultMenuCode = model.DefaultMenuCode;
                    userLogin.UserFavoriteMenus = userRepository.GetUserFavoriteMenus(userLogin.UserCode);
                    Session["LoggedUser"] = userLogin;
                    // The temp folder is cleared after the image copy above, which needs the file.
                    ClearTempImage();


                    #region == Update Old User ImageData ==

                    if (AppSettings.AuditingDataEnabled)
                    {
                        SecurityUserRepository userRepository1 = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                        SecurityUserModel newModel = userRepository1.GetSecurityUserWithFavoriteMenusById(CurrentUser.UserCode);
                        LogUpdateUserSettings(newModel, dbModelForAudit);
                    }

                    #endregion

                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { result, message, serverPath = model.UserImage });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Security, "Save User Settings", false);
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Same background-thread audit pattern as LogChangePasswordSave, minus the password
        /// encryption, logged under the UserSettings menu.
        /// </summary>
        void LogUpdateUserSettings(SecurityUserModel newEntity, SecurityUserModel oldEntity)
        {
            // for keeping connection alive
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = this.LoggingConnectionString;
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart((t) =>
            {
                LoggingModel loggingModelMain = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Update User Settings",
                    RemarksAr = "تغير إعدادات المستخدم",
                    AuditType = AuditTypes.OtherData
                };

                List<LoggingModel> entities = new List<LoggingModel> { loggingModelMain };


                LogAsync(request, userCode, SystemMenus.UserSettings, entities, connectionString, loggingConnectionString);
            });

            new Thread(threadStart) { IsBackground = true }.Start();
        }

        public ActionResult KeepMySessionAlive()
        {
            // The request alone is the point: reaching this action counts as session activity, and
            // the empty result gives the client nothing to render.
            return new EmptyResult();
        }

        public ActionResult TestScanner()
        {
            // Only users with IsDALTATO set may open this view.
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            return View();
        }

        [HttpPost]
        public ActionResult GetVersion()
        {
            LookupRepository versionrepo  = new LookupRepository(ConnectionString, CurrentLanguage);
            // Returns the application version from AppBranchProperties as JSON, over POST only.
            return Json(DALTATOWeb.Helper.AppBranchProperties.AppVersion);
        }

        public async Task<ActionResult> gridCategoryTask_Read([DataSourceRequest]DataSourceRequest request,
            DateTime? dtTaskFromDate, DateTime? dtTaskToDate)
        {
            // Missing dates become DateTime.MinValue before the API call; the grid is built from
            // the API's Response list.
            WebApiResponse<List<CategoryTaskModel>> catTaskResponse = await _apiWFService.GetCategoryTaskForProfile(CurrentEmployeeCode, dtTaskFromDate.GetValueOrDefault(), dtTaskToDate.GetValueOrDefault());

            List<CategoryTaskModel> classificationTasks = catTaskResponse.Response;
            return Json(classificationTasks.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> gridEmployeeTask_Read([DataSourceRequest]DataSourceRequest request,
            DateTime? dtTaskFromDate, DateTime? dtTaskToDate, int? categoryTaskCode, byte sortType)
        {
            // Without a category, a plain empty JSON array is returned instead of a Kendo
            // DataSourceResult.
            if (!categoryTaskCode.HasValue)
                return Json(new List<TaskModel>() , JsonRequestBehavior.AllowGet);
            TaskRepository taskRepository = new TaskRepository(ConnectionString, CurrentLanguage);
            // Tasks are read from the workflow API for the viewed employee, the category and the
            // requested sort type.
            WebApiResponse<List<TaskModel>> taskResponse = await _apiWFService.GetEmployeeTask(dtTaskFromDate.GetValueOrDefault(),
                dtTaskToDate.GetValueOrDefault(), CurrentEmployeeCode , categoryTaskCode.GetValueOrDefault(), sortType);

            List<TaskModel> employeeTasks =  taskResponse.Response;
            return Json(employeeTasks.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Update Favorite Pages
        /// </summary>
        /// <param name="systemMenusCode">Page Code</param>
        /// <param name="isFavorite">Flag to check if page is Added or Removed from favorites</param>
        /// <param name="orderNo">Page Order</param>
        /// <returns>Result message</returns>
        [HttpPost]
        public ActionResult UpdateFavoritePage(int systemMenusCode, bool isFavorite, int orderNo)
        {
            try
            {
                // Updates the cached menu in the session first: the first sub-menu with a non-zero
                // parent and a matching code gets the new favorite flag.
                foreach (SystemMenuModel item in CommonHelper.CurrentUser.SubMenuList.Where(x => x.ParentID.HasValue && x.ParentID.Value != 0).Distinct().ToList())
                {
                    if (item.SystemMenuCode == systemMenusCode)
                    {
                        item.IsFavorite = isFavorite;
                        break;
                    }
                }

                SecurityRepository repo = new SecurityRepository(ConnectionString, CurrentLanguage);
                // The stored favorite receives the page code, order number and user code; success
                // is judged from OperationResult.
                repo.UpdateFavoritePage(systemMenusCode, orderNo, CurrentUser.UserCode);
                bool result = repo.OperationResult > 0;
                var message = result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                return Json(new { result, message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Security, "Update Favorite Page", false);
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        public JsonResult GetFavoriteSystemMenuList()
        {
            // Returns the user's system menus with favorites as JSON over GET.
            List<SystemMenuModel> favModel = new SecurityRepository(ConnectionString, CurrentLanguage).GetSystemMenusWithFavorites(CurrentUser.UserCode);
            return Json(favModel, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// GetFavoriteSystemMenu new Vuexy
        /// </summary>
        /// <returns>partial create new table</returns>
        [HttpPost]
        public ActionResult FavoriteSystemMenu()
        {
            // Same data as GetFavoriteSystemMenuList, rendered as the favorites partial.
            List<SystemMenuModel> favModel = new SecurityRepository(ConnectionString, CurrentLanguage).GetSystemMenusWithFavorites(CurrentUser.UserCode);
            return PartialView("_FavoriteSystemMenuVuexy", favModel);
        }

        [HttpPost]
        public ActionResult CheckPassword(string password)
        {
            // True only when the submitted text equals the fixed literal, or always when the user
            // is on a general password.
            var qq = password == "CHECK_PASSWORD_PLACEHOLDER";
            if (CurrentUser.IsGeneralPassword)
            {
                qq = true;
            }
            return Json(new { suc = qq });
        }

        public async Task<ActionResult> AddUserImage(List<HttpPostedFileBase> files, int employeeCode)
        {
            if (files == null || files.Count == 0)
            {
                return Content("No file uploaded");
            }

            // The target must be the user's own employee or one in UserEmployees, the same rule as
            // Index.
            if (employeeCode != CurrentUser.EmployeeCode.GetValueOrDefault() && !CurrentUser.UserEmployees.Contains(employeeCode))
                return View(UnAuthorized);


            WebApiResponse<string> response = await _apiWFService.GetEmployeeGuideByEmpCode(employeeCode);

            // The image folder is keyed by the guide from the API when one is returned, otherwise
            // by the employee code, matching the key used by SaveMyProfile and UserSettings.
            string empCodeOrGuide = !string.IsNullOrEmpty(response.Response) ? response.Response : employeeCode.ToString();
            string folderPath = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empCodeOrGuide;

            string folderPathServer = Server.MapPath(folderPath);

            if (!Directory.Exists(folderPathServer))
            {
                System.IO.Directory.CreateDirectory(folderPathServer);
            }

            /* Save File As "0.png"*/
            HttpPostedFileBase file = files[0];
            // Only the first file is used, and only if its declared content type starts with
            // "image/".
            if (!(file.ContentType ?? string.Empty).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                return Content("Invalid file type");

            string sizeName = ((int)(ImageSize.XS)).ToString() + ".png";
            string outputFilepath = Path.Combine(folderPathServer, sizeName);

            // SaveAs overwrites any existing image of the same name; an empty content reply means
            // success, while failures return a short text message.
            file.SaveAs(outputFilepath);
            return Content("");
        }

        #endregion
    }
}
