/*
 * Manages maintenance types through the workflow API, with an index page, a grid read, a form for
 * create or edit, a delete action, and an unpaged list in JSON. The form is one record: a null id
 * gives a blank model, and the posted model's MaintenanceTypeCode decides between add and edit.
 * Save and delete report a success flag with a fixed resource message and ignore the text the
 * service returns. Exceptions are logged and turned into a general error reply.
 */
using System;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.Personal;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MaintenanceTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWfService;
        
        public MaintenanceTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }

        #region Action

        #region View Pages
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3189 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> MaintenanceType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The quick search goes to the API, and ToDataSourceResult then applies the grid's
            // paging, sorting and filtering in memory to the returned collection.
            var response = await _apiWfService.GetMaintenanceType_Read(search);

            var data = response.Response;

            // return customized JSON
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion View Pages

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3190, 3191 })]
        public async Task<ActionResult> Save(int? id)
        {
            MaintenanceTypeModel maintenanceType;

            // A null id opens an empty model for creation; otherwise the stored type is loaded for
            // editing.
            if (id != null)
            {
                var response = await _apiWfService.GetMaintenanceType((int)id);

                maintenanceType = response.Response;
            }
            else
            {
                maintenanceType = new MaintenanceTypeModel();
            }
            // AJAX callers get the partial view, for example a form loaded into a dialog, and
            // others get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(maintenanceType);
            return View(maintenanceType);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3193 })]
        public async Task<ActionResult> Save(MaintenanceTypeModel maintenanceType)
        {
            // Invalid input is answered with the model-state errors before the service is called.
            if (!ModelState.IsValid)
                return Json(new g<bool, string>(false, GetModelError()));
            try
            {

                bool result;
                string message;

                // A null code means the record does not exist yet, so it is added; otherwise it is
                // edited under that code.
                if (maintenanceType.MaintenanceTypeCode != null)
                {
                    var response = await _apiWfService.EditMaintenanceType(maintenanceType, maintenanceType.MaintenanceTypeCode);

                    result = response.IsSucceded;
                    message = response.Message;
                }
                else
                {
                    var response = await _apiWfService.AddMaintenanceType(maintenanceType);

                    result = response.IsSucceded;
                    message = response.Message;
                }

                // The service's message is replaced by the fixed SaveSuccess or SaveFailed text in
                // both cases.
                if (result)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new g<bool, string>(result, message));
            }
            catch (Exception exception)
            {
                // Any exception from the service is logged, and the reply then falls through to
                // GeneralError below.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Save Maintenance Type Error");
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        #endregion Save

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {3192})]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWfService.RemoveMaintenanceType(id);

                bool result = response.IsSucceded;
                string message = response.Message;


                // As in Save, only IsSucceded counts: the reply is DeleteSuccess or DeleteFailed,
                // whatever message the service sent.
                if (result)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                return Json(new g<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Maintenance Type Error");
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #endregion Delete

        public async Task<JsonResult> GetMaintenancetype()
        {
            // The parameterless call returns every maintenance type without paging or search.
            var response = await _apiWfService.GetMaintenanceType();

            var types = response.Response;

            return Json(types, JsonRequestBehavior.AllowGet);
        }

        #endregion Action

    }
}
