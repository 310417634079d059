/*
 * Shows the inventory notifications page, filled with store transaction alarms fetched from the
 * inventory API service. The action is guarded by the notifications page privilege. If the fetch
 * does not succeed, the page still renders with an empty results model.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Models.Base;
using Models.ERP.Common;
using Models.ERP.Resources.INV;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class NotificationsController : BaseController
    {
        #region Constructor

        private readonly IApiInventoryService _apiInventoryService;

        public NotificationsController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        #endregion

        #region Index

        [DALTATOPermissionAction(
           SecurityPrivilegeIDs = new int[]
           {
                (int)SecurityPrivilegeIDEnum.NotificationsPage
           })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            var notification = await _apiInventoryService.StoreTransactionGetAlarms();

            // A null response and a failed call both fall through to the empty model below, so the
            // user sees an empty page rather than an error response.
            if (notification is not null && notification.IsSucceded)
            {
                return View(notification.Response);
            }

            return View(new InventoryNotificationResultsModel());
        }
        #endregion
    }
}
