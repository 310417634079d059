/*
 * Manages Wi-Fi network records through the attendance API service. It provides a grid read with
 * quick search, a form action that loads a record or starts an empty one, a save that edits or
 * adds depending on WifiNetworkCode, and a delete. Save and Delete answer JSON with success and
 * message, keeping the service's own message and falling back to a standard resource text only
 * when that is empty. Exceptions in save and delete are logged and answered with a general error.
 */
using ERPWeb.Areas.Attendance.IServices;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.DALTATOWebClients;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class WifiNetworkController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Injected service; all reads and writes in this controller go through it.
        /// </summary>
        private readonly IApiAttendanceService _apiAttendanceService;

        public WifiNetworkController(IApiAttendanceService apiAttendanceService)
        {
            _apiAttendanceService = apiAttendanceService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15555 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Getting the Wifi networks
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15555 })]
        public async Task<ActionResult> WifiNetworks_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // A null Response counts as failure: the grid gets a DataSourceResult whose Errors
            // carry the service message, or the general error text when that message is empty.
            var result = await _apiAttendanceService.GetWifiNetwork_Read(search);
            var WifiNetworks = result.Response;
            if (WifiNetworks == null)
                return Json(new DataSourceResult { Errors = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
            // Otherwise ToDataSourceResult applies the grid's paging, sorting and filtering to the
            // list.
            return Json(WifiNetworks.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Getting the Wifi network Action Get
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15557, 15556 })]
        public async Task<ActionResult> Save(int? id)
        {
            // With an id the form shows the Response of the stored record; without one it gets an
            // empty model for an add.
            WifiNetworkModel WifiNetworks =
                id.HasValue ? (await _apiAttendanceService.GetWifiNetwork(id.Value)).Response : new WifiNetworkModel();

            // Ajax requests get the partial view, normal requests the full page.
            if (Request.IsAjaxRequest())
                return PartialView(WifiNetworks);
            else
                return View(WifiNetworks);
        }

        /// <summary>
        /// Saving the Wifi network Action Post
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15557, 15556 })]
        public async Task<ActionResult> Save(WifiNetworkModel WifiNetworks)
        {
            // Validation errors are answered as JSON before any service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    success = false,
                    message = GetModelError()
                });
            }
            try
            {
                DALTATO.Integration.Dto.WebApiResponse<WifiNetworkModel> response;
                // A value in WifiNetworkCode means an edit of that record; null means an add.
                if (WifiNetworks.WifiNetworkCode.HasValue)
                {
                    response = await _apiAttendanceService.EditWifiNetwork(WifiNetworks, WifiNetworks.WifiNetworkCode.Value);
                }
                else
                {

                    response = await _apiAttendanceService.AddWifiNetwork(WifiNetworks);
                }
                var success = response.IsSucceded;
                string message = response.Message;
                // A non-empty service message is kept in both branches; only an empty one is
                // replaced by SaveSuccess or SaveFailed.
                if (success)
                {
                    success = true;
                    message = !string.IsNullOrEmpty(message)
                    ? message
                    : Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = !string.IsNullOrEmpty(message)
                        ? message
                        : Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    success,
                    message
                });
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error response
                // below.
                WriteLog(ex.ToString(), LogCategory.Error, "Save Wifi Network Error");
            }

            return Json(new
            {
                success = false,
                message = ValidationMessageRes.GeneralError
            });
        }

        /// <summary>
        /// Deleting the Wifi network
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15558 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiAttendanceService.RemoveWifiNetwork(id);
                var success = response.IsSucceded;
                string message = response.Message;
                // Same message rule as Save: the service text wins, and DeleteSuccess or
                // DeleteFailed is used only when it is empty.
                if (success)
                {
                    success = true;
                    message = !string.IsNullOrEmpty(message)
                    ? message
                    : Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = !string.IsNullOrEmpty(message)
                        ? message
                        : Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                return Json(new
                {
                    success,
                    message
                });
            }
            catch (Exception ex)
            {
                // The exception is logged, and the general error JSON below is returned.
                WriteLog(ex.ToString(), LogCategory.Error, "Delete Wifi Networks Error");
            }

            return Json(new
            {
                success = false,
                message = ValidationMessageRes.GeneralError
            });
        }
    }
}
