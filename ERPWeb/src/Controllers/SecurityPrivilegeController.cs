/*
 * Serves the screen where security privileges are viewed and assigned, either to a security group
 * or to a single user inside a group. Index fills the group and module lists and stores a default
 * module in session, and LoadPrivilegeView renders the privilege partial for the chosen group or
 * user. Save and SaveChangeSelect take privilege codes as comma-separated strings, clear the reset
 * list and then add the granted list. ChangePrivilege and CheckChangePrivilege share the session
 * list "ChangePrivList" to tell whether a selection differs from a stored one, while
 * SetSessionValue and SaveChangeSelect share "UserID". Save can send a notification mail first
 * and, when auditing is on, reads details before and after the write and logs the difference on a
 * background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using System.Net.Mail;
using System.Threading;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Viewing and loading are checked with CheckAuthorization(1018) and both saving actions with
    /// CheckAuthorization(1019); a failed check returns the UnAuthorized view instead of JSON.
    /// </summary>
    public class SecurityPrivilegeController : BaseController
    {
        #region Get
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(1018))
                return View(UnAuthorized);
            // Groups are fetched with the current user's code; the first group's code becomes the
            // default selection, and GetValueOrDefault turns a null code into 0.
            List<SecurityGroupModel> groups = new SecurityGroupRepository(ConnectionString, CurrentLanguage).GetAll(CurrentUser.UserCode);
            ViewBag.Groups = groups;
            if (groups != null && groups.Any())
            {
                SecurityGroupModel first = groups.First();
                ViewBag.FirstGroupCode = first.SecurityGroupCode.GetValueOrDefault();
            }

            List<SystemMenuModel> modules = new SecurityRepository(ConnectionString, CurrentLanguage).GetSystemMenusForPrivilege(CurrentUser.UserCode);
            ViewBag.Modules = modules;
            if (modules != null && modules.Any())
            {
                // firstModule holds the first returned module's code, or 0 when none is returned;
                // LoadPrivilegeView later overwrites it with the module the page asks for.
                Session["firstModule"] = modules.First().SystemMenuCode;
            }
            else
            {
                Session["firstModule"] = 0;
            }

            // An Ajax request gets only the partial markup, while a normal request gets the full
            // view with its layout.
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }
        #endregion

        #region Post
        [HttpPost]
        public ActionResult LoadPrivilegeView(string groups, int? userId, int module = 0)
        {
            if (!CheckAuthorization(1018))
                return View(UnAuthorized);
            try
            {
                // Stored before any loading, so the module choice is kept even when the load below
                // fails.
                Session["firstModule"] = module;
                SecurityRepository repo = new SecurityRepository(ConnectionString, CurrentLanguage);

                // With a user id, privileges are read for that user within the group; without one,
                // for the group alone. groups must hold a single integer: int.Parse throws on null
                // or on text such as "3,4", which lands in the catch and returns success = false.
                List<SecurityPrivilegeModel> privileges = userId != null
                    ? repo.GetSecurityUserPrivileges(userId.Value, int.Parse(groups))
                    : repo.GetSecurityGroupPrivileges(int.Parse(groups));

                // The list is rendered to HTML on the server and returned inside JSON, so the
                // client can read the success flag and swap in the markup.
                return Json(new { success = true, action = "Privileges", data = RenderRazorViewToString("ModulePrivileges", privileges) });
            }
            catch (Exception)
            {

                return Json(new { success = false, action = "Privileges", data = "Load Module Privileges Failed" });
            }
        }

        [HttpPost]
        public ActionResult SaveChangeSelect(string groups, string privilages, string privilagesReset, int? userId)
        {
            if (!CheckAuthorization(1019))
                return View(UnAuthorized);
            if (groups == null) return Json(new { success = false, action = "Save", data = "Save Group Module Privileges Failed" });
            // Each comma-separated item is one privilege code, for example "12,15" gives
            // ["12","15"]; null gives an empty list, while an empty string gives a list with one
            // empty item.
            List<string> result = privilages == null ? new List<string>() : privilages.Split(',').ToList();
            List<string> resultReset = privilagesReset == null ? new List<string>() : privilagesReset.Split(',').ToList();

            DateTime logDatetime = GetClientDateTime(DateTime.UtcNow);
            int logUserId = CurrentUser.UserCode;

            SecurityRepository repo = new SecurityRepository(ConnectionString, CurrentLanguage);

            // The target is chosen by Session["UserID"], not by the userId argument: it is the
            // value stored by SetSessionValue or by the end of an earlier call of this action.
            foreach (var item in resultReset)
            {
                if (Session["UserID"] != null)
                    repo.ClearUserPrivilage(item, Convert.ToInt32(Session["UserID"].ToString()));
                else
                    repo.ClearGroupPrivilage(item, Convert.ToInt32(groups));
            }
            // When nothing is to be added the method returns here, before the Session["UserID"]
            // update at the end, so the stored value stays as it was.
            if (string.IsNullOrEmpty(privilages) || result.Count <= 0) return Json(new { success = true, action = "Save", data = "Save Group Module Privileges Succeded" });
            foreach (var item in result)
            {
                // The group code is passed along with the user id, so the user privilege is added
                // together with that group.
                if (Session["UserID"] != null)
                    repo.AddUserPrivilege(Convert.ToInt32(groups), item, Convert.ToInt32(Session["UserID"].ToString()), logDatetime, logUserId);
                else
                    repo.AddGroupPrivilege(Convert.ToInt32(groups), item, logDatetime, logUserId);
            }
            // Storing the argument here makes it the target that the next call of this action
            // uses.
            Session["UserID"] = userId;
            return Json(new { success = true, action = "Save", data = "Save Group Module Privileges Succeded" });
        }

        [HttpPost]
        public ActionResult CheckChangePrivilege(string privilages)
        {
            // Returns true only when the submitted codes and the stored ChangePrivList differ as
            // sets; with no stored list it returns false.
            bool result_check = false;
            List<string> result = privilages.Split(',').ToList();
            List<string> reslt = (List<string>)Session["ChangePrivList"];
            if (reslt != null)
            {
                // Except works on distinct values in both directions, so order and repeats are
                // ignored: stored ["1","2"] against "2,1" gives two empty lists and false, while
                // against "2,3" it gives ["1"] and ["3"] and true.
                List<string> result1 = reslt.Except(result).ToList();
                List<string> result2 = result.Except(reslt).ToList();
                if (result1.Count > 0 || result2.Count > 0)
                    result_check = true;
                else
                    result_check = false;
            }
            return Json(result_check);
        }

        [HttpPost]
        public ActionResult SetSessionValue(int? userId)
        {
            // A null userId is stored as well, which makes SaveChangeSelect act on the group
            // instead of a user.
            Session["UserID"] = userId;
            return Json(true);
        }

        [HttpPost]
        public ActionResult Save(string groups, string privilages, string privilagesReset, int? userId)
        {
            if (!CheckAuthorization(1019))
                return View(UnAuthorized);
            if (groups == null) return Json(new { success = false, action = "Save", data = "Save Group Module Privileges Failed" });
            List<string> result = privilages == null ? new List<string>() : privilages.Split(',').ToList();
            List<string> resultReset = privilagesReset == null ? new List<string>() : privilagesReset.Split(',').ToList();

            SecurityRepository repo = new SecurityRepository(ConnectionString, CurrentLanguage);
            DateTime logDatetime = GetClientDateTime(DateTime.UtcNow);
            int logUserId = CurrentUser.UserCode;

            // The before-image is read only when auditing is on, and only for the target in play:
            // the user's details when userId is set, otherwise the group's.
            List<SecurityGroupDetailModel> oldDetailsGroup = null;
            List<SecurityUserDetailModel> oldDetailsUser = null;

            if (AppSettings.AuditingDataEnabled)
            {
                if (userId != null)
                    oldDetailsUser = repo.GetSecurityUserDetail(userId.Value);
                else
                    oldDetailsGroup = repo.GetSecurityGroupDetail(Convert.ToInt32(groups));
            }

            // When the SendEmailAfterChangePrivilage setting is true, the mail goes out before any
            // privilege is written. roolBackSendMail starts as true, so with mail turned off, or
            // with IsSendMail false for the current user, the save still goes ahead.
            var model = CommonHelper.GetConfigParameter("SendEmailAfterChangePrivilage");
            bool roolBackSendMail = true;
            if (Convert.ToBoolean(model.ConfigValue))
            {
                var mailConfigPrivilage = CommonHelper.GetConfigParameter("MailSendAfterPrivilage");
                var mailSendAfterPrivilage = mailConfigPrivilage.ConfigValue;
                var mailTemplate = GetSendEmailAfterChangePrivilage(EmailTemplateCodes.SendMailAfterChangePrivilage, userId, groups);

                // A user with IsGeneralPassword sends to the AlternateReceiveEmail address in
                // place of MailSendAfterPrivilage.
                if (CurrentUser.IsGeneralPassword)
                {
                    var mailConfigAlternate = CommonHelper.GetConfigParameter("AlternateReceiveEmail");
                    mailSendAfterPrivilage = mailConfigAlternate.ConfigValue;
                }

                // securityId names what changed for the mail call: the user id when given,
                // otherwise the group code.
                int securityId = 0;
                if (userId != null)
                    securityId = userId.Value;
                else
                    securityId = Convert.ToInt32(groups);

                MailAddress recipients = new MailAddress(mailSendAfterPrivilage, "");
                List<MailAddress> emails = new List<MailAddress>();
                emails.Add(recipients);
                // The list always holds exactly one address, so whether mail is sent here depends
                // only on IsSendMail.
                if (emails != null && emails.Any() && CurrentUser.IsSendMail)
                {
                    roolBackSendMail = SendMailWithEmbeddedImagesAsync(ConnectionString, emails, null, null, mailTemplate.Subject, mailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "ChangePrivilage", securityId, 6);
                }
            }
            // A false result from the send leaves every privilege untouched and returns success =
            // false with no data message.
            if (roolBackSendMail)
            {
                // Unlike SaveChangeSelect, the target here comes from the userId argument and not
                // from session; resets are applied before additions.
                foreach (var item in resultReset)
                {
                    if (userId != null)
                        repo.ClearUserPrivilage(item, userId.Value);
                    else
                        repo.ClearGroupPrivilage(item, Convert.ToInt32(groups));
                }
                foreach (var item in result)
                {
                    if (userId != null)
                        repo.AddUserPrivilege(Convert.ToInt32(groups), item, userId.Value, logDatetime, logUserId);
                    else
                        repo.AddGroupPrivilege(Convert.ToInt32(groups), item, logDatetime, logUserId);
                }
            }
            else
            {
                return Json(new { success = false, action = "Save" });
            }

            // The after-image is read through the same repository and passed with the before-image
            // to the matching logger, which starts its own thread and returns without waiting.
            if (AppSettings.AuditingDataEnabled)
            {
                List<SecurityGroupDetailModel> newDetailsGroup = null;
                List<SecurityUserDetailModel> newDetailsUser = null;

                if (userId != null)
                {
                    newDetailsUser = repo.GetSecurityUserDetail(userId.Value);
                    LogDataUserSave(newDetailsUser, oldDetailsUser);
                }
                else
                {
                    newDetailsGroup = repo.GetSecurityGroupDetail(Convert.ToInt32(groups));
                    LogDataGroupSave(newDetailsGroup, oldDetailsGroup);
                }
            }
            return Json(new { success = true, action = "Save", data = "Save Group Module Privileges Succeded" });
        }


        /// <summary>
        /// Loads the template for the given code and fills its body through RazorParse with the
        /// names, in both languages, of the changed user or group and of the current user who made
        /// the change; the subject is returned as stored.
        /// </summary>
        private EmailTemplateModel GetSendEmailAfterChangePrivilage(EmailTemplateCodes emailTemplateCode, int? userId, string groups)
        {
            SecurityRepository repo = new SecurityRepository(ConnectionString, CurrentLanguage);
            string userOrGroupName = string.Empty;
            string userOrGroupNameAr = string.Empty;
            if (userId != null)
            {
                SecurityUserModel user = repo.GetUserByCode(userId.Value);
                userOrGroupName = user.Name;
                userOrGroupNameAr = user.Arabic_Name;
            }
            else
            {
                SecurityGroupModel securityGroups = repo.GetSecurityGroup(Convert.ToInt32(groups));
                userOrGroupName = securityGroups.Name;
                userOrGroupNameAr = securityGroups.Arabic_Name;
            }

            SecurityUserModel securityUser = repo.GetUserByCode(CurrentUser.UserCode);
            var mail = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCode);

            SendMailAfterPrivilageFields fields = new SendMailAfterPrivilageFields();
            fields.ChangePrivilageByName = securityUser.Name;
            fields.ChangePrivilageByNameAr = securityUser.Arabic_Name;
            fields.UserOrGroupName = userOrGroupName;
            fields.UserOrGroupNameAr = userOrGroupNameAr;
            mail.Body = mail.Body.RazorParse(fields);

            return mail;
        }

        /// <summary>
        /// Compares the before and after group details by PrivilegeID: an after entry with a
        /// matching before entry is logged as Update, one without a match as Insert, and a before
        /// entry absent from the after list as Delete. For example, before {A,B} and after {B,C}
        /// give Update B, Insert C and Delete A.
        /// </summary>
        private void LogDataGroupSave(List<SecurityGroupDetailModel> newEntityLst, List<SecurityGroupDetailModel> oldEntityLst)
        {
            // The request, user code and connection strings are read here on the request thread
            // and reach the background thread only through these locals.
            var request = HttpContext.Request;
            int currentUserId = CurrentUser.UserCode;
            var connectionStr = ConnectionString;
            var loggingConnectionStr = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var groupRepo = new SecurityGroupRepository(connectionStr, CurrentLanguage);
            // The group name is looked up once, from the first entity of either list, and set on
            // every entity; when both lists are empty nothing is logged.
            var firstEntity = newEntityLst.Concat(oldEntityLst).FirstOrDefault();
            if (firstEntity == null) return;
            var group = groupRepo.GetById(firstEntity.SecurityGroupID);
            var groupName = CurrentLanguage == Languages.Arabic ? group.Arabic_Name : group.Name;
            newEntityLst.ForEach(x => x.GroupName = groupName);
            oldEntityLst.ForEach(x => x.GroupName = groupName);

            // IsBackground lets the process end without waiting for this thread, and the action
            // returns while the thread builds and writes the logs.
            var auditThread = new Thread(o =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.PrivilegeID == newEntity.PrivilegeID);

                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = (oldEntity == null) ? "Inserting Security Group Detail" : "Updating Security Group Detail",
                        RemarksAr = (oldEntity == null) ? "إضافة صلاحيات الشاشات لمجموعه مستخدمين" : "تعديل صلاحيات الشاشات لمجموعه مستخدمين",
                        AuditType = (oldEntity == null) ? AuditTypes.Insert : AuditTypes.Update
                    }
                    );
                }

                var PrivilegeIDz = newEntityLst.Select(x => x.PrivilegeID).ToList();
                // Keeping only the before entries whose IDs are missing from the after list leaves
                // just the removed privileges for the Delete entries.
                oldEntityLst = oldEntityLst.Where(p => !PrivilegeIDz.Contains(p.PrivilegeID)).ToList();

                foreach (var oldEntity in oldEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = "Deleting Security Group Detail",
                        RemarksAr = "حذف صلاحيات الشاشات لمجموعه مستخدمين",
                        AuditType = AuditTypes.Delete
                    });
                }

                LogAsync(request, currentUserId, SystemMenus.SecurityAndPrivilage, logs, connectionStr, loggingConnectionStr);
            })
            { IsBackground = true };

            auditThread.Start();
        }

        /// <summary>
        /// Performs the same PrivilegeID comparison as LogDataGroupSave for a user's details,
        /// setting on every entity the user name taken from the first entity of either list.
        /// </summary>
        private void LogDataUserSave(List<SecurityUserDetailModel> newEntityLst, List<SecurityUserDetailModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            int currentUserId = CurrentUser.UserCode;
            var connectionStr = ConnectionString;
            var loggingConnectionStr = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var userRepo = new SecurityUserRepository(connectionStr, CurrentLanguage);
            var firstEntity = newEntityLst.Concat(oldEntityLst).FirstOrDefault();
            if (firstEntity == null) return;
            var userName = userRepo.GetById(firstEntity.SecurityUserID).UserName;
            newEntityLst.ForEach(x => x.UserName = userName);
            oldEntityLst.ForEach(x => x.UserName = userName);

            var auditThread = new Thread(o =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.PrivilegeID == newEntity.PrivilegeID);

                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = (oldEntity == null) ? "Inserting Security User Detail" : "Updating Security User Detail",
                        RemarksAr = (oldEntity == null) ? "إضافة صلاحيات الشاشات للمستخدم" : "تعديل صلاحيات الشاشات للمستخدم",
                        AuditType = (oldEntity == null) ? AuditTypes.Insert : AuditTypes.Update
                    }
                    );
                }

                var PrivilegeIDz = newEntityLst.Select(x => x.PrivilegeID).ToList();
                oldEntityLst = oldEntityLst.Where(p => !PrivilegeIDz.Contains(p.PrivilegeID)).ToList();

                foreach (var oldEntity in oldEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = "Deleting Security User Detail",
                        RemarksAr = "حذف صلاحيات الشاشات للمستخدم ",
                        AuditType = AuditTypes.Delete
                    });
                }

                LogAsync(request, currentUserId, SystemMenus.SecurityAndPrivilage, logs, connectionStr, loggingConnectionStr);
            })
            { IsBackground = true };

            auditThread.Start();
        }

        [HttpPost]
        public ActionResult ChangePrivilege(string privilages)
        {
            // Stores the current comma-separated selection as the reference list that
            // CheckChangePrivilege later compares against.
            List<string> result = privilages.Split(',').ToList();
            Session["ChangePrivList"] = result;
            return Json(true);
        }

        #endregion
    }
}
