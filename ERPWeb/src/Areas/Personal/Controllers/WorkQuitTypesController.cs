/*
 * Serves the work-quit-type screens: the grid page, paged grid data, the add/edit form, saving,
 * deleting and a client-cached list. Each action forwards to the injected personal API service and
 * maps its response to a view or JSON. Grid reads convert Kendo paging into the service request
 * and the paged result back into Kendo format. The GET Save seeds new forms with the next serial.
 * The POST Save edits through EditWorkQuitType when WorkQuitTypeCode is present and adds
 * otherwise, and save and delete outcomes are reported as a JSON success/message object.
 */
using System;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.Personal.Services;
using Models.Personal;
using Models.Personal.BasicData.Educational;
using Models.Personal.BasicData;
using Models.Base;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using BLL.Base;
using OrganizationCategoryRes = Models.BasicData.Resources.OrganizationCategoryRes;


namespace ERPWeb.Areas.Personal.Controllers
{
    public class WorkQuitTypesController : BaseController
    {
        /// <summary>
        /// The single injected dependency, shared by all actions of the instance.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public WorkQuitTypesController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        // Get: WorkQuitTypes 
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[1] { 4127 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// The grid's paging state is placed on searchModel, so the quick-search values and the
        /// page request arrive at WorkQuitTypes_Read together.
        /// </summary>
        public async Task<ActionResult> WorkQuitTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiPersonlaService.WorkQuitTypes_Read(searchModel)).Response;
            // An empty paging result stands in for a null Response, so the grid renders zero rows.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<WorkQuitTypesModel>();


            // AllowGet is needed because MVC otherwise blocks JSON results for GET requests.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4128 , 4129 })]

        public async Task<ActionResult> Save(int? id)
        {
            // For a new item, the next serial from GetWorkQuitTypesNextSerial is converted with
            // ToString and placed on an otherwise empty model.
            if (id == null)
            {
                var nextSerial = await _apiPersonlaService.GetWorkQuitTypesNextSerial();
                var model = new WorkQuitTypesModel();
                model.Serial = nextSerial.Response.ToString();
                return PartialView(model);
            }
            var response = await _apiPersonlaService.GetWorkQuitTypes(id);
            // If loading an existing id fails, the service's message and status code are returned
            // instead of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4131 })]
        public async Task<ActionResult> Save(WorkQuitTypesModel model)
        {
            try
            {
                // Validation failures are sent back as JSON before the service is called.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                var clientLocalDate = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<WorkQuitTypesModel> response;
                // A set WorkQuitTypeCode means an update: code 9 leads to EditWorkQuitType(model,
                // 9), while a null code leads to AddWorkQuitType.
                if (model.WorkQuitTypeCode != null)
                {
                    response = await _apiPersonlaService.EditWorkQuitType(model, model.WorkQuitTypeCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddWorkQuitType(model);
                }

                // Only "priorityExist" is translated through CommonRes into a plain failure
                // message; other failures pass their status code to ResponseFailedMessage.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = this.ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, the action continues to the generic error JSON.
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Save  Work Quit Types Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4130 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveWorkQuitTypes(id);

                // Delete failures are resolved with OrganizationCategoryRes, while Save uses
                // CommonRes.
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Delete Work Quit Types  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may keep this list for 60 seconds, so changes can lag in views that load it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetWorkQuitTypes()
        {
            var response = (await _apiPersonlaService.GetWorkQuitTypesList()).Response;
            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
