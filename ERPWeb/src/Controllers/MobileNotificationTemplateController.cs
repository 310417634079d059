/*
 * MVC controller for mobile notification templates: an index page, a paged grid read, an add/edit
 * form with its save, and two JSON lookups. Index loads request types from the injected workflow
 * API service and notification types from the repository. Save chooses between Add and Edit by
 * whether the template code is null. When auditing is enabled, it logs the before and after
 * records on a background thread. Each of the page, grid and save actions first checks a
 * permission code and returns the UnAuthorized view if it fails. The dynamic-fields endpoint
 * builds insertable placeholder tags for one request type by reflecting over its display
 * attributes.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class MobileNotificationTemplateController : BaseController
    {
        /// <summary>
        /// Injected workflow API client; used here only to fetch request types for the index page.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        public MobileNotificationTemplateController(IApiWorkFlowService apiWFService)
        {
            this._apiWFService = apiWFService;
        }

        [Audit]
        public async Task<ActionResult> Index()
        {
            // Index and the grid read share one permission code; the edit form and the save use
            // two others.
            if (!CheckAuthorization(1372))
            {
                return View(UnAuthorized);
            }
            // The request types come from the workflow API's Response payload and are handed to
            // the view through ViewBag.
            var responseRT = await _apiWFService.GetRequestTypeList();
            ViewBag.RequestTypes = responseRT.Response;

            var mobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
            ViewBag.MobileNotificationTypes = mobileNotificationTemplateRepository.GetMobileNotificationTypes();

            return View();
        }



        public ActionResult MobileNotificationTemplate_Read([DataSourceRequest] DataSourceRequest request, int? requestTypeCode)
        {
            if (!CheckAuthorization(1372))
            {
                return View(UnAuthorized);
            }
            MobileNotificationTemplateRepository mobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
            // The Kendo grid request is converted to the repository's paging form, and
            // requestTypeCode is passed through as the filter.
            var result = mobileNotificationTemplateRepository.GetAll(ConvertDataSourceRequestToPagingRequest(request),requestTypeCode);
            // AllowGet lets the grid read its data with a GET request.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            if (!CheckAuthorization(1373))
            {
                return View(UnAuthorized);
            }

            var model = new MobileNotificationTemplateModel();

            var repository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
            // A null id opens a blank model for a new template; otherwise the stored template is
            // loaded.
            if (id != null)
            {
                model = repository.GetById(id.Value);
            }

            // Ajax callers get only the partial markup, while direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(MobileNotificationTemplateModel model)
        {
            
            if (!CheckAuthorization(1374))
            {
                return View(UnAuthorized);
            }


            // Validation errors are returned as JSON rather than by re-rendering the form.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    success = false,
                    message = GetModelError()
                });
            }

            bool success;
            string message;

            try
            {
                var repository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
                // A null template code means insert; any value means edit.
                bool isUpdate = model.MobileNotificationTemplateCode != null;
                MobileNotificationTemplateModel oldEntity = null;
                // The stored record is read before Edit runs, and only when auditing is on, so the
                // log can compare before and after.
                if (isUpdate && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetById(model.MobileNotificationTemplateCode.Value);
                }
                

                if (model.MobileNotificationTemplateCode != null)
                {
                    
                    repository.Edit(model);
                }
                else
                {
                   
                    // Add returns the new code, which is stored on the model so the audit re-read
                    // below can find the row.
                    model.MobileNotificationTemplateCode = repository.Add(model);
                }

                // Success is judged only by a positive OperationResult; zero or less reports
                // SaveFailed.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Re-reads the saved row so the log records the stored state rather than
                        // the posted form.
                        var newEntity = repository.GetById(model.MobileNotificationTemplateCode.Value);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }



            }
            catch (System.Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                // Full exception text goes to the system log, and the client only sees the general
                // error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Save Mobile Real Time Notifications Error", false);
            }

            return Json(new
            {
                success = success,
                message = message
            });
        }

        private void LogDataSave(MobileNotificationTemplateModel newEntity, MobileNotificationTemplateModel oldEntity)
        {
            // Request data, user and connection strings are read on the request thread so the
            // background thread works from these values instead of the controller.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(t =>
            {
                // A null oldEntity marks an insert: the remarks and audit type become Created;
                // otherwise Updated. RemarksAr holds the Arabic text.
                var log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? $"Inserting Mobile Real Time Notifications " : $"Updating Mobile Real Time Notifications",
                    RemarksAr =
                        oldEntity == null ? "إضافة الاشعارات اللحظية للموبايل " : "تعديل الاشعارات اللحظية للموبايل",
                    AuditType = (oldEntity == null ? AuditTypes.Created : AuditTypes.Updated)
                };
                LogAsync(request, userCode, SystemMenus.MobileNotificationTemplate, new List<LoggingModel>() { log }, connectionString, loggingConnectionString);
            });

            // Background thread, so the response is returned without waiting for the log write.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The browser may reuse the response for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetMobileNotificationTypes()
        {
            var mobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
            var availableNotificationTypes = mobileNotificationTemplateRepository.GetMobileNotificationTypes();
            return Json(availableNotificationTypes, JsonRequestBehavior.AllowGet);

        }

        public JsonResult GetDynamicFieldsForMobileNotifByReqType(int requestType)
        {
            var mobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(ConnectionString, CurrentLanguage);
            var result = mobileNotificationTemplateRepository.GetDynamicFieldsByRequestType(requestType);

            // Reflects over the runtime type of the returned object; only properties carrying a
            // DisplayAttribute become fields.
            var props = result.GetType().GetProperties();

            var fields = new List<object>();

            foreach (var prop in props)
            {
                var prpDisplay = prop.GetCustomAttribute(typeof(DisplayAttribute)) as DisplayAttribute;

                if (prpDisplay == null) continue;

                // The attribute's resource type supplies the default label text.
                var resourcemanager = new ResourceManager(prpDisplay.ResourceType);

                string propdisplayname = "";

                // The four department and section labels come from CommonHelper.GetLabelName
                // instead, using Arabic_Name for Arabic users and Name for other users.
                switch (prpDisplay.Name)
                {
                    case "DepartmentNameLabel":
                        propdisplayname = (CurrentLanguage != Languages.Arabic) ? CommonHelper.GetLabelName("DepartmentNameEn").Name : CommonHelper.GetLabelName("DepartmentNameEn").Arabic_Name;
                        break;
                    case "DepartmentNameLabelAr":
                        propdisplayname = (CurrentLanguage != Languages.Arabic) ? CommonHelper.GetLabelName("DepartmentNameAr").Name : CommonHelper.GetLabelName("DepartmentNameAr").Arabic_Name;
                        break;
                    case "SectionNameLabel":
                        propdisplayname = (CurrentLanguage != Languages.Arabic) ? CommonHelper.GetLabelName("SectionNameEn").Name : CommonHelper.GetLabelName("SectionNameEn").Arabic_Name;
                        break;
                    case "SectionNameLabelAr":
                        propdisplayname = (CurrentLanguage != Languages.Arabic) ? CommonHelper.GetLabelName("SectionNameAr").Name : CommonHelper.GetLabelName("SectionNameAr").Arabic_Name;
                        break;
                }




                // The label falls back to the resource string when no special label was set. The
                // value is a non-editable span, e.g. property X gives "<span
                // contenteditable='false'>@Raw(Model.X)</span>".
                fields.Add(new
                {
                    text = (propdisplayname != "") ? propdisplayname : resourcemanager.GetString(prpDisplay.Name),
                    value = "<span contenteditable='false'>@Raw(Model." + prop.Name + ")</span>"
                });
            }
            return Json(fields, JsonRequestBehavior.AllowGet);

        }
    }
}
