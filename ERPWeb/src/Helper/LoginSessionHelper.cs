/*
 * Keeps the table of logged-in users in application state under the key loggedinusers, shared by
 * every request. Readers get a copy of the dictionary, while writers replace the whole dictionary
 * under the application lock.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Models.Base;
using System.Security.Principal;
using Models.Common;

namespace ERPWeb.Helper
{
    public static class OnlineUsersHelper
    {
        public static Dictionary<string, OnlineUsersModel> GetOnlineUsers()
        {
            Dictionary<string, OnlineUsersModel> onlineUsers = new Dictionary<string, OnlineUsersModel>();
            // With no current request, or before anything is stored, an empty dictionary is
            // returned.
            if (HttpContext.Current != null)
            {
                var users = HttpContext.Current.Application["loggedinusers"] as Dictionary<string, OnlineUsersModel>;
                if (users != null)
                {
                    // A new dictionary lets callers add or remove keys without changing the shared
                    // one; the OnlineUsersModel values are still the same objects.
                    onlineUsers = new Dictionary<string, OnlineUsersModel>(users);
                }
            }
            return onlineUsers;
        }

        public static void SetOnlineUsers(Dictionary<string, OnlineUsersModel> loggedInUsers)
        {
            // Needs a current HttpContext; the caller's dictionary itself is stored, not a copy.
            HttpContext.Current.Application.Lock();
            HttpContext.Current.Application["loggedinusers"] = loggedInUsers;
            HttpContext.Current.Application.UnLock();
        }
    }

    /// <summary>
    /// Extends SecurityUserModel with session-tracking fields for entries in that table.
    /// </summary>
    public class OnlineUsersModel : SecurityUserModel
    {
        public bool Status { get; set; }
        public string UserNameWin { get; set; }

        public int SelectedBranchId { get; set; }
        public DateTime FromDateTime { get; set; }

        public string UserSessionID { get; set; }
    }
}
