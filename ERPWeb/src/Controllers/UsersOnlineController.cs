/*
 * Lists and ends online user sessions that OnlineUsersHelper holds in a dictionary keyed by
 * "<securityUserCode>_<sessionId>". UsersOnline_Read shows the active entries from the caller's
 * selected branch and fills in names from SecurityUserRepository. LogOutOnline flips an entry's
 * Status to false, which removes it from the next read. All three actions require the
 * ViewUsersOnline privilege.
 */
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.UI;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;

namespace ERPWeb.Controllers
{
    public class UsersOnlineController : BaseController
    {
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ViewUsersOnline })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ViewUsersOnline })]
        public ActionResult UsersOnline_Read([DataSourceRequest] DataSourceRequest request)
        {
            var onlineUsers = OnlineUsersHelper.GetOnlineUsers();

            // Only entries with Status true are kept. Entries set to false by LogOutOnline stay in
            // the dictionary but drop out here.
            var currentOnlineUsers = onlineUsers.Where(x => x.Value.Status).Select(u => u.Key).ToList(); // Filter status = true
            var filteredOnlineUsers = new List<OnlineUsersModel>();
            var securityUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            // Each key is looked up again in onlineUsers by a linear scan, so the work grows with
            // the square of the number of entries.
            foreach (var key in currentOnlineUsers)
            {
                // Find the online user details
                var onlineUser = onlineUsers.Where(x => x.Key == key).Select(u => u.Value).FirstOrDefault();

                // Filter by SelectedBranchId
                if (onlineUser.SelectedBranchId == CurrentUser.SelectedBranchId)
                {

                    // Extract SecurityUserCode and UserSessionID from the key
                    var securityUserCode = Convert.ToInt32(key.Split('_')[0]);
                    // Keys are split on '_': "12_abc" gives code 12 for this lookup and session
                    // "abc" below. A session ID that itself contains '_' would keep only its part
                    // between the first and second separator.
                    var userDetails = securityUserRepo.GetById(securityUserCode);

                    // Update the filtered model
                    onlineUser.UserSessionID = key.Split('_')[1];  // Session ID
                    // Names and employee code are copied from the user record onto the online
                    // entry, so the grid shows current user data alongside the session fields.
                    onlineUser.SecurityUserCode = securityUserCode;
                    onlineUser.UserName = userDetails.UserName;
                    onlineUser.Arabic_Name = userDetails.Arabic_Name;
                    onlineUser.Name = userDetails.Name;
                    onlineUser.EmployeeCode = userDetails.EmployeeCode;

                    // Add filtered user to the result list
                    filteredOnlineUsers.Add(onlineUser);
                }
            }

            // Kendo's ToDataSourceResult applies the grid's paging, sorting and filtering to the
            // in-memory list.
            return Json(filteredOnlineUsers.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ViewUsersOnline })]
        public ActionResult LogOutOnline(int securityUserCode, string userSessionID)
        {
            try
            {
                // The replacement entry keeps the session ID but takes the branch from the caller,
                // not from the logged-out user's entry.
                var oModel = new OnlineUsersModel { Status = false, SelectedBranchId = CurrentUser.SelectedBranchId, UserSessionID = userSessionID };
                var dicOnlineUsers = OnlineUsersHelper.GetOnlineUsers();
                var currentKey = securityUserCode + "_" + userSessionID;
                // An unknown key leaves the dictionary untouched, yet the action still returns
                // success.
                if (dicOnlineUsers.ContainsKey(currentKey))
                {
                    dicOnlineUsers[currentKey] = oModel;
                    // The modified dictionary is written back through SetOnlineUsers so the
                    // changed status is stored.
                    OnlineUsersHelper.SetOnlineUsers(dicOnlineUsers);
                }
                return Json(new G<bool, string>(IsSucceeded: true, Msg: ValidationMessageRes.LogOutSuccessfullyMsg));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Users Online Error");
            }
            return Json(new G<bool, string>(IsSucceeded: false, Msg: ValidationMessageRes.GeneralError));
        }
    }
}
