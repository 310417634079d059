/*
 * Backs the keeping-type screen: a paged grid read, a dialog that opens either with a serial
 * supplied by the service or with an existing record, add/edit/delete posts, and a client-cached
 * lookup list. Every action goes through the injected personal service, which is the controller's
 * only state. Save and Delete reply with JSON using the keys success and errorMessage. A service
 * failure goes to ResponseFailedMessage with the service status code. A thrown exception is logged
 * and the action returns a general-error JSON.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class KeepingTypeController : BaseController
    {


        private readonly IApiPersonalService _apiPersonlaService;



        public KeepingTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4340 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4340 })]
        public async Task<ActionResult> KeepingType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiRequest = await _apiPersonlaService.KeepingType_Read(searchModel);

            // A failed or empty call leaves Response null; replacing it with an empty PagingResult
            // lets the grid render an empty page instead of breaking on null JSON.
            var pagingresult = apiRequest.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<KeepingTypeGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingresult), JsonRequestBehavior.AllowGet);
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4342, 4341 })]
        public async Task<ActionResult> Save(int? id)
        {

            // With no id, the dialog is for a new record, so the next serial is fetched from the
            // service and placed in an otherwise empty model.
            if (!id.HasValue)
            {
                WebApiResponse<string> response = await _apiPersonlaService.GetNextSerialKeepingType();
                var model = new KeepingTypeModel
                {
                    Serial = response.Response.ToString()
                };
                return PartialView(model);
            }
            WebApiResponse<KeepingTypeModel> res =
                await _apiPersonlaService.GetKeepingType(id);
            if (res.IsSucceded == false)
            {
                // Unlike GuestController, no resource type is given here, so the message is passed
                // on as the service returned it.
                return ResponseFailedMessage(res.Message, res.StatusCode);
            }

            var apiResult = res.Response;
            return PartialView(apiResult);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4342, 4341 })]
        public async Task<ActionResult> Save(KeepingTypeModel model)
        {
            try
            {
                // The validation check sits inside the try, so an exception thrown while
                // collecting model errors is also logged and answered with the general error.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, errorMessage = GetModelError() });
                }
                var syncDateNow = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<KeepingTypeModel> response;
                // KeepingTypeCode decides the branch: a value edits that code, and null adds a new
                // record.
                if (model.KeepingTypeCode.HasValue)
                {
                    response = await _apiPersonlaService.EditKeepingType(model, model.KeepingTypeCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddKeepingType(model);
                }

                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess }
                        );
                }

                // A null service message falls back to the general error text, so the client
                // always gets a message to show.
                return ResponseFailedMessage(response.Message ?? Models.Base.Resources.ValidationMessageRes.GeneralError, response.StatusCode);


            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Keeping Type  Error");
            }

            // This is reached only after the catch block, because every path through the try
            // returns earlier.
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4343 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response = await _apiPersonlaService.RemoveKeepingType(id);
                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                }

                // Uses the same null-message fallback as Save.
                return ResponseFailedMessage(response.Message ?? Models.Base.Resources.ValidationMessageRes.GeneralError, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Delete Keeping Type   Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The list is cached on the client for 60 seconds, so adds and deletes can take up to a
        /// minute to show here; a failed call is not checked and serializes as JSON null.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetKeepingTypes()
        {
            var res = await _apiPersonlaService.GetKeepingTypeList();
            IList<KeepingTypeListModel> model = res.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }


    }
}
