/*
 * Handles overtime-type maintenance and lookups by forwarding each request to the injected
 * workflow API service and turning its reply into a view or JSON. Grid reads, record loads and
 * lookups unwrap the service's Response and return it unchanged. Save and Delete instead build a
 * success/message object and fall back to a resource text when the service sends no message. Save
 * adds or edits depending only on whether the posted model carries an OvertimeTypeCode. Exceptions
 * in Save and Delete are logged and turned into a general-error reply rather than rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OvertimeTypeController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and used by every action; no action checks it for null.
        /// </summary>
        readonly IApiWorkFlowService _apiWfService;

        public OvertimeTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }


        // GET: WorkFlow/OvertimeType
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3171 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The service filters by the quick-search model, and ToDataSourceResult then applies the
        /// Kendo grid's paging, sorting and filtering to the result; AllowGet lets the grid read it
        /// over GET.
        /// </summary>
        public async Task<ActionResult> OvertimeType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            var data = (await _apiWfService.GetOvertimeType_Read(search)).Response;

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3172, 3173 })]
        public async Task<ActionResult> Save(int? id)
        {
            // With no id the form shows this empty model; with an id it is replaced by the
            // service's record for that id.
            var model = new OvertimeTypeModel();
            if (id != null)
            {
                model = (await _apiWfService.GetOvertimeType(id)).Response;
            }

            // Ajax callers get the form without the layout, while direct navigation gets the full
            // view.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3175 })]
        public async Task<ActionResult> Save(OvertimeTypeModel overtimeType)
        {
            // Validation failures use the key errorTxt rather than message, so the client has to
            // read a different field in this case.
            if (!ModelState.IsValid)
                return Json(new {success = false, errorTxt = GetModelError()});

            try
            {
                var isSucceded = false;
                var message = string.Empty;
                // A null code marks a new record and goes to Add; any non-null value is treated as
                // an existing key and passed to Edit.
                if (overtimeType.OvertimeTypeCode == null)
                {
                    var result = await _apiWfService.AddOvertimeType(overtimeType);
                    message = result.Message;
                    isSucceded = result.IsSucceded;
                }
                else
                {
                    var result = await _apiWfService.EditOvertimeType(overtimeType, overtimeType.OvertimeTypeCode);
                    message = result.Message;
                    isSucceded = result.IsSucceded;
                }


                if (isSucceded)
                {
                    isSucceded = true;
                    // A service message always wins, and the resource text is used only when it is
                    // null or empty; for example, a successful add with no message yields
                    // SaveSuccess.
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    isSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }

                return Json(new {success = isSucceded, message});
            }
            catch (Exception exc)
            {

                // The exception is not rethrown, so control falls through to the general-error
                // JSON below and the caller still gets a reply.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.WEB, "Save Overtime Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3174 })]
        public async Task<ActionResult> Delete(int id){
            try
            {
                var isSucceded = false;
                var message = string.Empty;

                var result = await _apiWfService.RemoveOvertimeType(id);
                isSucceded = result.IsSucceded;
                message = result.Message;

                if (isSucceded)
                {
                    isSucceded = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    isSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new {success = isSucceded, message});
            }
            catch (Exception exc)
            {

                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.WEB, "Delete OvertimeType Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// A null code is forwarded to the service unchanged, and the bare response is returned.
        /// </summary>
        public async Task<JsonResult> GetFactor(int? overTypeCode)
        {
            var result = (await _apiWfService.GetFactorbyOverTimeType(overTypeCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike GetFactor and GetOvertimeTypes, this wraps the record in an overtimeType
        /// property.
        /// </summary>
        public async Task<JsonResult> GetOvertimeTypeByCode(int overtimeTypeCode)
        {
            var overtimeTypeData = (await _apiWfService.GetOvertimeType(overtimeTypeCode)).Response;

            return Json(new { overtimeType = overtimeTypeData }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Both the employee and the date may be null and are forwarded unchanged; the result comes
        /// back under overtimeType.
        /// </summary>
        public async Task<JsonResult> GetOvertimeType(int? employeeCode, System.DateTime? overtimeDate)
        {
            var result = (await _apiWfService.GetOvertimeTypebyEmpId(employeeCode, overtimeDate)).Response;

            return Json(new { overtimeType = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the response of the service's parameterless call as bare JSON, with no wrapping
        /// property.
        /// </summary>
        public async Task<JsonResult> GetOvertimeTypes()
        {
            var result = (await _apiWfService.GetOvertimeType()).Response;

            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
