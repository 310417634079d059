/*
 * Feeds the notification areas of the shared layout with JSON. Some actions read the main database
 * through NotificationRepository for the current user. Others call the injected workflow,
 * admin-communication and inventory API services. Some read or update lists kept on
 * AppBranchProperties and in Session. GetWorkFlowNotificationByType brings the cached workflow
 * list in line with a fresh count for one request type and writes it to
 * Session["WorkFlowNotifications"]. CloseAlertNotifDelegation stores a flag in
 * Session["AlertNotification"] that marks the delegation-expiry alert as seen.
 */
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.WorkFlow;
using BLL.Common;
using ERPWeb.Helper;

using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using Models.ERP.Common;
using Models.WorkFlow;
using Newtonsoft.Json;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class SharedLayoutController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly IApiAdminCommService _adminCommapiService;
        private readonly IApiInventoryService _apiInventoryService;


        /// <summary>
        /// The three API services arrive through the constructor, so the controller must be created
        /// by a resolver that can supply all of them.
        /// </summary>
        public SharedLayoutController(IApiWorkFlowService apiWorkFlowService, IApiAdminCommService adminCommService, IApiInventoryService apiInventoryService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            _adminCommapiService = adminCommService;
            _apiInventoryService = apiInventoryService;
        }


        public async Task<ActionResult> GetACNotifications()
        {

            // A user with no authorities gets an empty transaction list, and no API call is made.
            if (CurrentUser.UserAuthorities == null)
                return Json(new ActiveTransactionsModel() { ActiveTransactions = new List<TransactionModel>() }, JsonRequestBehavior.AllowGet);

            if (CurrentUser.UserAuthorities == null)
                return Json(new ActiveTransactionsModel() { ActiveTransactions = new List<TransactionModel>() }, JsonRequestBehavior.AllowGet);

            // The current user's authority codes are sent as the filter for active in/out
            // transactions.
            var actionTransactionsList = await _adminCommapiService.GetActiveInOutTransactions(CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList());
            // If the service returns null, the action returns null, which ASP.NET MVC turns into
            // an empty result. A non-null wrapper is answered with its Response.
            if (actionTransactionsList != null)
            {
                var Model = new ActiveTransactionsModel()
                {
                    ActiveTransactions = actionTransactionsList.Response
                };
                return Json(Model, JsonRequestBehavior.AllowGet);
            }
            return null;
        }
        public ActionResult GetGeneralNotifications()
        {

            List<NotificationModel> notificationslst = new NotificationRepository(this.ConnectionString, this.CurrentLanguage).GetActiveNotifications(CurrentUser.UserCode);
            // count is the sum of NotificationsCount over the returned groups. For example, groups
            // with 3 and 2 give 5, and an empty list gives 0.
            var Model = new
            {
                notificationslst,
                count = notificationslst.Sum(p => (p.NotificationsCount))
            };
            return Json(Model, JsonRequestBehavior.AllowGet);

        }

        public async Task<ActionResult> GetACActionNotifications()
        {
            // Uses the same list-plus-summed-count shape as GetGeneralNotifications, but over
            // action notifications, and nothing in the method is awaited.
            List<NotificationModel> notificationslst = new NotificationRepository(this.ConnectionString, this.CurrentLanguage).GetACActionNotifications(CurrentUser.UserCode);
            var Model = new
            {
                notificationslst,
                count = notificationslst.Sum(p => (p.NotificationsCount))
            };
            return Json(Model, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPerformanceSystemNotifications()
        {
            // Uses the same shape again, over the performance-system notifications for this user.
            List<NotificationModel> notificationslst = new NotificationRepository(this.ConnectionString, this.CurrentLanguage).GetulPerformanceSystemNotifications(CurrentUser.UserCode);
            var Model = new
            {
                notificationslst,
                count = notificationslst.Sum(p => (p.NotificationsCount))
            };
            return Json(Model, JsonRequestBehavior.AllowGet);
        }

        public ActionResult SetIsSendMail(bool isSendMailSwitch)
        {
            // The flag is set on CommonHelper.CurrentUser, not on the controller's CurrentUser,
            // and the stored value is echoed back.
            ERPWeb.Helper.CommonHelper.CurrentUser.IsSendMail = isSendMailSwitch;
            return Json(ERPWeb.Helper.CommonHelper.CurrentUser.IsSendMail, JsonRequestBehavior.AllowGet);
        }


        public ActionResult GetEnquiryTransactionNotifications()
        {
            var Model = ERPWeb.Helper.CommonHelper.GetEnquiryTransactionNotifications();
            return Json(Model, JsonRequestBehavior.AllowGet);
        }
        public ActionResult GetWorkFlowNotifications()
        {

            // Returns the cached list from AppBranchProperties without calling the workflow API.
            // GetWorkFlowNotificationByType updates this list one type at a time.
            var Model = AppBranchProperties.WorkFlowNotificationList;
            return Json(Model, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> GetCircularsDecisionNotifications()
        {
            // Users without an employee code get an empty model, and no API call is made.
            if (CurrentUser.EmployeeCode == null)
            {
                return Json(new CircularsDecisionNotificationModel(), JsonRequestBehavior.AllowGet);
            }

            try
            {
                // A null wrapper and a null Response both become an empty model. An exception from
                // the call is discarded and also ends in the empty model below.
                var Model = (await _apiWorkFlowService.GetCircularsDecisionNotifications())?.Response ?? new CircularsDecisionNotificationModel();
                return Json(Model, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
            }
            return Json(new CircularsDecisionNotificationModel(), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetWorkFlowNotificationByType(int requestTypeId)
        {
            var Model = (await _apiWorkFlowService.GetWorkFlowNotifications(requestTypeId)).Response;
            var SessionModel = AppBranchProperties.WorkFlowNotificationList;
            // There are three cases. If the type is cached and the API now has none, the cached
            // entry is removed. If the type is cached and the API has entries, the cached count is
            // replaced. If the type is not cached and the API has entries, the first API entry is
            // copied in. For example, a cached count of 7 and an API count of 2 leaves 2. If the
            // type is not cached and the API is empty, nothing changes.
            if (SessionModel.WorkFlowRequestTypesList.Any(x => x.RequestTypeId == requestTypeId))
            {
                if (Model.WorkFlowRequestTypesList.Count == 0)
                {
                    SessionModel.WorkFlowRequestTypesList.RemoveAll(x => x.RequestTypeId == requestTypeId);

                }
                else
                {
                    // Only the first API entry's count is read, whatever else the list holds.
                    SessionModel.WorkFlowRequestTypesList.FirstOrDefault(x => x.RequestTypeId == requestTypeId).RequestTypeCount = Model.WorkFlowRequestTypesList.FirstOrDefault().RequestTypeCount;
               
                }
            }
            else
            {
                if (Model.WorkFlowRequestTypesList.Count != 0)
                {
                    var item = Model.WorkFlowRequestTypesList.FirstOrDefault();
                    // A new object with the copied fields is added, rather than the API item
                    // itself.
                    SessionModel.WorkFlowRequestTypesList.Add(new WorkFlowRequestTypeNotificationModel
                    {
                        NotifSignCountAction = item.NotifSignCountAction,
                        NotifSignCountArea = item.NotifSignCountArea,
                        NotifSignCountController = item.NotifSignCountController,
                        RequestTypeCount = item.RequestTypeCount,
                        RequestTypeName = item.RequestTypeName,
                        RequestTypeNameAr = item.RequestTypeNameAr,
                        RequestTypeId = item.RequestTypeId,
                    });
                }
            }
            // The updated list is stored under Session["WorkFlowNotifications"], and the API model
            // for this one type is what the caller receives.
            Session["WorkFlowNotifications"] = SessionModel;
            return Json(Model, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetInventoryNotifications()
        {
            // A null wrapper or a null Response becomes an empty
            // InventoryNotificationResultsModel, so the client always receives an object.
            var notifications = (await _apiInventoryService.StoreTransactionGetAlarms())?.Response ?? new InventoryNotificationResultsModel();

            return Json(notifications, JsonRequestBehavior.AllowGet);
        }

        public ActionResult CloseAlertNotifDelegation()
        {
            // A new AlertNotification replaces whatever was stored, with only
            // AlertExpireDelegateSeen set.
            AlertNotification AlertNotification = new AlertNotification();
            AlertNotification.AlertExpireDelegateSeen = true;
            Session["AlertNotification"] = AlertNotification;
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> ExpireDelegation_Read([Kendo.Mvc.UI.DataSourceRequest] DataSourceRequest request)
        {
            List<AuthorityDelegationModel> auth = (await _adminCommapiService.GetAuthorityDelegation()).Response;

            // The full delegation list comes back from the API, and ToDataSourceResult then pages,
            // sorts and filters it in memory.
            return Json(auth.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
    }
}
