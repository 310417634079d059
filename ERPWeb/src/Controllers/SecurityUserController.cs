/*
 * Serves the MVC endpoints for managing security users: listing and searching them for grids and
 * pickers, showing and saving the edit form, activating, deleting, and resetting passwords, device
 * ids and login records. Most actions build a fresh SecurityUserRepository from ConnectionString
 * and CurrentLanguage, shape the search from the logged-in CurrentUser (its code, locations,
 * sections and employees), and answer with JSON tuples whose first item is the success flag.
 * Adding or activating a user first compares the branch's active-user count with its licensed
 * count plus any permission-user allowance, and mails a notice when that allowance starts being
 * used. Saving also writes profile pictures under the branch folder and sends template emails.
 * When auditing is on, the old entity is read before the change and the audit entry is written on
 * a background thread.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Personal;

namespace ERPWeb.Controllers
{
    public class SecurityUserController : BaseController
    {        
        /// <summary>
        /// Web API client, used only by the POST Save to ask whether a password contains a blocked
        /// word.
        /// </summary>
        readonly IApiWorkFlowService _appService;
        /// <summary>
        /// The workflow API service arrives through constructor injection and is kept for the
        /// lifetime of the controller instance.
        /// </summary>
        public SecurityUserController(IApiWorkFlowService appService)        
        {
            _appService = appService;
        }

        [Audit]
        public ActionResult Index()
        {
            // Users without the SecurityUser privilege get the UnAuthorized view instead of the
            // page.
            if (!CheckAuthorization((int)SecurityUserPrivileges.SecurityUser))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// Grid data source for the index page. The privilege attribute guards access, and the
        /// posted search is rewritten with the caller's scope before the query runs.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityUserPrivileges.SecurityUser })]
        public ActionResult SecurityUser_Read([DataSourceRequest] DataSourceRequest request, SecurityUserSearch securityUserSearch)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            // User code and admin flag always come from the session user and override anything
            // posted, so the repository filters by the caller rather than by the request.
            securityUserSearch.SrchUserCode = CurrentUser.UserCode;
            securityUserSearch.SrchIsAdmin = Convert.ToInt32(CurrentUser.IsAdmin);
            // When no active filter is posted, only active users are listed.
            securityUserSearch.SrchIsActive = securityUserSearch.SrchIsActive ?? YesNo.Yes;

            // Location filter: with no single location chosen, every location assigned to the
            // current user is searched; otherwise the list holds just the chosen code, e.g.
            // SrchLocationCode 3 gives [3].
            securityUserSearch.SrchLocationCodeList = new List<byte>();

            if (!securityUserSearch.SrchLocationCode.HasValue) { 
                CurrentUser.UserLocations.ForEach(item => { securityUserSearch.SrchLocationCodeList.Add(item.LocationCode); });
            }
            else
                securityUserSearch.SrchLocationCodeList.Add((byte)securityUserSearch.SrchLocationCode);

            // The current user's sections and employees further narrow the result. Employee codes
            // are cast to int? to match the search model's list type.
            securityUserSearch.SrchUserSections = CurrentUser.UserSections; 
            securityUserSearch.SrchUserEmployees = CurrentUser.UserEmployees.Cast<int?>().ToList();

            var model = securityUserRepository.GetAllByLocationList(securityUserSearch);
            // Kendo applies paging, sorting and filtering from the DataSourceRequest to the
            // returned list.
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shows the add or edit form. strId is an encrypted user code; null, or a value that
        /// decrypts to 0, means a new user.
        /// </summary>
        public ActionResult Save(string strId)
        { 
            var intId = 0;

            if (strId != null)
                intId = GetDecryptedParam(strId);

            // When an existing user is opened by someone without the CommForgotPassword privilege,
            // the view receives IsEdit = true.
            if (!CheckAuthorization((int)SecurityUserPrivileges.CommForgotPassword) && intId != 0)
            {
                ViewBag.IsEdit = true;
            }

            // Editing needs the common Edit privilege and adding needs Add. The check runs after
            // decryption because the decoded id decides which one applies.
            CommonPrivileges securityUserPrivileges;
            if (intId != 0)
                securityUserPrivileges = CommonPrivileges.Edit;
            else
                securityUserPrivileges = CommonPrivileges.Add;

            if (!CheckAuthorization((int)securityUserPrivileges))
                return View(UnAuthorized);
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            SecurityUserModel securityUser;
            if (intId != 0)
            {
                ViewBag.HasValue = true;
                securityUser = securityUserRepository.GetById(intId);
                // Picture lookup for the form. Any exception in this block is caught and ignored,
                // which leaves UserImage unset while the form still opens.
                try
                {
                    if (securityUser.EmployeeCode.HasValue)
                    {
                        //Employee
                        var sex = securityUser.Employee.Sex;

                        // Fallback picture chosen by Sex: true gives the man image, false the
                        // woman image, null the anonymous image.
                        var imageFile = sex == true ? "~/Content/ManEmployee.png" : (sex == false ? "~/Content/WomanEmployee.png" : "~/Content/anymnousImage.png");
                        var currentLogedInLocation = CommonHelper.SelectedBranch;
                        // The employee folder is named by EmployeeGuide, or by the employee code
                        // when the guide is empty. The POST Save uses the same rule when it writes
                        // the picture.
                        var empGuide = string.IsNullOrEmpty(securityUser.Employee.EmployeeGuide) ? securityUser.Employee.EmployeeCode.ToString() : securityUser.Employee.EmployeeGuide;
                        var filepath = currentLogedInLocation.BranchFolder + "/EmployeesImage/" + empGuide;
                        // A missing folder is created even here, so opening the form has this
                        // file-system side effect.
                        if (!Directory.Exists(Server.MapPath(filepath)))
                        {
                            Directory.CreateDirectory(Server.MapPath(filepath));
                        }
                        // Employee pictures are stored as 0.Png; when that file is absent, the
                        // fallback chosen above is shown.
                        var pathImg = filepath + "/0.Png";
                        if (System.IO.File.Exists(Server.MapPath(pathImg)))
                        {
                            securityUser.UserImage = Url.Content(pathImg);
                        }
                        else
                        {
                            securityUser.UserImage = Url.Content(imageFile);
                        }
                    }
                    else //in case its not employee
                    {
                        var currentLogedInLocation = CommonHelper.SelectedBranch;
                        // Non-employee users have one picture each in the branch UserImage folder,
                        // named by security user code, e.g. 57.Png for user 57.
                        var filepath = currentLogedInLocation.BranchFolder + "/UserImage";
                        if (!Directory.Exists(Server.MapPath(filepath)))
                        {
                            Directory.CreateDirectory(Server.MapPath(filepath));
                        }
                        var pathImg = filepath + string.Format("/{0}.Png", securityUser.SecurityUserCode);
                        if (System.IO.File.Exists(Server.MapPath(pathImg)))
                        {
                            securityUser.UserImage = Url.Content(pathImg);
                        }
                        else
                        {
                            securityUser.UserImage = Url.Content("~/Content/anymnousImage.png");
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                // Defaults for a new user: Arabic mobile language, skin-2, active, editable and
                // security level 0.
                securityUser = new SecurityUserModel() { MobileLang = "ar", Skin = "skin-2", IsActive = true, IsEditable = true, SecurityLevel = 0 };
            }

            // An empty signature gets the anonymous placeholder. The POST Save recognises that
            // file name and stores null instead of it.
            if (string.IsNullOrEmpty(securityUser.SignaturePhoto))
            {
                securityUser.SignaturePhoto = Url.Content("~/Content/anymnousImage.png");
            }

            // Ajax requests get the form as a partial view; other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(securityUser);
            return View(securityUser);
        }
        /// <summary>
        /// Mails the address in the MailUserNameForPermissionUsersCount config parameter to say
        /// that this branch has begun using its additional permission-user allowance. The license
        /// checks call it once the active count has reached the base license but is still below
        /// base plus allowance.
        /// </summary>
        private void SendEmailForAdditionalUsersCount()
        {
            var mailUserNameConfigPara = CommonHelper.GetConfigParameter("MailUserNameForPermissionUsersCount");

            var emailToSend = mailUserNameConfigPara.ConfigValue;
            // The display name is the local part before '@'. A value without '@' is used whole,
            // and MailAddress throws on an address it cannot parse.
            var emailToDispay = emailToSend.Split('@')[0];
            // This text names the selected branch's database and is passed as the mail body.
            var dbName = "Client( " + CommonHelper.SelectedBranch.DatabaseName + ") reached to maximum allowed users count and used Additional Permission Users Count ";

            var toMailList = new List<MailAddress>() {
                new MailAddress(emailToSend ,emailToDispay ),
            };
            // A null EmailFilesFolder is mapped as an empty string. The record code is 0 because
            // the mail concerns no single user.
            SendMailWithEmbeddedImagesAsync(ConnectionString, toMailList, null, null, "Additional Permission Users Count", dbName, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "AdditionalPermissionUsersCount", 0, (byte)ERPModule.Common);
        }
        /// <summary>
        /// Pre-check before adding a user. It returns a one-item tuple (true) when another user
        /// fits, or (false, limit message) when it does not.
        /// </summary>
        public ActionResult ChaeckActiveUsersCount()
        {
            bool inventoryIsLicensed = false;

            // Module 12's license flag is passed to the branch license lookup. If reading it
            // fails, the error is logged and the flag stays false.
            try
            {
                inventoryIsLicensed = new AppModuleRepository(ConnectionString, CurrentLanguage).GetById(12).IsLicensed;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Inventory not exist in app Moduel table", false);
            }

            // License figures come from the application database (AppConnectionString), not the
            // branch database.
            var branchModel = new BranchLicenseSetupRepository(AppConnectionString).GetBranchLicenseByClientCode(ClientCode, CommonHelper.SelectedBranch.BranchId.GetValueOrDefault(), inventoryIsLicensed);
            int activeUserCount = branchModel.ActiveUserCount;
            int userCountLicense = Convert.ToInt32(branchModel.UsersCountLicense);

            // Example: 10 active users, 10 licensed and 3 permission users give a limit of 13, so
            // 10 < 13 sends the notice mail and returns true. With 13 active it returns false.
            // With 0 permission users, reaching 10 already returns false.
            if (branchModel.ActiveUserCount >= userCountLicense)
            {
                int permissionUsersCountLicense = Convert.ToInt32(branchModel.PermissionUsersCountLicense);
                if (permissionUsersCountLicense > 0)
                {
                    userCountLicense += permissionUsersCountLicense;
                    if (activeUserCount >= userCountLicense)
                        return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedUsers), JsonRequestBehavior.AllowGet);
                    else
                        SendEmailForAdditionalUsersCount();
                }
                else
                    return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedUsers), JsonRequestBehavior.AllowGet);
            }

            return Json(new Tuple<bool>(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates or updates a user. It returns Tuple(false, message) on a rejection, or
        /// Tuple(success, message, image path) once the repository has run. The order is fixed:
        /// blocked-word check, password restore, model validation, license check for new users,
        /// employee picture files, password policy, repository save, branch propagation, mail, then
        /// session, temp cleanup and audit on success.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Save(SecurityUserModel model)
        {
            // This uses the dedicated Save privilege, not the Add/Edit pair that the GET form
            // checks.
            if (!CheckAuthorization((int)SecurityUserPrivileges.Save))
                return View(UnAuthorized);
            
            ActionResult actionToReturn;
            // The save is rejected only when the remote call succeeded and answered false. A
            // failed call lets the save continue.
            WebApiResponse<bool> apiResponseDto =  await _appService.CheckIsPasswordContainsBlockedWord(model.Password);
            
            if(apiResponseDto.IsSucceded && !apiResponseDto.Response)
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgPasswordIsBlock));
            }

            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            
            // Config flag for mailing new or updated users. Convert.ToBoolean throws if the stored
            // value is not a boolean string.
            bool sendEmail = Convert.ToBoolean(CommonHelper.GetConfigParameter("SendEmailToNewOrUpdatedUser").ConfigValue);
            bool isUpdatePrintForm = true;

            // On edit, the form sends five asterisks in place of an unchanged password. The stored
            // password is reloaded and the update mail is switched off.
            if (model.SecurityUserCode.HasValue && model.Password == "*****")
            {
                // empty password, retrieve it from db
                model.Password = securityUserRepository.GetById(model.SecurityUserCode.GetValueOrDefault()).Password;
                isUpdatePrintForm = false;
            }
            // With mail enabled and the password unchanged, the update mail is switched back on
            // when the posted user name differs from the stored one.
            if (model.SecurityUserCode.HasValue && !isUpdatePrintForm && sendEmail)
                isUpdatePrintForm = model.UserName != securityUserRepository.GetById(model.SecurityUserCode.GetValueOrDefault()).UserName;

            if (!ModelState.IsValid)
            {
                return Json(new Tuple<bool, string>(false, GetModelError()));
            }

            // Only new users are counted against the license. This repeats the
            // ChaeckActiveUsersCount rule, but the module lookup here has no catch, so a failure
            // reaches the caller.
            if(!model.SecurityUserCode.HasValue)
            {
                AppModuleRepository appModuleRepository = new AppModuleRepository(ConnectionString, CurrentLanguage);

                bool inventoryIsLicensed = appModuleRepository.GetById(12).IsLicensed;

                BranchLicenseSetupRepository branch = new BranchLicenseSetupRepository(AppConnectionString);
                string ClientCode1 = ClientCode;
                    int BranchId = CommonHelper.SelectedBranch.BranchId.GetValueOrDefault();
                var branchModel = branch.GetBranchLicenseByClientCode(ClientCode1, BranchId, inventoryIsLicensed);
                int activeUserCount = branchModel.ActiveUserCount;
                int userCountLicense = Convert.ToInt32(branchModel.UsersCountLicense);
                if (activeUserCount >= userCountLicense)
                {
                    int permissionUsersCountLicense = Convert.ToInt32(branchModel.PermissionUsersCountLicense);
                    if (permissionUsersCountLicense > 0)
                    {
                        userCountLicense += permissionUsersCountLicense;
                        if (activeUserCount >= userCountLicense)
                            return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedUsers));
                        else
                            SendEmailForAdditionalUsersCount();
                    }
                    else
                        return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedUsers));
                }
            }
            
            // The stored entity is read before the update so the audit log can compare old and new
            // values.
            SecurityUserModel oldEntity = null;

            if (model.SecurityUserCode.HasValue)
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = securityUserRepository.GetById(model.SecurityUserCode.GetValueOrDefault());

            try
            {
                // Keeps the uploaded virtual path. UserImage is cleared before the repository save
                // and restored from this value afterwards.
                string imagePath = model.UserImage;

                try
                {
                    // Employee pictures are written here, before the save. Non-employee pictures
                    // are named by user code, so SaveUserImage writes them after the save instead.
                    // Failures here are caught and ignored.
                    if (!string.IsNullOrEmpty(model.UserImage))
                    {
                        if (model.EmployeeCode.HasValue)
                        {
                            var fileName = Path.GetFileName(model.UserImage);
                            var uploadedPath = Path.GetFullPath(model.UserImage);

                            // The folder name follows the same guide-or-code rule as the GET Save.
                            var employeeGuide = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeGuideByEmpCode(model.EmployeeCode.GetValueOrDefault());
                            var empGuide = !string.IsNullOrEmpty(employeeGuide) ? employeeGuide : model.EmployeeCode.ToString();
                            var fileFolder = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + empGuide;
                            if (!Directory.Exists(Server.MapPath(fileFolder)))
                            {
                                Directory.CreateDirectory(Server.MapPath(fileFolder));
                            }

                            var originalImage = fileFolder + "/0.Png";
                            // When a picture already exists, both 0.Png and 1.Png are replaced
                            // with the uploaded bytes unchanged, so on this path 1.Png is not
                            // resized.
                            if (System.IO.File.Exists(Server.MapPath(originalImage)))
                            {
                                // ReadImageFile runs before the delete. An upload that cannot be
                                // decoded as an image therefore throws and leaves the old file in
                                // place.
                                var file = ReadImageFile(model.UserImage);
                                System.IO.File.Delete(Server.MapPath(originalImage));
                                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(fileFolder), "0.Png"), file);

                                var smallImage = fileFolder + "/1.Png";
                                if (System.IO.File.Exists(Server.MapPath(smallImage)))
                                {
                                    System.IO.File.Delete(Server.MapPath(smallImage));
                                }
                                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(fileFolder), "1.Png"), file);
                            }
                            else
                            {
                                // First picture for this employee: the full image goes to 0.Png
                                // and a 40 by 55 pixel PNG copy goes to 1.Png.
                                var file = ReadImageFile(model.UserImage);
                                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(fileFolder), "0.Png"), file);

                                var smallImagePath = Path.Combine(Server.MapPath(fileFolder), "1.Png");
                                using (var imageStream = new MemoryStream(file))
                                using (var image = Image.FromStream(imageStream))
                                using (var smallImage = new Bitmap(image, new Size(40, 55)))
                                using (var smallImageStream = new MemoryStream())
                                {
                                    smallImage.Save(smallImageStream, ImageFormat.Png);
                                    System.IO.File.WriteAllBytes(smallImagePath, smallImageStream.ToArray());
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                // The repository never receives the image path.
                model.UserImage = null;
                // The anonymous placeholder becomes null. Any other value becomes a base64 data
                // URI, or is kept as it is when it already is one.
                if (!string.IsNullOrEmpty(model.SignaturePhoto))
                    model.SignaturePhoto = model.SignaturePhoto.Contains("anymnousImage.png") ? null : GetSignaturePhoto(model.SignaturePhoto);

                // A password that verifies as the configured default skips the policy check.
                if (!CheckIsDefaultPassword(model.Password))
                {
                    // Policy codes: -1 too short (the message shows the required length), -2 no
                    // digit, -3 no letter, -4 no symbol. A result of 1 leaves the message empty
                    // and the save goes on.
                    int isValid = CheckValidationPassword(model.Password, model.SecurityGroupCode, out int passwordCount);
                    string strMessage = string.Empty;
                    switch (isValid)
                    {
                        case -1:
                            strMessage = string.Format(SecurityUserRes.MsgPasswordCount, passwordCount);
                            break;

                        case -2:
                            strMessage = SecurityUserRes.MsgPasswordNumber;
                            break;
                        case -3:
                            strMessage = SecurityUserRes.MsgPasswordCharacters;
                            break;
                        case -4:
                            strMessage = SecurityUserRes.MsgPasswordSymbols;
                            break;

                    }
                    if (strMessage != string.Empty)
                    {
                        return Json(new Tuple<bool, string>(false, strMessage));
                    }
                }
                // The app connection string and selected branch id are set on the model before the
                // repository call.
                model.AppConnectionString = AppConnectionString;
                model.DefaultBranchId = CommonHelper.SelectedBranch.BranchId;
                // With AllLocations set, the posted location list is replaced by every location.
                // For a new user, each row's user code is 0 because SecurityUserCode is still
                // null.
                if (model.AllLocations)
                {
                    List<LocationModel> locations = new LocationRepository(ConnectionString, CurrentLanguage).GetLocations();
                    model.SecurityUserLocations = locations.Select(x => new SecurityUserLocationModel() { SecurityUserCode = model.SecurityUserCode.GetValueOrDefault(), LocationCode = x.LocationCode }).ToList();
                }

                if (model.SecurityUserCode.HasValue)
                {
                    // Read before Edit: a ClientUserCode that is already present means the user
                    // was general before this save.
                    bool isGeneralUser = model.ClientUserCode.HasValue;
                    securityUserRepository.Edit(model);

                    // Propagation runs only after a successful edit. A user that was already
                    // general is updated in all branches; a user becoming general is added to
                    // them.
                    if (model.IsGeneral && isGeneralUser && securityUserRepository.OperationResult > 0)
                    {
                        securityUserRepository.UpdateUserToAllBranches(model, ClientCode, CurrentUser.SelectedBranchId);
                    }
                    else if (model.IsGeneral && !isGeneralUser && securityUserRepository.OperationResult > 0)
                    {
                        securityUserRepository.AddUserToAllBranches(model, ClientCode, CurrentUser.SelectedBranchId);
                    }

                    #region Send Email to Updated User
                    // The update mail goes to the addresses GetToMailingList derives from this
                    // model, with the template body rendered by GetEmailTemplate.
                    if (sendEmail && isUpdatePrintForm)
                    {
                        var emailTemplateCodes = EmailTemplateCodes.SendEmailToUpdatedUser;
                        var emailTemplate = GetEmailTemplate(model, emailTemplateCodes);

                        var securityUsersToSend = new List<SecurityUserModel>();
                        securityUsersToSend.Add(model);
                        var toMailList = GetToMailingList(securityUsersToSend);
                        if (toMailList != null && toMailList.Any())
                            SendMailWithEmbeddedImagesAsync(ConnectionString, toMailList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "SendEmailToUpdatedUser", model.SecurityUserCode.GetValueOrDefault(), (byte)ERPModule.Common);
                    }
                    #endregion

                }
                else
                {
                    // Add returns the new user code, which the new-user mail, SaveUserImage and
                    // the audit log then use.
                    model.SecurityUserCode = securityUserRepository.Add(model);

                    // A new general user is copied to all branches only when the add succeeded.
                    if (model.IsGeneral && securityUserRepository.OperationResult > 0)
                    {
                        securityUserRepository.AddUserToAllBranches(model, ClientCode, CurrentUser.SelectedBranchId);
                    }

                    #region Send Email to New User
                    if (sendEmail)
                    {
                        var emailTemplateCodes = EmailTemplateCodes.SendEmailToNewUser;
                        var emailTemplate = GetEmailTemplate(model, emailTemplateCodes);

                        var securityUsersToSend = new List<SecurityUserModel>();
                        securityUsersToSend.Add(model);
                        var toMailList = GetToMailingList(securityUsersToSend);
                        if (toMailList != null && toMailList.Any())
                            SendMailWithEmbeddedImagesAsync(ConnectionString, toMailList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "SendEmailToNewUser", model.SecurityUserCode.GetValueOrDefault(), (byte)ERPModule.Common);
                    }
                    #endregion
                }
                bool success;
                string response;

                // Branches on the last repository OperationResult; the per-case comments give each
                // code's meaning.
                switch (securityUserRepository.OperationResult)
                {
                    case int result when result > 0: // User saved successfully
                        success = true;
                        response = ValidationMessageRes.SaveSuccess;
                        
                        // Restores the uploaded path so SaveUserImage can copy it and the response
                        // can return it.
                        model.UserImage = imagePath;
                        SaveUserImage(model);

                        // When users edit their own account, the session copy of LoggedUser is
                        // refreshed with the new picture path.
                        if (model.SecurityUserCode == CurrentUser.UserCode)
                        {
                            LoggedUser loggedUser = CurrentUser;
                            loggedUser.UserImage = model.UserImage;
                            Session["LoggedUser"] = loggedUser;
                        }

                        // Files staged in the user's temp folder are removed only after a
                        // successful save.
                        ClearTempImage();

                        //audit
                        if (AppSettings.AuditingDataEnabled)
                            LogDataSave(model.SecurityUserCode.GetValueOrDefault(), oldEntity);
                        break;
                    case -2: // Employee already exist
                        success = false;
                        response = SecurityUserRes.EmployeeAlreadyExist;
                        break;
                    case -1: // User name already exist
                        success = false;
                        response = SecurityUserRes.UserNameAlreadyExist;
                        break;
                    default: // General error
                        success = false;
                        response = ValidationMessageRes.SaveFailed;
                        break;
                }
                // The third tuple item is the uploaded image path, or null when no picture was
                // sent.
                actionToReturn = Json(new Tuple<bool, string, string>(success, response, model.UserImage));
            }
            catch (Exception ex)
            {
                // Unexpected errors are logged and turned into the general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Save Security User Error", false);
                actionToReturn = Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }
            return actionToReturn;
        }

        /// <summary>
        /// True when EncryptionManager.Verify matches the DefualtPassword config value against the
        /// given password.
        /// </summary>
        private bool CheckIsDefaultPassword(string password)
        {
            var ConfigurationParameter = CommonHelper.GetConfigParameter("DefualtPassword");

            return BLL.Base.EncryptionManager.Verify(ConfigurationParameter.ConfigValue, password);
        }

        /// <summary>
        /// Loads a template by code and renders its body through RazorParse with the user's English
        /// name, Arabic name and user name. Body is overwritten on the returned model; Subject is
        /// left as stored.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(SecurityUserModel securityUser, EmailTemplateCodes emailTemplateCode)
        {

            EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCode);


            SendEmailToUserFields sendEmailToUserFields = new SendEmailToUserFields()
            {
                UserNameEn = securityUser.Name,
                UserNameAr = securityUser.Arabic_Name,
                UserName = securityUser.UserName
            };

            emailTemplate.Body = emailTemplate.Body.RazorParse(sendEmailToUserFields);

            return emailTemplate;
        }
        /// <summary>
        /// Writes a non-employee user's picture to BranchFolder/UserImage/{code}.Png once the save
        /// has produced the code; employee pictures are skipped here. Any error is caught and
        /// ignored, so the save result already chosen is unaffected.
        /// </summary>
        private void SaveUserImage(SecurityUserModel model)
        {
            try
            {
                if (!string.IsNullOrEmpty(model.UserImage))
                {
                    if (!model.EmployeeCode.HasValue)
                    {
                        var fileName = Path.GetFileName(model.UserImage);
                        var uploadedPath = Path.GetFullPath(model.UserImage);

                        var currentLogedInLocation = CommonHelper.SelectedBranch;
                        var fileFolder = currentLogedInLocation.BranchFolder + "/UserImage";
                        if (!Directory.Exists(Server.MapPath(fileFolder)))
                        {
                            Directory.CreateDirectory(Server.MapPath(fileFolder));
                        }

                        string updatedFileName = fileFolder + string.Format("/{0}.Png", model.SecurityUserCode);
                        if (System.IO.File.Exists(Server.MapPath(updatedFileName)))
                        {
                            //then delete
                            var file = ReadImageFile(model.UserImage);
                            // The new bytes were read before this delete, so a failed read keeps
                            // the old picture.
                            System.IO.File.Delete(Server.MapPath(updatedFileName));

                            //save new 
                            var savedFileName = string.Format("{0}.Png", model.SecurityUserCode);
                            System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(fileFolder), savedFileName), file);

                        }
                        else
                        {
                            var savedFileName = string.Format("{0}.Png", model.SecurityUserCode);
                            var currentPath = Path.Combine(Server.MapPath(fileFolder), savedFileName);
                            var file = ReadImageFile(model.UserImage);
                            System.IO.File.WriteAllBytes(currentPath, file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Audit entry for an insert or update. The request, user code and connection strings are
        /// read on the request thread and captured by a background thread, which reloads the user
        /// and calls LogAsync. The action returns without waiting for it.
        /// </summary>
        private void LogDataSave(int securityUserCode, SecurityUserModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            // The password is encrypted on the old copy here and on the new copy inside the thread
            // before either reaches the log.
            if (oldEntity != null)
                oldEntity.Password = BLL.Base.EncryptionManager.Encrypt(oldEntity.Password);
            new Thread(delegate (object t)
            {
                // The new state is read back from the database, so the log shows what was stored
                // rather than what was posted.
                var newEntity = new SecurityUserRepository(connectionString, CurrentLanguage).GetById(securityUserCode);
                newEntity.Password = BLL.Base.EncryptionManager.Encrypt(newEntity.Password);

                if (oldEntity != null && newEntity.UserName.ToLower() == oldEntity.UserName.ToLower())
                {
                    // just add something as a dummy to be sure that it is not similar to old user name
                    newEntity.UserName = "UserName_" + newEntity.UserName;
                }

                // A null oldEntity marks an insert; otherwise the entry is an edit. Remarks are
                // given in English and Arabic.
                var loggingModels = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Security User " : "Updating Security User ",
                    RemarksAr = oldEntity == null ? "إضافةالمستخدمين " : "تعديل المستخدمين",
                    AuditType = (oldEntity == null ? AuditTypes.Insert : AuditTypes.Edit)
                };

                LogAsync(request, userCode, SystemMenus.SecurityUser, new List<LoggingModel>(){ loggingModels },
                connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
        /// <summary>
        /// Checks a password against the group's policy in this order: length, digit, letter,
        /// symbol. The first failure returns its code, and passwordCount always reports the
        /// required length. Example: with length 8 and digits required, 'abcdefgh' passes the
        /// length test, has no digit, and returns -2.
        /// </summary>
        private int CheckValidationPassword(string strPassword, int securityGroupCode, out int passwordCount)
        {
            // The policy is read with English as the language, whatever the current UI language
            // is.
            PasswordPolicyModel PasswordPolicy = new SecurityRepository(ConnectionString, Languages.English).GetUserPasswordPolicyToChangePassword(securityGroupCode);
            passwordCount = PasswordPolicy.SecurityPasswordCount;
            if (strPassword.Length < PasswordPolicy.SecurityPasswordCount)
            {
                return -1;
            }
            if (PasswordPolicy.SecurityPasswordNumber==true && CheckPasswordType(strPassword, PasswordCheck.Number)==false)
            {
                return -2;
            }
            // Lower-casing first lets upper-case Latin letters count as letters.
            if (PasswordPolicy.SecurityPasswordCharacters==true && CheckPasswordType(strPassword.ToLower(), PasswordCheck.Characters) == false)
            {
                return -3;
            }
            if (PasswordPolicy.SecurityPasswordSymbols==true && CheckPasswordType(strPassword, PasswordCheck.Symbols) == false)
            {
                return -4;
            }
            return 1;
        }
        /// <summary>
        /// True when at least one character of the password belongs to the requested class. An
        /// unknown class returns false.
        /// </summary>
        private bool CheckPasswordType(string strPassword, PasswordCheck strCheck)
        {
            string strCharacters = "abcdefghijklmnopqrstuvwxyz";
            string strSymbols = "!@#$%^&*?_~";
            switch (strCheck)
            {
                case PasswordCheck.Number:
                    // char.IsNumber also accepts non-ASCII numerals such as Arabic-Indic digits.
                    return strPassword.Any(char.IsNumber);

                case PasswordCheck.Characters:
                    // Only the 26 Latin letters count; letters from other scripts do not.
                    return strPassword.Any(enteredCharacters => strCharacters.Contains(enteredCharacters.ToString()));

                case PasswordCheck.Symbols:
                    // Only these eleven symbols count, so a password whose only symbols are '-' or
                    // '.' fails the symbol rule.
                    return strPassword.Any(enteredCharacters => strSymbols.Contains(enteredCharacters.ToString()));

                default:
                    return false;
            }
        }
        /// <summary>
        /// Deletes the files directly inside the current user's temp archive folder; subfolders and
        /// the folder itself remain.
        /// </summary>
        private void ClearTempImage()
        {
            var userFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);

            if (Directory.Exists(userFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(userFolder);
                foreach (FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }
            }
        }
        /// <summary>
        /// Returns an image as a data URI. Input that already contains the gif base64 prefix comes
        /// back unchanged; otherwise the file at that virtual path is read and prefixed, whatever
        /// its real format.
        /// </summary>
        private string GetUserImage(string userImage)
        {
            if (userImage.Contains("data:image/gif;base64,"))
                return userImage;
            byte[] imageArray = ReadImageFile(userImage);
            string base64 = "data:image/gif;base64," + Convert.ToBase64String(imageArray);
            return base64;
        }
        /// <summary>
        /// Same conversion for signatures, so the saved signature is a data URI string rather than
        /// a path.
        /// </summary>
        private string GetSignaturePhoto(string signaturePhoto)
        {
            if (signaturePhoto.Contains("data:image/gif;base64,"))
                return signaturePhoto;
            byte[] imageArray = ReadImageFile(signaturePhoto);
            string base64 = "data:image/gif;base64," + Convert.ToBase64String(imageArray);
            return base64;
        }
        /// <summary>
        /// Reads the file at a virtual path and decodes it once with Image.FromStream only to
        /// validate it; a file that is not an image throws. The original bytes are returned
        /// unchanged, not re-encoded to PNG.
        /// </summary>
        private byte[] ReadImageFile(string virtualPath)
        {
            byte[] file = System.IO.File.ReadAllBytes(Server.MapPath(virtualPath));
            using (var stream = new MemoryStream(file))
            using (Image.FromStream(stream))
            {
            }
            return file;
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)SecurityUserPrivileges.Delete))
            {
                return View(UnAuthorized);
            }
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            SecurityUserModel oldEntity = null;

            // get the entity first to be logged later
            if (AppSettings.AuditingDataEnabled)
                oldEntity = securityUserRepository.GetById(id);

            try
            {
                securityUserRepository.Delete(id);
                bool success;
                string response;

                if (securityUserRepository.OperationResult > 0)
                {
                    success = true;
                    response = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    if (securityUserRepository.OperationResult == -1)
                    {
                        response = SecurityUserRes.MsgSecurityUserRelatedToOther;
                    }
                    else
                    {
                        response = ValidationMessageRes.DeleteFailed;
                    }
                }
                // The delete is audited only after it succeeded, using the entity read before it.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(new Tuple<bool, string>(success, response));

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Delete Security User Error", false);
            }
            // Reached only after an exception has been logged.
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Logs the delete on a background thread; only the old entity is recorded and no new
        /// entity is set.
        /// </summary>
        private void LogDataDelete(SecurityUserModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            new Thread(delegate (object t)
            {
                string remarks = "Removing Security User";
                string remarksAr = "حذف المستخدمين   ";

                List<LoggingModel> logList = new List<LoggingModel>();
                logList.Add(new LoggingModel() { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });
                LogAsync(request, userCode, SystemMenus.SecurityUser, logList,
                connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
        /// <summary>
        /// Search for pickers. The location is forced to the current user's and only active users
        /// (1) are returned, whatever was posted.
        /// </summary>
        public ActionResult SearchSecurityUsers([DataSourceRequest] DataSourceRequest request, SecurityUserSearch securityUserSearch)
        {
            if (securityUserSearch == null)
                securityUserSearch = new SecurityUserSearch();
            securityUserSearch.SrchLocationCode = CurrentUser.LocationCode;
            securityUserSearch.SrchIsActive = 1;

            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            List<SecurityUserModel> securityUserList = securityUserRepository.GetAll(securityUserSearch);
            return Json(securityUserList.ToDataSourceResult(request));
        }
        [HttpPost]
        public ActionResult GetEmployeesByLocations([DataSourceRequest] DataSourceRequest request, List<byte?> locationCode)
        {
            // When no locations are selected, an empty JSON array is returned without a query.
            if (locationCode == null || locationCode.Count == 0)
                return Json(new List<EmployeeModel>());

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            List<EmployeeModel> employeeList = employeeRepository.GetEmployeesByLocations(locationCode, CurrentCountry);
            return Json(employeeList.ToDataSourceResult(request));
        }

        /// <summary>
        /// Users of a group at the current user's location, restricted to the current user's
        /// employees.
        /// </summary>
        public ActionResult FindSecurityUserPrivilege([DataSourceRequest] DataSourceRequest request, int? groupCode)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var employeesCodeList = CurrentUser.UserEmployees.Cast<int?>().ToList();
            var securityUserList = securityUserRepository.FindUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode, groupCode, employeesCodeList);
            return Json(securityUserList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same lookup as FindSecurityUserPrivilege, without the employee restriction.
        /// </summary>
        public ActionResult FindSecurityUsers([DataSourceRequest] DataSourceRequest request, int? groupCode)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.FindUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode, groupCode);
            return Json(securityUserList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// All users at the current location, returned as plain JSON without Kendo shaping.
        /// </summary>
        public ActionResult FindAllSecurityUsers()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.FindUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode, null);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Active users matching Filter, through the by-group query. The location defaults to the
        /// current user's. When DisplayAllUserInChangeSign is false the list is limited to the
        /// user's employees; otherwise null is passed for that list.
        /// </summary>
        public ActionResult FindSecurityUsersFilter(string Filter, int? locationCode)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var displayAllUserInChangeSign = Convert.ToBoolean(CommonHelper.GetConfigParameter("DisplayAllUserInChangeSign").ConfigValue);

            List<int?> employeesCodeList = null;
            if (!locationCode.HasValue)
                locationCode = CurrentUser.LocationCode;
            if (!displayAllUserInChangeSign)
                employeesCodeList = CurrentUser.UserEmployees.Cast<int?>().ToList();
            var securityUserList = securityUserRepository.FindAllUsersActiveByGroup(locationCode.GetValueOrDefault(), CurrentUser.UserCode, null, employeesCodeList, Filter, CurrentCountry);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same inputs as FindSecurityUsersFilter, but it calls FindAllUsersActive instead of the
        /// by-group query.
        /// </summary>
        public ActionResult FindSecurityUsersFilterForChangeSignatur(string Filter, int? locationCode)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var displayAllUserInChangeSign = Convert.ToBoolean(CommonHelper.GetConfigParameter("DisplayAllUserInChangeSign").ConfigValue);

            List<int?> employeesCodeList = null;
            if (!locationCode.HasValue)
                locationCode = CurrentUser.LocationCode;
            if (!displayAllUserInChangeSign)
                employeesCodeList = CurrentUser.UserEmployees.Cast<int?>().ToList();
            var securityUserList = securityUserRepository.FindAllUsersActive(locationCode.GetValueOrDefault(), CurrentUser.UserCode, null, employeesCodeList, Filter, CurrentCountry);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the two filters above, a missing locationCode is passed on as null rather than
        /// defaulted.
        /// </summary>
        public ActionResult FindAllSecurityUsersFilter(string Filter, int? locationCode)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var displayAllUserInChangeSign = Convert.ToBoolean(CommonHelper.GetConfigParameter("DisplayAllUserInChangeSign").ConfigValue);

            List<int?> employeesCodeList = null;
            if (!displayAllUserInChangeSign)
                employeesCodeList = CurrentUser.UserEmployees.Cast<int?>().ToList();
            var securityUserList = securityUserRepository.FindAllUsersByGroup(locationCode, CurrentUser.UserCode, null, employeesCodeList, Filter);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// All users at the current location, with an empty filter and no employee restriction.
        /// </summary>
        public ActionResult FindAllUsers()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.FindAllUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode, null, null, "");
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Filtered search where the location defaults to the current user's, with no employee
        /// restriction.
        /// </summary>
        public ActionResult FindAllUsersFilter(string Filter, int? locationCode)
        {
            if (!locationCode.HasValue)
                locationCode = CurrentUser.LocationCode;
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.FindAllUsersByGroup(locationCode, CurrentUser.UserCode, null, null, Filter);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ActivateUser(int userCode, bool isActive)
        {
            if (!CheckAuthorization((int)SecurityUserPrivileges.Edit))
            {
                return View(UnAuthorized);
            }

            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            if (isActive == true)// Activate User
            {
                // check if allowed user license is less than used license
                AppModuleRepository appModuleRepository = new AppModuleRepository(ConnectionString, CurrentLanguage);

                bool inventoryIsLicensed = appModuleRepository.GetById(12).IsLicensed;
                BranchLicenseSetupRepository branch = new BranchLicenseSetupRepository(AppConnectionString);
                var branchModel = branch.GetBranchLicenseByClientCode(ClientCode, CommonHelper.SelectedBranch.BranchId.GetValueOrDefault(), inventoryIsLicensed);
                int activeUserCount = branchModel.ActiveUserCount;
                int userCountLicense = Convert.ToInt32(branchModel.UsersCountLicense);
                if (activeUserCount >= userCountLicense)
                {

                    int permissionUsersCountLicense = Convert.ToInt32(branchModel.PermissionUsersCountLicense);
                    if (permissionUsersCountLicense > 0)
                    {
                        userCountLicense += permissionUsersCountLicense;
                        if (activeUserCount >= userCountLicense)
                            return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedActiveUsers));
                        else
                            SendEmailForAdditionalUsersCount();
                    }
                    else
                        return Json(new Tuple<bool, string>(false, SecurityUserRes.MsgYouReachedMaxAllowedActiveUsers));
                }   
            }

            SecurityUserModel oldEntity = null;

            // get the entity first to be logged later
            if (AppSettings.AuditingDataEnabled)
                oldEntity = securityUserRepository.GetById(userCode);

            try
            {
                securityUserRepository.ActivateUser(userCode, isActive);
                bool success;
                string response;

                // On success the change is audited through LogDataSave. Because oldEntity is set,
                // it is logged as an edit.
                if (securityUserRepository.OperationResult > 0)
                {
                    success = true;
                    response = ValidationMessageRes.SaveSuccess;

                    //audit
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(userCode, oldEntity);
                }
                else
                {
                    success = false;
                    response = ValidationMessageRes.SaveFailed;
                }

                return Json(new Tuple<bool, string>(success, response));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Activate Security User Error", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Builds the report's SQL where clause from the search and passes it in ViewBag.Filter.
        /// The clause starts with 'where 1=1' so every condition can begin with And. Text values go
        /// inside N'...' with single quotes doubled, e.g. Ab'c becomes N'Ab''c'; numeric values are
        /// appended as NullableToString renders them.
        /// </summary>
        public ActionResult Report(SecurityUserSearch securityUserSearch)
        {


            StringBuilder builder = new StringBuilder();
            //filter
            builder.AppendLine("where 1=1 ");

            if (!string.IsNullOrEmpty(securityUserSearch.SrchUserName))
            {
                builder.AppendLine("And  [SecurityUser].[Name] =N'" + securityUserSearch.SrchUserName.Replace("'", "''") + "'");
            }
            if (securityUserSearch.SrchSecurityGroupCode.HasValue)
            {
                builder.AppendLine("And  [SecurityGroup].[SecurityGroupCode]= " + securityUserSearch.SrchSecurityGroupCode.NullableToString() + "");
            }
            if (securityUserSearch.SrchEmpCode.HasValue)
            {
                builder.AppendLine("And  [Employees].[EmployeeCode]= " + securityUserSearch.SrchEmpCode.NullableToString() + "");
            }
            if (!string.IsNullOrEmpty(securityUserSearch.SrchDivitionCode))
            {
                builder.AppendLine("And  [Divisions].[DivisionCode]= N'" + securityUserSearch.SrchDivitionCode.Replace("'", "''") + "'");
            }
            if (securityUserSearch.SrchIsActive.HasValue)
            {
                builder.AppendLine("And [SecurityUser].[IsActive]= " + securityUserSearch.SrchIsActive.NullableToString() + "");
            }

            ViewBag.Filter = builder.ToString();
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }
        /// <summary>
        /// Users of a group at a given location. displayAllEmployees skips the employee
        /// restriction. Otherwise the employee list comes from the session when the location is the
        /// user's own, or is looked up for that location.
        /// </summary>
        public ActionResult GetSecurityUserPrivilege(int? groupCode, byte locationCode, bool displayAllEmployees, bool isActiveOnly = true)
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            List<SecurityUserModel> securityUserList = new List<SecurityUserModel>();

            if (displayAllEmployees)
            {
                 securityUserList = securityUserRepository.FindUsersByGroup(locationCode, CurrentUser.UserCode, groupCode, isActiveOnly);
            }
            else
            {
                List<int?> employeesCodeList = new List<int?>();

                if (CurrentUser.LocationCode == locationCode)
                    employeesCodeList = CurrentUser.UserEmployees.Cast<int?>().ToList();
                else
                    employeesCodeList = securityUserRepository.GetUserEmployees(CurrentUser.UserCode, locationCode).Cast<int?>().ToList();
                
                securityUserList = securityUserRepository.FindUsersByGroup(locationCode, CurrentUser.UserCode, groupCode, employeesCodeList, isActiveOnly);
            }

            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Users returned by GetUsersForRecruitMent for the current location.
        /// </summary>
        public ActionResult GetUsersForRecruitMent()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.GetUsersForRecruitMent(CurrentUser.LocationCode);
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the repository's GetGeneralUser list as JSON.
        /// </summary>
        public ActionResult GetGeneralUser()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUserList = securityUserRepository.GetGeneralUser();
            return Json(securityUserList, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Reports success or the general error according to the repository's boolean result.
        /// </summary>
        public ActionResult UpdateSecurityUserFromEmployee()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            if (securityUserRepository.UpdateSecurityUserFromEmployee())
                return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess));
            else
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        public ActionResult ResetDeviceId(int id)
        {
            if (!CheckAuthorization((int)SecurityUserPrivileges.SecurityUser))
            {
                return View(UnAuthorized);
            }
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            try
            {
                securityUserRepository.ResetUserDeviceId(id);
                bool success;
                string response;

                if (securityUserRepository.OperationResult > 0)
                {
                    success = true;
                    response = SecurityUserRes.MsgResetDeviceIdDon;
                }
                else
                {
                    success = false;
                    response = ValidationMessageRes.GeneralError;
                }

                return Json(new Tuple<bool, string>(success, response));

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Reset Device Id Error", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }



        [HttpPost]
        public ActionResult ResetLoginLogs(int id)
        {
            if (!CheckAuthorization((int)SecurityUserPrivileges.SecurityUser))
            {
                return View(UnAuthorized);
            }
            try
            {
                SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                securityRepository.ResetLoginLogs(id, CurrentUser.Client.ExceededLoginErrorTryAfterMinutes);

                if (securityRepository.OperationResult > 0)
                {
                    return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess));
                }
                else
                {
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.SaveFailed));
                }
            }
            catch (Exception e)
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }

        }

        /// <summary>
        /// Renders a forgot-password template with the user name and verification code; it
        /// overwrites the template body and returns it.
        /// </summary>
        private string GetEmailBodyFields(SecurityUserForgotPasswordModel securityUserForgotPassword, EmailTemplateModel emailTemplate)
        {
            ForgotPasswordFields forgotPasswordFields = new ForgotPasswordFields()
            {
                UserName = securityUserForgotPassword.UserName,
                VercationCode = securityUserForgotPassword.VercationCode.ToString()
            };
            emailTemplate.Body = emailTemplate.Body.RazorParse(forgotPasswordFields);

            return emailTemplate.Body;
        }
        [HttpGet]
        public ActionResult RestPasswordRandom(int securityUserCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var model = securityUserRepository.GetById(securityUserCode);

            if (string.IsNullOrEmpty(model.Email))
            {
                var empCodeList = new List<int?>();
                empCodeList.Add(model.EmployeeCode);

                var employee = securityUserRepository.EmployeeByEmployeeCode(empCodeList).FirstOrDefault(emp => emp.EmployeeCode == model.EmployeeCode);
                if (employee != null)
                    model.Email = employee.EMail;
            }

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        public ActionResult SaveRestPasswordRandom(string username, string email)
        {
            if (!CheckAuthorization((int)SecurityUserPrivileges.SecurityUser))
            {
                return View(UnAuthorized);
            }
            try
            {
                if (string.IsNullOrEmpty(username))
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgUserNameRequired));
                if (string.IsNullOrEmpty(email))
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgEmailRequired));

                if (!IsValidEmailAddress(email))
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.EmailNotValidToSendEmail));


                var securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                string returnMsg = string.Empty;
                var user = new SecurityUserModel();
                bool isSuccess = securityRepository.IsUserNameValid(username, out returnMsg, out user);
                if (!isSuccess)
                    return Json(new Tuple<bool, string>(false, returnMsg));

                // The random password is set only on the model for now. RandomPassword stores it
                // after the mail succeeds.
                user.Password = securityRepository.GetRandomString();
                user.Email = email.Trim();

                if (isSuccess)
                {
                    var emailTemplateCodes = EmailTemplateCodes.ResetPasswordRandom;
                    var emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCodes);
                    var toMailList = GetToMailingByEmail(email, username);
                    // The return value is not needed because the call writes the rendered text
                    // into emailTemplate.Body.
                    GetEmailBodyResetPasswordRandomFields(emailTemplate, user);


                    // The mail is sent before the password is stored, so a failed send leaves the
                    // old password in effect.
                    if (SendMailWithEmbeddedImagesAsync(ConnectionString, toMailList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "ResetPasswordRandom", user.SecurityUserCode.GetValueOrDefault(), (byte)ERPModule.Common))
                    {
                        if (securityRepository.RandomPassword(user, (byte)RandomPasswordStatus.Success) > 0)
                            return Json(new Tuple<bool, string>(true, ValidationMessageRes.MsgSendEmailSuccess));
                        else
                            return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgSendEmailFailed));
                    }
                    else
                        return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgSendEmailFailed));
                }
                else
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.MsgSendEmailFailed));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Random Password", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        public ActionResult ResetPasswordAll(SecurityUserSearch securityUserSearch)
        {
            if (securityUserSearch.SrchRandomPasswordStatus == (byte)RandomPasswordStatus.Success ||
                securityUserSearch.SrchRandomPasswordStatus == (byte)RandomPasswordStatus.SuccessEmployee)
            {
                return Json(new Tuple<bool, string>(false, SecurityUserRes.RandomPasswordCannotForEmployeesMsg));
            }

            if (!CurrentUser.IsDALTATO)
                return Json(new Tuple<bool, string>(false, SecurityUserRes.NotAuthorizedToSetRandomPasswordEmployeesMsg));

            try
            {
                var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                securityUserSearch.SrchUserCode = CurrentUser.UserCode;
                securityUserSearch.SrchIsAdmin = Convert.ToInt32(CurrentUser.IsAdmin);
                securityUserSearch.SrchIsActive = securityUserSearch.SrchIsActive ?? YesNo.Yes;

                // Same scope rules as SecurityUser_Read: the chosen location, or all of the
                // current user's locations.
                securityUserSearch.SrchLocationCodeList = securityUserSearch.SrchLocationCode.HasValue ? new List<byte>() { securityUserSearch.SrchLocationCode.Value } : CurrentUser.UserLocations.Select(loc => loc.LocationCode).ToList();

                securityUserSearch.SrchUserSections = CurrentUser.UserSections;
                securityUserSearch.SrchUserEmployees = CurrentUser.UserEmployees.Cast<int?>().ToList();

                // Eligible users have status None or Failed, or FailedEmployee with an email on
                // the user record.
                var users = securityUserRepository.GetAllByLocationList(securityUserSearch).Where(x => x.RandomPasswordStatus == (byte)RandomPasswordStatus.None || x.RandomPasswordStatus == (byte)RandomPasswordStatus.Failed || (x.RandomPasswordStatus == (byte)RandomPasswordStatus.FailedEmployee && !string.IsNullOrEmpty(x.Email))).ToList();

                if (users != null && users.Any())
                {
                    if (users.Any())
                    {
                        // Wherever an employee record is found, its email replaces the user's
                        // email.
                        var employeeCodeList = users.Select(x => x.EmployeeCode).ToList();
                        var employeeList = securityUserRepository.EmployeeByEmployeeCode(employeeCodeList);
                        foreach (var user in users)
                        {
                            var employee = employeeList.FirstOrDefault(emp => emp.EmployeeCode == user.EmployeeCode);
                            if (employee != null)
                                user.Email = employee.EMail;
                        }

                        // Called directly, so the response is sent only after every user has been
                        // processed.
                        SendResetPasswordAll(users);
                        return Json(new Tuple<bool, string>(true, SecurityUserRes.RandomPasswordIsBeingSentToEmployeesMsg));
                    }
                }
                else
                    return Json(new Tuple<bool, string>(false, SecurityUserRes.ThePasswordWasSentRandomlyToTheEmployeesMsg));

                return Json(new Tuple<bool, string>(false, SecurityUserRes.FailedToSendRandomPasswordToEmployeesMsg));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Reset Password All", false);
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }
        }
        /// <summary>
        /// For each user, a random password is generated and stored with a status: FailedEmployee
        /// when there is no email or the send fails, Success when it succeeds. An exception outside
        /// a single send stops the loop and is logged with the thread data snapshot.
        /// </summary>
        private void SendResetPasswordAll(IEnumerable<SecurityUserModel> usersToReset)
        {
            // Connection string, language, email folder and user data are taken once from
            // GetSendEmailDataThread and used for every user.
            var sendEmailDataThread = GetSendEmailDataThread();

            try
            {
                EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(sendEmailDataThread.ConnectionString, sendEmailDataThread.CurrentLanguage);
                SecurityRepository securityRepository = new SecurityRepository(sendEmailDataThread.ConnectionString, sendEmailDataThread.CurrentLanguage);

                foreach (var user in usersToReset)
                {
                    bool success;
                    if (string.IsNullOrEmpty(user.Email))
                    {
                        // Users without an email still get a new random password, stored with
                        // FailedEmployee.
                        user.Password = securityRepository.GetRandomString();
                        securityRepository.RandomPassword(user, (byte)RandomPasswordStatus.FailedEmployee);
                        success = false;
                    }
                    else
                    {
                        user.Email = user.Email.Trim();
                        user.Password = securityRepository.GetRandomString();

                        var emailTemplateCodes = EmailTemplateCodes.ResetPasswordRandom;
                        // The template is reloaded for each user because rendering overwrites its
                        // Body; reusing one instance would re-render the previous user's text.
                        var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes);
                        var toMailList = GetToMailingByEmail(user.Email, user.UserName);
                        var emailBody = GetEmailBodyResetPasswordRandomFields(emailTemplate, user);

                        try
                        {
                            // A throwing send counts as a failure, so the loop continues with the
                            // next user.
                            success = SendMailRandomPasswordAsync(sendEmailDataThread.ConnectionString, toMailList, null, null, emailTemplate.Subject, emailBody, Server.MapPath(sendEmailDataThread.EmailFilesFolder ?? ""), "ResetPasswordRandom", user.SecurityUserCode.GetValueOrDefault(), (byte)ERPModule.Common);
                        }
                        catch (Exception ex)
                        {
                            success = false;
                        }

                        var status = success ? (byte)RandomPasswordStatus.Success : (byte)RandomPasswordStatus.FailedEmployee;
                        securityRepository.RandomPassword(user, status);
                    }

                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLogThread(e.ToString(), LogInterface.LogCategory.PPD, "Log Data Error From Menu: ResetPasswordAll",
                sendEmailDataThread.ConnectionString, sendEmailDataThread.BranchId, sendEmailDataThread.UserCode);
            }
        }
        /// <summary>
        /// Fills the reset template with the user name, the new password and both names through
        /// RazorParse, then overwrites Body and returns it. Password, Arabic_Name and Name must not
        /// be null, because ToString is called on each.
        /// </summary>
        private string GetEmailBodyResetPasswordRandomFields(EmailTemplateModel emailTemplate, SecurityUserModel securityUser)
        {
            ResetPasswordRandomFields resetPasswordRandomFields = new ResetPasswordRandomFields()
            {
                UserName = securityUser.UserName,
                Password = securityUser.Password.ToString(),
                Arabic_Name = securityUser.Arabic_Name.ToString(),
                Name = securityUser.Name.ToString()
            };
            
            emailTemplate.Body = emailTemplate.Body.RazorParse(resetPasswordRandomFields);

            return emailTemplate.Body;
        }

        /// <summary>
        /// Branches of the current client, read from the application database.
        /// </summary>
        public ActionResult GetClientBranch()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            List<ClientBranchModel> clientBranchList = securityUserRepository.GetClientBranchs(CommonHelper.AppConnectionString, Convert.ToInt32(CommonHelper.ClientCode));
            return Json(clientBranchList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Branches assigned to the current user, read from the application database.
        /// </summary>
        public ActionResult GetSecurityUserBranchs()
        {
            var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            List<ClientBranchModel> clientBranchList = securityUserRepository.GetSecurityUserBranchs(CommonHelper.AppConnectionString, CurrentUser.UserCode);
            return Json(clientBranchList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Sets a user's password to the DefualtPassword config value, which is passed to the
        /// repository as stored. Access is granted by the SetDefualtPassword privilege attribute.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityUserPrivileges.SetDefualtPassword })]
        [HttpPost]
        public ActionResult ResetPasswordToDefault(int id)
        {
            try
            {
                
                var Defualtpassword = CommonHelper.GetConfigParameter("DefualtPassword").ConfigValue;
                
                SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                securityUserRepository.UpdateUserToDefualtPassword(id, Defualtpassword);
                bool success;
                string response;

                if (securityUserRepository.OperationResult > 0)
                {
                    success = true;
                    response = SecurityUserRes.MsgResetPasswordToDefaultDon;
                }
                else
                {
                    success = false;
                    response = ValidationMessageRes.GeneralError;
                }

                return Json(new Tuple<bool, string>(success, response));

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PPD, "Delete Security User Error", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }
    }
}
