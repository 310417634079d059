/*
 * Serves the appraisal element group screens: a privilege-checked index page, a paged grid read,
 * an add/edit form, JSON save and delete endpoints, and an unfiltered list of all groups. Save and
 * Delete each check a privilege and call the app service. They answer with a JSON object of result
 * and msg, and any exception is written to the error log and turned into a general-error reply.
 * When data auditing is enabled, the record is read before and after the change. The pair is then
 * handed to a background thread that writes the audit entry, so the response does not wait for
 * logging.
 */
using AutoMapper;
using BLL.Base;
using BLL.Appraisal;
using BLL.Common;
using BLL.Personal;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Kendo.Mvc.Extensions;
using Models.Common.Resources;
using DALTATOWeb.Helper;
using Models.Appraisal;
using Models.AdminComm;
using Models.Appraisal.Resources;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Depends only on the injected element group service; authorization, current language, paging
    /// conversion, audit logging and connection strings are inherited from BaseController.
    /// </summary>
    public class AppraisalElementGroupController : BaseController
    {
        private readonly IAppraisalElementGroupAppService _appraisalElementGroupAppService;

        public AppraisalElementGroupController(IAppraisalElementGroupAppService appraisalElementGroupAppService)
        {
            _appraisalElementGroupAppService = appraisalElementGroupAppService;
        }


        [Audit()]
        public ActionResult Index()
        {
            // Users lacking the view privilege get the shared unauthorized view instead of the
            // page.
            if (!CheckAuthorization((int)AppraisalPrivileges.AppraisalElementGroup))
                return View(CommonHelper.UnAuthorized);

            return View();
        }

        public ActionResult AppraisalElementGroup_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid request is converted to the service's paging request, and the paged
            // result is converted back into a DataSourceResult; the quick-search model and current
            // language go to the service with it.
            var result = _appraisalElementGroupAppService.GetAll(search, CurrentLanguage, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result));
        }

        public ActionResult Save(int? id)
        {
            // A present id means editing and needs the edit privilege, while no id means adding
            // and needs the add privilege. Example: Save(5) checks EditAppraisalElementGroup and
            // Save(null) checks AddAppraisalElementGroup.
            var privilege = id.HasValue ? AppraisalPrivileges.EditAppraisalElementGroup : AppraisalPrivileges.AddAppraisalElementGroup;
            if (!CheckAuthorization((int)privilege))
                return View(CommonHelper.UnAuthorized);

            DateTime? shortDate = GetClientDateTime(System.DateTime.UtcNow);
            AppraisalElementGroupModel model;

            if (id.HasValue)
                model = _appraisalElementGroupAppService.GetById(id.GetValueOrDefault());
            else
                model = new AppraisalElementGroupModel();

            // AJAX requests get only the partial view; a normal request gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost()]
        public ActionResult Save(AppraisalElementGroupModel model)
        {
            // Posting is guarded by its own save privilege, separate from the add and edit
            // privileges checked when the form is opened.
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveAppraisalElementGroup))
                return View(CommonHelper.UnAuthorized);

            if (!ModelState.IsValid)
            {
                // Validation errors are returned as JSON with result false rather than
                // redisplaying the form.
                return Json(new { result = false, msg = GetModelError() });
            }

            try
            {
                AppraisalElementGroupModel oldEntity = null;

                // The previous state is read only when the model carries a code (an update) and
                // auditing is on. For an insert oldEntity stays null, and LogDataSave later
                // records that as an Add.
                if (model.AppraisalElementGroupCode.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _appraisalElementGroupAppService.GetById(model.AppraisalElementGroupCode.GetValueOrDefault());
                }

                // The service's return is treated as an affected-row count, so anything above zero
                // counts as success.
                var result = _appraisalElementGroupAppService.Save(model)>0;
                var msg = result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (result & AppSettings.AuditingDataEnabled)
                {
                    // The record is read again after saving so the audit entry holds the stored
                    // state, not just the posted values.
                    var newEntity = _appraisalElementGroupAppService.GetById(model.AppraisalElementGroupCode.GetValueOrDefault());                 
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(new { result = result, msg = msg });
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general-error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Appraisal Element Group Error");
            }

            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes the audit entry on a new thread so the HTTP response is not held up by logging. A
        /// null oldEntity produces one Add entry with only the new state; otherwise one Update
        /// entry carries both states.
        /// </summary>
        private void LogDataSave(AppraisalElementGroupModel oldEntity, AppraisalElementGroupModel newEntity)
        {
            // Request, user code and both connection strings are copied into locals on the request
            // thread, and the lambda uses only these captured values instead of reading controller
            // properties later.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // The thread is marked IsBackground, so it does not keep the process alive at
            // shutdown; an audit write still running then can be cut off.
            new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(t =>
            {
                var logModel = new List<LoggingModel>();

                if (oldEntity == null)
                {
                    logModel.Add(new LoggingModel() { NewEntity = newEntity, Remarks = "Inserting Appraisal Element Group", RemarksAr = "إضافة مجموعة عناصر التقييم", AuditType = AuditTypes.Add });
                }
                else
                {
                    var Remarks = "Updating Appraisal Element Group";
                    var RemarksAr = "تعديل مجموعة عناصر التقييم";
                    logModel.Add(new LoggingModel() { NewEntity = newEntity, OldEntity = oldEntity, Remarks = Remarks, RemarksAr = RemarksAr, AuditType = AuditTypes.Update });
                }


                LogAsync(request, userCode, SystemMenus.AppraisalElementGroup, logModel, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();

        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteAppraisalElementGroup))
                return View(CommonHelper.UnAuthorized);

            try
            {
                var result = false;
                string msg;

                AppraisalElementGroupModel oldEntity = null;

                if (AppSettings.AuditingDataEnabled)
                {
                    // The record is read before removal because afterwards there is nothing left
                    // to capture for the audit entry.
                    oldEntity =  _appraisalElementGroupAppService.GetById(id);
                }

                // Remove's return is used as an affected-row count; zero yields DeleteFailed with
                // result false.
                var rowAffected = _appraisalElementGroupAppService.Remove(id);

                if (rowAffected > 0)
                {
                    result = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    msg = ValidationMessageRes.DeleteFailed;
                }

                // An audit entry is written only when a row was actually removed.
                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { result = result, msg = msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Appraisal Category Error");
            }

            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Uses the same captured-locals background-thread pattern as LogDataSave, with one Remove
        /// entry holding the deleted state.
        /// </summary>
        private void LogDataDelete(AppraisalElementGroupModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(t =>
            {
                var Remarks = "Removing Appraisal Element Group";
                var RemarksAr = "حذف  مجموعةعناصر التقييم";

                var logModel = new List<LoggingModel>();
                logModel.Add(new LoggingModel() { OldEntity = oldEntity, Remarks = Remarks, RemarksAr = RemarksAr, AuditType = AuditTypes.Remove });

                LogAsync(request, userCode, SystemMenus.AppraisalElementGroup, logModel, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();

        }

        

        /// <summary>
        /// Returns the service's full list as JSON, with no privilege check, paging or search.
        /// </summary>
        public JsonResult GetAppraisalElementGroup()
        {
           var result= _appraisalElementGroupAppService.GetAllAppraisalElementGroup();
            return Json(result);
        }

       
    }
}
