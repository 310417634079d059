/*
 * Keeps a shared online-user dictionary, keyed by user code and session id, in step with each
 * request from a logged-in user. An entry for the current user and session marked Status false
 * logs that session out: the entry is removed, the dictionary is saved and the browser goes to the
 * login page. Requests to the Home controller register the session if it is not already present.
 * Errors are logged and never stop the action.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb
{
    public class OnlineUsersFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {
                // Requests without a logged-in user are ignored and nothing is recorded.
                if (HttpContext.Current.Session["LoggedUser"] == null)
                    return;

                var loggedUser = (LoggedUser)HttpContext.Current.Session["LoggedUser"];

                var users = OnlineUsersHelper.GetOnlineUsers();

                //check user logged in somewhere else
                foreach (var item in users.Where(x => x.Value.Status == false).ToList())
                {
                    // Keys have the form userCode_sessionId, so "42_abc" splits into user 42 and
                    // session abc. A key with no underscore throws and is logged by the outer
                    // catch.
                    var userCode = Convert.ToInt32(item.Key.Split('_')[0]);
                    var userSessionID = item.Key.Split('_')[1];
                    if (userCode == loggedUser.UserCode && userSessionID == HttpContext.Current.Session.SessionID)
                    {
                        users.Remove(item.Key);
                        OnlineUsersHelper.SetOnlineUsers(users);
                        filterContext.HttpContext.Response.Redirect(CommonHelper.LoginUrl);
                        // Returns before re-registering, so the removed entry is not added again
                        // on this request.
                        return;//stop interating as we removed item 
                    }
                }

                if (filterContext.RouteData.Values["controller"].ToString().ToLower() == "home")
                {
                    OnlineUsersModel userSession = new OnlineUsersModel();
                    // The configured time zone is used when AppSettings supplies one; otherwise
                    // the server's local clock is used.
                    TimeZoneInfo timeZone = ((AppSettings)(HttpContext.Current.Application["AppSettings"])).TimeZoneInfo;
                    DateTime currentDateTime = DateTime.Now;
                    if (timeZone != null)
                    {
                        currentDateTime = TimeZoneInfo.ConvertTime(DateTime.UtcNow, timeZone);
                    }
                    userSession.FromDateTime = currentDateTime;
                    userSession.Status = true;

                    //Get User Name and Host Name
                    string strUserName = string.Empty;
                    string strHostName = string.Empty;
                    // If a lookup fails it is logged, and any part not yet assigned stays empty in
                    // UserNameWin.
                    try
                    {
                        strUserName = filterContext.HttpContext.Request.ServerVariables["remote_addr"] ?? filterContext.HttpContext.Request.UserHostAddress;
                        // For non-mobile browsers this is the server machine's own name from
                        // Dns.GetHostName.
                        strHostName = filterContext.HttpContext.Request.Browser.IsMobileDevice ? "Mobile" : System.Net.Dns.GetHostName();
                    }
                    catch (Exception ex)
                    {
                        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "OnlineUsersFilter", false);
                    }

                    userSession.UserNameWin = (strUserName + "|" + strHostName);

                    userSession.SelectedBranchId = loggedUser.SelectedBranchId;
                    string key = loggedUser.UserCode + "_" + HttpContext.Current.Session.SessionID;
                    // An existing key is left as is, so repeat Home visits keep the original
                    // FromDateTime.
                    if (!users.ContainsKey(key))
                    {
                        users.Add(key, userSession);
                        OnlineUsersHelper.SetOnlineUsers(users);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the action still runs.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "OnlineUsersFilter", false);
            }
        }
    }
}
