/*
 * Serves the project check-in and check-out screen: a grid read, a check-in editor (Save), a
 * check-out editor (LogOut), delete, a validation call and a payroll sync. Each action forwards to
 * IApiWorkFlowService and turns its result into a view or JSON, and the controller holds no state
 * besides that service. Grid paging is done by the API: the Kendo request becomes a paging
 * request, and the returned paging result is converted back for the grid. Post actions reply with
 * result and messageText, where messageText is a resource text on success, the API's message
 * through ResponseFailedMessage on failure, or a general error after a logged exception.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerPrintInOutProjectController : BaseController
    {
        /// <summary>
        /// Workflow API client set once by the constructor; every action reads and writes data only
        /// through it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public FingerPrintInOutProjectController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        /// <summary>
        /// Renders the grid page; the permission attribute ties it to privilege 13157, the same one
        /// used by the payroll sync action.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13157 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Kendo grid read; sorting and paging travel to the API inside searchModel.PagingRequest
        /// instead of being applied here to a full list.
        /// </summary>
        public async Task<ActionResult> FingerPrintInOutProject_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search form's date range is copied into the request-date fields, so both pairs
            // carry the same range when the model goes to the API.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            // A missing employee filter is sent as 0, so the API receives a number rather than
            // null for this field.
            if (searchModel.SrchEmployeeId == null)
                searchModel.SrchEmployeeId = 0;

            // Page and page size are written back from the converted paging request, so the Kendo
            // request matches what was actually sent.
            request.Page = searchModel.PagingRequest.Page;
            request.PageSize = searchModel.PagingRequest.PageSize;

            var result = await _apiWorkFlowService.GetFingerPrintInOutProject(searchModel);
            var data = result.Response;
            // A null response becomes an empty paging result, so the grid receives an empty data
            // set instead of failing on null.
            if (data == null)
                data = new PagingResult<EmployeeFingerAreaPointModel>();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13158, 13161 })]
        public async Task<ActionResult> Save(int? id)
        {
            // With an id the record is loaded from the API and replaces this model; without one, a
            // new record starts with the current UTC time converted by GetClientDateTime.
            var model = new FingerPrintInProjectModel();
            if (id.HasValue)
            {
                var result = await _apiWorkFlowService.GetFingerPrintInProject(id);
                model = result.Response;
            }
            else
            {
                model.CheckDateTime = GetClientDateTime(DateTime.UtcNow);
            }

            // Ajax requests get only the partial view, and direct navigation gets the full view,
            // both for the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        /// <summary>
        /// حفظ بيانات السجل
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13160 })]
        public async Task<ActionResult> Save(FingerPrintInProjectModel model)
        {
            // Invalid model state ends the request with the binding errors, and the API is not
            // called.
            if (!ModelState.IsValid)
                return Json(new { result = false, messageText = GetModelError() });

            try
            {
                var message = string.Empty;

                var result = await _apiWorkFlowService.SaveFingerPrintInProject(model);

                if (result.IsSucceded)
                    return Json(new
                    {
                        result = true,
                        messageText = ValidationMessageRes.SaveSuccess
                    });
                else
                {
                    // On failure the API's message and status code are handed to
                    // ResponseFailedMessage with CommonRes, and not replaced by a generic text.
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general-error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save FingerPrint In Project Error", false);
            }

            return Json(new
            {
                result = false,
                messageText = ValidationMessageRes.GeneralError
            });
        }

       
        /// <summary>
        /// حذف بيانات السجل
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13159 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only the success flag of the remove call is used; it picks DeleteSuccess or
                // DeleteFailed, and the API's own message is not passed on.
                var operationDone = (await _apiWorkFlowService.RemoveFingerPrintInProject(id)).IsSucceded;

                string message;
                if (operationDone)
                {
                    operationDone = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    operationDone = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { result = operationDone, messageText = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete FingerPrint InOut Project  Error", false);
            }

            return Json(new { result = false, messageText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Opens the check-out form for an existing record; unlike Save there is no branch for a
        /// new record, so an id is always needed.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13158, 13161 })]
        public async Task<ActionResult> LogOut(int id)
        {
            var model = new FingerPrintInProjectModel();
          
                // The loaded check-in record replaces the empty model and is shown in the
                // check-out form.
                var result = await _apiWorkFlowService.GetFingerPrintInProject(id);
                model = result.Response;


                if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }


        /// <summary>
        /// Posts the check-out as a FingerPrintOutProjectModel to SaveFingerPrintOutProject and
        /// replies in the same shape as the check-in Save.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13160 })]
        public async Task<ActionResult> LogOut(FingerPrintOutProjectModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { result = false, messageText = GetModelError() });

            try
            {
                var message = string.Empty;

                var result = await _apiWorkFlowService.SaveFingerPrintOutProject(model);

                if (result.IsSucceded)
                    return Json(new
                    {
                        result = true,
                        messageText = ValidationMessageRes.SaveSuccess
                    });
                else
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save FingerPrint In Project Error", false);
            }

            return Json(new
            {
                result = false,
                messageText = ValidationMessageRes.GeneralError
            });
        }


        /// <summary>
        /// Asks the API to validate a check-in or check-out; success replies with an empty
        /// messageText, while failure carries the API's message and status code.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13160 })]
        public async Task<ActionResult> ValidateFingerPrintInOut(FingerPrintOutProjectModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { result = false, messageText = GetModelError() });

            try
            {
                var message = string.Empty;

                var result = await _apiWorkFlowService.ValidateFingerPrintInOut(model);

                if (result.IsSucceded)
                    return Json(new
                    {
                        result = true,
                        messageText = ""
                    });
                else
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Validate FingerPrint InOut Error", false);
            }

            return Json(new
            {
                result = false,
                messageText = ValidationMessageRes.GeneralError
            });
        }

        /// <summary>
        /// Starts the sync of check-in and check-out times to payroll with no input; the success
        /// flag alone picks SaveSuccess or SaveFailed.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13157 })]
        public async Task<ActionResult> SyncTimeCheckInOutToPayroll()
        {
            try
            {
                var operationDone = (await _apiWorkFlowService.SyncTimeCheckInOutToPayroll()).IsSucceded;

                string message;
                if (operationDone)
                {
                    operationDone = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    operationDone = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { result = operationDone, messageText = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Sync Time CheckInOut To Payroll  Error", false);
            }

            return Json(new { result = false, messageText = ValidationMessageRes.GeneralError });
        }
    }
}
