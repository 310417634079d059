/*
 * Handles time schedule type records through IApiPersonalService, mapping its WebApiResponse
 * results to views or JSON for the grid, the edit form, save and delete. Unlike CitiesController,
 * none of these actions carries a DALTATOPermissionAction attribute, and only Index is audited.
 * The grid returns TimeScheduleTypeGridModel rows, while the edit form binds
 * TimeScheduleTypeModel.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers.BasicData
{
    public class TimeScheduleTypeController : BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;

        public TimeScheduleTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> TimeScheduleType_Read([DataSourceRequest] DataSourceRequest request
    , QuickSearchModel searchModel)
        {
            // Translates the Kendo grid request into the paging request carried by the search
            // model.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var responseResult = await _apiPersonlaService.TimeScheduleType_Read(searchModel);
            var users = responseResult.Response;
            // Falling back to an empty TimeScheduleTypeGridModel page keeps the grid response
            // well-formed when the service returns no data.
            if (users == null)
            {
                users = new DALTATOArchitectureBase.Paging.PagingResult<TimeScheduleTypeGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(users),
                JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> Save(int? id)
        {

            // The levels are set into ViewBag before branching, so both the new and edit forms can
            // use them.
            var levels = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage).GetLevels(CurrentLanguage, DropDownTextKinds.SecondLevel);

            ViewBag.levels = levels;


            // For a new entry, only Serial is prefilled, taken from GetNextSerialTimeScheduleType.
            if (id == null) // new 
            {
                var nextSerial = await _apiPersonlaService.GetNextSerialTimeScheduleType();
                var model = new TimeScheduleTypeModel
                {
                    Serial = nextSerial.Response,
                };
                return PartialView(model);
            }

            var responseResult = await _apiPersonlaService.GetTimeScheduleType(id);

            // On failure, the service's message and status code are returned in place of the
            // partial view.
            if (!responseResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);
            return PartialView(responseResult.Response);
        }

        [HttpPost]
        public async Task<ActionResult> Save(TimeScheduleTypeModel model)
        {

            try
            {
                // Model errors are returned as success=false JSON before the service is called.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, value = GetModelError() });
                }
                var responseResult = new DALTATO.Integration.Dto.WebApiResponse<TimeScheduleTypeModel>();

                // TimeScheduleTypeCode decides the path: a present code means edit under that
                // code, and null means add.
                if (model.TimeScheduleTypeCode != null)
                {
                    responseResult = await _apiPersonlaService.EditTimeScheduleType(model, model.TimeScheduleTypeCode);
                }
                else
                {
                    responseResult = await _apiPersonlaService.AddTimeScheduleType(model);
                }

                // Only the "priorityExist" failure gets a localized CommonRes message; other
                // failures use ResponseFailedMessage.
                if (!responseResult.IsSucceded && responseResult.Message == "priorityExist")
                    return Json(new { success = false, value = ResourceMessage<CommonRes>(responseResult.Message) }, JsonRequestBehavior.AllowGet);

                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

            }
            catch (Exception ex)
            {
                // After logging, control reaches the general-error JSON after the catch.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Time Schedule Type  Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveTimeScheduleType(id);

                // Delete failures are localized through OrganizationCategoryRes.
                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Time Schedule Type   Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The list is cached on the client for 60 seconds, so recent changes can take up to a
        /// minute to show in the same browser.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTimeScheduleTypeList()
        {
            var response = await _apiPersonlaService.GetTimeScheduleTypeList();
            var data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

    }
}
