/*
 * Manages finger area regions through the remote workflow API service injected as
 * IApiWorkFlowService. Access to most actions is gated by DALTATOPermissionAction. The grid read
 * and the dropdown source both use the same search call, and the GET Save loads one region or
 * starts a blank one. The POST Save and Delete forward to the service and translate its
 * IsSucceded, Message and StatusCode into a JSON reply for the client script. Exceptions from
 * those calls are logged and answered with a general error.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerAreaRegionController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Workflow API client supplied through the constructor and used by every data action in
        /// this controller.
        /// </summary>
        readonly IApiWorkFlowService _apiWorkFlowService;
        public FingerAreaRegionController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityOperationIDs.FingerAreaRegion })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// A null Response is treated as failure. The grid then receives a DataSourceResult whose
        /// Errors carries the service message, or the general error text when that message is
        /// empty. Otherwise the list is paged and filtered by Kendo using the grid's request.
        /// </summary>
        public async Task<ActionResult> FingerAreaRegion_Read([DataSourceRequest] DataSourceRequest request, FingerAreaProjectsSerchModel searchModel)
        {

            var result = await _apiWorkFlowService.GetAllFingerAreaRegionSearch(searchModel);
            var list = result.Response;
            if (list == null)
                return Json(new DataSourceResult { Errors = !string.IsNullOrEmpty(result.Message) ? result.Message : Models.Base.Resources.ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13155 })]
        public async Task<ActionResult> Save(int? id)
        {
            var empModelList = new List<Models.Personal.EmployeeModel>();
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            FingerAreaRegionModel FingerArea;
            // With an id, the form is filled from the service's response for that id. Without one,
            // an empty model is used, so the same view serves adding.
            if (id.HasValue)
            {
                FingerArea = (await _apiWorkFlowService.GetFingerAreaRegionById(id.Value)).Response;
            }
            else
            {
                FingerArea = new FingerAreaRegionModel();
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(FingerArea);
            }
            return View(FingerArea);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityOperationIDs.AddFingerAreaRegion, (int)SecurityOperationIDs.EditFingerAreaRegion })]
        [HttpPost]
        public async Task<ActionResult> Save(FingerAreaRegionModel FingerArea)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, msg = GetModelError() });
            }

            try
            {
                // A present FingerAreaRegionCode means an existing record and routes to Edit; a
                // null code routes to Add. The posted model alone therefore decides which
                // operation runs.
                var result = FingerArea.FingerAreaRegionCode.HasValue ? await _apiWorkFlowService.EditFingerAreaRegion(FingerArea) : await _apiWorkFlowService.AddFingerAreaRegion(FingerArea);
                // On failure, the service message and numeric status code are passed to
                // ResponseFailedMessage, with CommonRes as the resource type for the reply text.
                return result.IsSucceded ?
                    Json(new { success = true, msg = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, ((int)result.StatusCode));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationLog, "Save Finger Area Region Error");
            }
            return Json(new { success = false, msg = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityOperationIDs.DeleteFingerAreaRegion })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.DeleteFingerAreaRegion(id);
                // A failed delete is reported through ResponseFailedMessage using the service
                // message and status code, with OrganizationCategoryRes as the resource type.
                return result.IsSucceded ?
                    Json(new { success = true, msg = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(result.Message, ((int)result.StatusCode));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationLog, "Delete Finger Area Region Error");
            }
            return Json(new { success = false, msg = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        public async Task<JsonResult> GetAllAreaRegion()
        {
            // An empty search model is sent to fetch all regions. The Response is serialized as it
            // is, so a failed call yields JSON null.
            var result = (await _apiWorkFlowService.GetAllFingerAreaRegionSearch(new FingerAreaProjectsSerchModel())).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
