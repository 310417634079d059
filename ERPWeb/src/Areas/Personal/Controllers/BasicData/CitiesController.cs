/*
 * Serves the city maintenance screens by delegating every data operation to IApiPersonalService
 * and turning its WebApiResponse results into views or JSON. The grid read converts the Kendo
 * DataSourceRequest into a paging request. The GET Save prepares a partial view for a new or
 * existing city, the POST Save picks edit or add from CityCode, and Delete removes a city by id.
 * Save and Delete log any exception and answer with a general-error JSON, while the two list
 * actions return the service's Response as JSON.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers.BasicData
{
    public class CitiesController : BaseController
    {
        /// <summary>
        /// This injected service handles all reads and writes; only the level lookup in Save goes
        /// elsewhere.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public CitiesController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4049 })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> Cities_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Copies the grid's paging request onto the search model before the call, so the
            // service receives paging and search terms together.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var responseResult = await _apiPersonlaService.Cities_Read(searchModel);
            var users = responseResult.Response;
            // A null Response is replaced with an empty PagingResult, so the grid always receives
            // a result object instead of null.
            if (users == null)
            {
                users = new DALTATOArchitectureBase.Paging.PagingResult<CitiesModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(users),
                JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {4050, 4051})]
        public async Task<ActionResult> Save(int? id)
        {

            // The levels are loaded before the new/existing branch, so both forms get the level
            // list through ViewBag.
            var levels = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage).GetLevels(CurrentLanguage, DropDownTextKinds.SecondLevel);

            ViewBag.levels = levels;


            // A missing id means a new city: the model carries only the next serial from the
            // service, and every other field keeps its default.
            if (id == null) // new 
            {
                var nextSerial = await _apiPersonlaService.GetNextSerial();
                var model = new CitiesModel
                {
                    Serial = nextSerial.Response,
                };
                return PartialView(model);
            }

            var responseResult = await _apiPersonlaService.GetCities(id);

            // A failed fetch returns the service's message and status code instead of the partial
            // view.
            if (!responseResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);


            return PartialView(responseResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {4053})]
        public async Task<ActionResult> Save(CitiesModel model)
        {

            try
            {
                // Invalid input is rejected with the model errors before any service call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, value = GetModelError() });
                }
                var responseResult = new DALTATO.Integration.Dto.WebApiResponse<CitiesModel>();

                // A non-null CityCode marks an existing record, which is edited under that code;
                // otherwise the city is added.
                if (model.CityCode != null)
                {
                    responseResult = await _apiPersonlaService.EditCities(model, model.CityCode);
                }
                else
                {
                    responseResult = await _apiPersonlaService.AddCities(model);
                }

                // The "priorityExist" failure is answered with its localized CommonRes text; any
                // other failure goes through ResponseFailedMessage below.
                if (!responseResult.IsSucceded && responseResult.Message == "priorityExist")
                    return Json(new { success = false, value = ResourceMessage<CommonRes>(responseResult.Message) }, JsonRequestBehavior.AllowGet);

                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged, and execution then falls through to the general-error
                // response after the catch.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Cities  Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {4052})]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveCities(id);

                // Failure messages here are resolved against OrganizationCategoryRes rather than
                // CommonRes.
                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Cities   Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a city added in that window may
        /// not appear in the same client until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCitiesList()
        {
            var response = await _apiPersonlaService.GetCitiesList();
            var data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetListGroupBusDirection()
        {
            // The bus direction groups are cached on the client for the same 60 seconds.
            var response = await _apiPersonlaService.GetListGroupBusDirection();
            var data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

    }
}
