/*
 * Manages overtime event types through the workflow API, with the same shape as the other lookup
 * controllers: index page, grid read, create-or-edit form, delete, and a full list as JSON. The
 * posted EventTypeCode chooses between add and edit. Save and delete keep a non-empty message from
 * the service and fall back to resource text only when it is empty. Exceptions are logged, and the
 * reply becomes a general error.
 */
using System;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OvertimeEventTypeController : BaseController
    {
        #region Private Properties
        private readonly IApiWorkFlowService _apiWfService;
        #endregion Private Properties

        #region ctor
        public OvertimeEventTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        #endregion ctor

        #region Action
        #region Views Pages

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3220 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> OvertimeEventType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search text goes to the API, and ToDataSourceResult then pages, sorts and
            // filters the returned rows in memory for the grid.
            var response = await _apiWfService.GetOvertimeEventType_Read(search);

            var data = response.Response;

            // return customized JSON
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion Views Pages

        #region Save & Delete
        /// <summary>
        /// The form and the post share privileges 3221 and 3222, so the same rights allow both
        /// opening and submitting it.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3221, 3222 })]
        public async Task<ActionResult> Save(int? id)
        {
            OvertimeEventTypeModel overtimeEventType;

            // A null id gives a blank model for creation; otherwise the record is loaded. AJAX
            // callers get the partial view.
            if (id != null)
            {
                var response = await _apiWfService.GetOvertimeEventType(id.Value);

                overtimeEventType = response.Response;
            }
            else
            {
                overtimeEventType = new OvertimeEventTypeModel();
            }
            if (Request.IsAjaxRequest())
                return PartialView(overtimeEventType);
            return View(overtimeEventType);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3221, 3222 })]
        public async Task<ActionResult> Save(OvertimeEventTypeModel overtimeEventType)
        {
            // Model-state errors are returned before any service call.
            if (!ModelState.IsValid)
                return Json(new g<bool, string>(false, GetModelError()));
            try
            {
                bool result = false; string message;

                // Inside this branch the code is not null, so the ?? 0 only turns it into the int
                // the edit call takes.
                if (overtimeEventType.EventTypeCode != null)
                {
                    var response = await _apiWfService.EditOvertimeEventType(overtimeEventType, overtimeEventType.EventTypeCode ?? 0);

                    message = response.Message;
                    result = response.IsSucceded;
                }
                else
                {
                    var response = await _apiWfService.AddOvertimeEventType(overtimeEventType);

                    message = response.Message;
                    result = response.IsSucceded;
                }

                // A non-empty service message is shown as is. An empty one becomes SaveSuccess or
                // SaveFailed, depending on IsSucceded.
                if (result)
                {
                    result = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    result = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;

                }

                return Json(new g<bool, string>(result, message));
            }
            catch (Exception exception)
            {
                // The exception is logged, and control falls through to the GeneralError reply.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Save Overtime Event Type Error");
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3223 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWfService.RemoveOvertimeEventType(id);
                var message = response.Message;
                var result = response.IsSucceded;

                // Same mapping as Save: the service's text wins when present, and DeleteSuccess or
                // DeleteFailed fills an empty one.
                if (result)
                {
                    result = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    result = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new g<bool, string>(result, message));
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Delete OvertimeEventType Error");
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #endregion Save & Delete

        public async Task<JsonResult> GetOvertimeEventType()
        {
            // The parameterless call returns all overtime event types, unpaged and unfiltered, as
            // JSON.
            var response = await _apiWfService.GetOvertimeEventType();

            var types = response.Response;

            return Json(types, JsonRequestBehavior.AllowGet);
        }
        #endregion Action
    }
}
