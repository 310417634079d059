/*
 * Serves the restaurant screens: the grid page, paged grid data, the add/edit form, saving,
 * deleting and a client-cached list of restaurants. Every action delegates to the injected
 * personal API service. Grid paging is converted to and from Kendo format, and save and delete
 * outcomes become a JSON success/message object. Unlike forms that fetch a next serial, a new
 * restaurant form starts from an empty model. The POST Save edits when RestaurantCode is set and
 * adds otherwise.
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
    public class RestaurantController : BaseController
    {
        /// <summary>
        /// Holds the injected service used by every action; the controller has no other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public RestaurantController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        // Get: Restaurant 
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[1] { 4115 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Copies the grid's paging state onto searchModel, so the search criteria and the page
        /// request are sent to Restaurant_Read together.
        /// </summary>
        public async Task<ActionResult> Restaurant_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiPersonlaService.Restaurant_Read(searchModel)).Response;
            // A null Response is swapped for an empty paging result, so the grid always gets a
            // result object.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<RestaurantModel>();


            // Without AllowGet, MVC would refuse to send this JSON in answer to a GET request.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4116 , 4117 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens a blank form; no serial is requested from the service for
            // restaurants.
            if (id == null)
            {
                return PartialView(new RestaurantModel());
            }
            var response = await _apiPersonlaService.GetRestaurant(id);
            // If the service cannot return the requested restaurant, its message and status code
            // are shown instead of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4119 })]
        public async Task<ActionResult> Save(RestaurantModel model)
        {
            try
            {
                // Invalid input is returned as JSON errors before any add or edit call.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                var clientLocalDate = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<RestaurantModel> response;
                // RestaurantCode selects the path: code 5 calls EditRestaurant(model, 5), while a
                // null code calls AddRestaurant.
                if (model.RestaurantCode != null)
                {
                    response = await _apiPersonlaService.EditRestaurant(model, model.RestaurantCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddRestaurant(model);
                }

                // The "priorityExist" message is converted to its CommonRes text; other failures
                // keep their status code via ResponseFailedMessage.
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
                // Logs the full exception; execution then reaches the generic error JSON below.
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Save Restaurant  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4118 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveRestaurant(id);

                // A failed delete uses OrganizationCategoryRes as the resource type for its
                // message, unlike Save.
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Delete Restaurant   Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Client-side caching for 60 seconds means a new or removed restaurant may not show in
        /// this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRestaurants()
        {
            var response = (await _apiPersonlaService.GetRestaurantList()).Response;
            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
