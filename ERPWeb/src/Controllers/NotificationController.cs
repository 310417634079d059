/*
 * Lists, filters and marks the signed-in user's notifications. Index can mark one type as opened
 * before the page is shown. Notification_Read pages the list and rewrites each item's URL so that
 * it carries its encrypted code. MarkAsRead and MarkAllAsRead record a read time in the client's
 * time zone and report success as JSON. Every call is scoped to CurrentUser.UserCode, and both
 * mark actions log and swallow exceptions.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class NotificationController : BaseController
    {
        [Audit]
        public ActionResult Index(int? notificationType, bool? srchIsAction)
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewMy))
                return View(UnAuthorized);
            if (notificationType != null)
            {
                // Opening the page for a given type marks every notification of that type as
                // opened for this user before the view renders. When no type is given, nothing is
                // changed.
                var notifRepo = new NotificationRepository(this.ConnectionString, this.CurrentLanguage);
                 notifRepo.MarkAllAsOpened(notificationType.Value, CurrentUser.UserCode);

            }


            // The view receives the type as a string, which is empty when no type was given, and
            // SrchIsAction falls back to false when it is null.
            ViewBag.NotificationType = notificationType.HasValue ? notificationType.Value.ToString() : string.Empty;
            ViewBag.SrchIsAction = srchIsAction??false;
            return View();
        }

        public ActionResult Notification_Read([Kendo.Mvc.UI.DataSourceRequest] DataSourceRequest request, NotificationSearch search)
        {


            // The session's user code overwrites whatever the client posted, so the list is always
            // limited to the caller.
            search.UserCode = CurrentUser.UserCode;
            int page = request.Page;
            int pageSize = request.PageSize;
            // Kendo pages start at 1, so page 3 with a page size of 20 gives a skip of 40.
            int skip = (page - 1) * pageSize;
            // A NotificationStatus of 1 means read and any other value means unread. When the
            // status is null, IsReaded is left as it was posted.
            if (search.NotificationStatus != null)
            {
                search.IsReaded = search.NotificationStatus == 1;
            }
            int count;
            var notificationList = new NotificationRepository(this.ConnectionString, this.CurrentLanguage).GetAll(search, skip, pageSize, out count);

            // Each non-empty URL has every "/ERPWeb" removed and the encrypted notification code
            // appended. The code is joined with "&" when a query string already exists and with
            // "?" otherwise. For example, "/ERPWeb/Tasks/View?id=5" becomes
            // "/Tasks/View?id=5&SrchNotificationCode=" followed by the encrypted code.
            foreach (var item in notificationList.Where(x => !string.IsNullOrEmpty(x.NotificationUrl)))
            {
                if (item.NotificationUrl.Contains("?"))
                {
                    item.NotificationUrl = item.NotificationUrl.Replace("/ERPWeb", "") + "&SrchNotificationCode=" + EncryptionManager.EncryptUrl(item.NotificationCode.ToString());
                }
                else
                {
                    item.NotificationUrl = item.NotificationUrl.Replace("/ERPWeb", "") + "?SrchNotificationCode=" + EncryptionManager.EncryptUrl(item.NotificationCode.ToString());
                }
            }

            // Total is the full match count returned through the out parameter, not the page
            // length, so the grid can work out how many pages there are.
            var result = new DataSourceResult()
            {
                Data = notificationList,
                Total = count
            };
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult MarkAsRead(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.MarkRead))
                return View(UnAuthorized);
            try
            {
                // The stored read time is the current UTC time converted by GetClientDateTime.
                var clientTime = GetClientDateTime(DateTime.UtcNow);
                var notifRepo = new NotificationRepository(this.ConnectionString, this.CurrentLanguage);
                notifRepo.MarkAsRead(id, CurrentUser.UserCode, clientTime);
                // An OperationResult above zero counts as success. Zero or less gives Success
                // false.
                return Json(new { Success = (notifRepo.OperationResult > 0) });
            }
            catch (Exception exp)
            {
                // The error is logged under the database category, and the action then falls
                // through to the false result below instead of rethrowing.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Database, "Mark Notification as Read Error", false);
            }
            return Json(new { Success = false });
        }

        public ActionResult MarkAllAsRead(int notificationTypeCode)
        {
            if (!CheckAuthorization((int)CommonPrivileges.MarkRead))
                return View(UnAuthorized);
            try
            {
                var clientTime = GetClientDateTime(DateTime.UtcNow);
                var notifRepo = new NotificationRepository(this.ConnectionString, this.CurrentLanguage);
                // Marks every notification of the given type as read for this user in a single
                // repository call.
                notifRepo.MarkAsReadByType(notificationTypeCode, CurrentUser.UserCode, clientTime);
                return Json(new { Success = (notifRepo.OperationResult > 0) });
            }
            catch (Exception exp)
            {
                // As in MarkAsRead, a failure is logged and the action returns Success false.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Database, "Mark All Notification Type as Read Error", false);
            }
            return Json(new { Success = false });

        }
    }
}
