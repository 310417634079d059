/*
 * Manages shift types through the shifts service. Index loads the shift time type lookup into the
 * view, and the grid read lists shift types. The GET Save loads one by id or builds a blank one,
 * shown as a full view or a partial. The POST Save adds or edits depending on ShiftTypeCode, and
 * Delete removes by id. GetShiftTimeType returns the same lookup as JSON for calls from the page.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Areas.Attendance.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Attendance;
using Models.Attendance.Policy;
using Models.Attendance.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class ShiftTypeController : BaseController
    {
        /// <summary>
        /// Shifts service passed in through the constructor; every data action calls it.
        /// </summary>
        private readonly IShiftsService _shiftsService;
        public ShiftTypeController(IShiftsService shiftsService)
        {
            _shiftsService = shiftsService;
        }

        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.ShiftType)]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // A lookup call with no body still renders the page, because an empty list is placed
            // in ViewBag.
            var apiResponse = await _shiftsService.GetShiftTimeType();
            var list = apiResponse.Response;
            if (list == null)
            {
                list = new List<LookupModel>();
            }
            ViewBag.ShiftTimeTypeList = list;
            return View();
        }

        public async Task<ActionResult> ShiftTypes_Read([DataSourceRequest] DataSourceRequest request)
        {
            var apiResponse = await _shiftsService.GetShiftType();
            var list = apiResponse.Response;

            // Failures return the service's message and status code; the list is only serialized
            // on success.
            if (!apiResponse.IsSucceded)
            {
                return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }


            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.AddShiftType, DALTATOPermissionActionAttribute.PermissionListView.EditShiftType)]
        public async Task<ActionResult> Save(int? id)
        {
            ShiftTypeModel shiftType;
            if (id.HasValue)
            {
                // A load failure returns the service message instead of a form.
                var shiftTypeApi = await _shiftsService.GetShiftType(id);
                if (!shiftTypeApi.IsSucceded)
                {
                    return this.ResponseFailedMessage<PolicyRes>(shiftTypeApi.Message, shiftTypeApi.StatusCode);
                }
                shiftType = shiftTypeApi.Response;
            }
            else
            {
                // Blank model for the add form.
                shiftType = new ShiftTypeModel();
            }

            // AJAX requests get the form as a partial view without the layout, and other requests
            // get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(shiftType);
            }
            return View(shiftType);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13066 })]
        public async Task<ActionResult> Save(ShiftTypeModel model)
        {
            // Invalid posts return the model errors as JSON.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A non-null ShiftTypeCode selects edit with that code, and a null one selects
                // add.
                if (model.ShiftTypeCode != null)
                {
                    var apiResponse = await _shiftsService.EditShiftType(model, model.ShiftTypeCode);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<HolidaysMapRes>(apiResponse.Message, apiResponse.StatusCode);
                }
                else
                {
                    var apiResponse = await _shiftsService.AddShiftType(model);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<HolidaysMapRes>(apiResponse.Message, apiResponse.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and control falls through to the generic error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Shift Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.DeleteShiftType)]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletes by id; a failure reported by the service returns its message and status
                // code.
                var apiResponse = await _shiftsService.RemoveShiftType(id);
                if (apiResponse.IsSucceded) return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                else
                    return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Shift Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the shift time type lookup as JSON to GET requests. Unlike Index, a failed call
        /// here is reported with the service's message and status code rather than as an empty
        /// list.
        /// </summary>
        public async Task<ActionResult> GetShiftTimeType()
        {
            var apiResponse = await _shiftsService.GetShiftTimeType();

            if (!apiResponse.IsSucceded)
            {
                return this.ResponseFailedMessage<ShiftsRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
