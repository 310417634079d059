/*
 * Maintains the list of directions. Index shows the page, and Direction_Read loads the directions
 * matching a quick search and lets Kendo page, sort and filter them in memory. GET Save loads one
 * direction for editing, or a blank one for adding. POST Save chooses edit or add by whether
 * DirectionCode has a value, Delete removes a direction by id, and GetDirections returns the full
 * list as JSON. Save and delete answer with a JSON success flag and a resource message; an
 * exception is logged and answered with the general error text.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    using ERPWeb.Controllers;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Base.Resources;
    using Models.WorkFlow;
    using DALTATO.Integration.Dto;
    using DALTATO.Integration.Providers;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    public class DirectionController : BaseController
    {
        private readonly IApiWorkFlowService _apiWFService;
        public DirectionController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }
        
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { WorkFlowResources.ListDirection })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Direction_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {

            var result = await _apiWFService.GetDirection_Read(search);
            IList<DirectionModel> data = result.Response;
            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // whole returned list on the web server.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { WorkFlowResources.AddDirection, WorkFlowResources.EditDirection })]
        public async Task<ActionResult> Save(int? id)
        {
            DirectionModel model;
            // With an id, the form is filled from the API for editing; without one, a blank model
            // is used for adding.
            if (id.HasValue)
            {
                var result = await _apiWFService.GetDirection(id.Value);
                model = result.Response;
            }
            else
            {
                model = new DirectionModel();
            }

            if (IsAjaxRequest())
                return PartialView(model);

            return View(model);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { WorkFlowResources.SaveDirection })]
        public async Task<ActionResult> Save(DirectionModel direction)
        {
            // Invalid input returns the model errors without calling the API.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, responseText = GetModelError() });
            }
            try
            {
                bool success = false; string message = string.Empty;
                // DirectionCode decides the operation: for example, 5 calls EditDirection with
                // code 5, while null calls AddDirection.
                if (direction.DirectionCode.HasValue)
                {
                    var result =  await _apiWFService.EditDirection(direction, direction.DirectionCode);
                    success = result.IsSucceded;

                }
                else
                {
                    var result = await _apiWFService.AddDirection(direction);
                    success = result.IsSucceded;
                }

                // Only the API's success flag picks the message; any message text from the API is
                // not passed on.
                if (success)
                {
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, responseText = message });
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error response below.
                this.WriteErrorLog(ex.ToString(), "Save Direction Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { WorkFlowResources.DeleteDirection })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The API result is reduced to its success flag, which chooses between the delete
                // success and delete failure texts.
                bool result = (await _apiWFService.RemoveDirection(id)).IsSucceded;
                bool success;
                string message;
                if (result)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;

                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { success, responseText = message });
            }
            catch (Exception ex)
            {
                this.WriteErrorLog(ex.ToString(), "Delete Direction Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        //get directions
        public async Task<JsonResult> GetDirections()
        {
            // Unlike Direction_Read, no search model is passed and no paging is applied; the whole
            // list is returned as plain JSON.
            IList<DirectionModel> directionModels = (await _apiWFService.GetDirection()).Response;
            return Json(directionModels, JsonRequestBehavior.AllowGet);
        }
    }
}
