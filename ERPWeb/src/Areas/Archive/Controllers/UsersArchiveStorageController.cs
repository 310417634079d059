/*
 * Lets a module admin view and change how much archive storage each user may use. The read action
 * lists the users of one section, or of all of the current user's sections when no section is
 * given. It fills in each user's used file size before the grid pages and sorts the list in
 * memory. Save writes the posted list through the storage service and judges success by its
 * OperationResult. When auditing is enabled, it logs each user's maximum storage size before and
 * after the change on a background thread.
 */
using BLL.Archive.Services;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Models.Base;
using Models.Base.Resources;
using Models.Archive;
using System.Threading;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class UsersArchiveStorageController : BaseController
    {
        private readonly IUsersArchiveStorageService _usersArchiveStorageService;

        public UsersArchiveStorageController(IUsersArchiveStorageService usersArchiveStorageService)
        {
            _usersArchiveStorageService = usersArchiveStorageService;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ModuleAdmin))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        public ActionResult UsersArchiveStorage_Read([DataSourceRequest] DataSourceRequest request, string sectionCode)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ModuleAdmin))
            {
                return View(UnAuthorized);
            }

            // A blank or whitespace section code falls back to all of the current user's sections;
            // for example, an empty sectionCode with UserSections of "A" and "B" reads the users
            // of both sections.
            List<string> selectedSectionCodes = !string.IsNullOrWhiteSpace(sectionCode)
                                                ? new List<string> { sectionCode } : CurrentUser.UserSections;

            List<UserArchiveStorageModel> users = _usersArchiveStorageService.GetEmployeesBySection(selectedSectionCodes, CurrentLanguage);

            // FileSize is filled in by one service call per user, so the cost grows with the
            // number of users returned.
            foreach (var user in users)
            {
                var UserCode = user.UserCode;
                var FileSize = _usersArchiveStorageService.GetFileSizeForEachUser(UserCode);
                user.FileSize = FileSize;
            }

            // Kendo's ToDataSourceResult applies paging, sorting and filtering here in memory,
            // after every user's size is known.
            return Json(users.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [JsonFilter(JsonDataType = typeof(List<UserArchiveStorageModel>), Param = "users")] 
        public ActionResult Save(List<UserArchiveStorageModel> users)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArcSaveEmployeeStorageSize))
            {
                return View(UnAuthorized);
            }

            try
            {
                List<UserArchiveStorageModel> oldUsersArchiveStorage = null;
                // The user codes are taken before saving, so the same set of users can be read
                // before and after the change for the audit log.
                var userCodeList = users.Select(s => s.UserCode).ToList();
                if (AppSettings.AuditingDataEnabled)
                {
                    // The old storage values are read only when auditing is on; otherwise the list
                    // stays null and no log is written.
                    oldUsersArchiveStorage = _usersArchiveStorageService.GetUsersArchiveStorageForLog(userCodeList);
                }

                _usersArchiveStorageService.Save(users);

                bool result;
                string message;

                if (_usersArchiveStorageService.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(userCodeList, oldUsersArchiveStorage);
                }

                return Json(new { Result = result, Message = message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(List<int> lstUsers, List<UserArchiveStorageModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            string conStr = ConnectionString;
            string logConStr = LoggingConnectionString;


            // The new values are read back from the service on the request thread, before the
            // background thread starts.
            var newEntityLst = _usersArchiveStorageService.GetUsersArchiveStorageForLog(lstUsers);

            Thread t = new Thread(new ParameterizedThreadStart((object state) =>
            {
                string remarks = "Updating Users Archive Storage Capacity";
                string remarksAr = "تعديل سعة التخزين لأرشيف المستخدمين";


                System.Collections.Generic.List<LoggingModel> loggingLst = new List<LoggingModel>();

                foreach (var secUserCode in lstUsers)
                {

                    // Single requires each user code to appear exactly once in both the old and
                    // the new lists, and throws otherwise.
                    var oldEntity = oldEntityLst.Single(p => p.UserCode == secUserCode);
                    var newEntity = newEntityLst.Single(p => p.UserCode == secUserCode);
                    // Only UserCode and MaxStorageSize are copied into the logged entities, so the
                    // audit trail compares storage limits alone.
                    loggingLst.Add(new LoggingModel()
                    {
                        OldEntity = new UserArchiveStorageModel
                        {
                            UserCode = secUserCode,
                            MaxStorageSize = oldEntity.MaxStorageSize
                        },
                        NewEntity = new UserArchiveStorageModel
                        {
                            UserCode = secUserCode,
                            MaxStorageSize = newEntity.MaxStorageSize
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }

                LogAsync(request, userCode, SystemMenus.UsersArchiveStorageSettings, loggingLst, conStr, logConStr);

            }))
            { IsBackground = true };
            t.Start();
        }

    }
}
