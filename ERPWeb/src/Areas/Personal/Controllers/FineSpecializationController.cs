/*
 * Serves the fine-specialization screens: the grid page, paged grid data, the add/edit form,
 * saving, deleting and a cached lookup list. Every data request goes through the injected personal
 * API service. Grid paging is converted into the service's paging request on the way in, and the
 * paged result is converted into a Kendo result on the way out. Save and delete turn the service
 * response's IsSucceded, Message and StatusCode into a JSON success/message object. The GET Save
 * builds the form that the POST Save submits, and the POST adds or edits depending only on whether
 * FineSpecializationCode is set.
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
    public class FineSpecializationController : BaseController
    {
        /// <summary>
        /// The only state the controller keeps; it is set in the constructor and used by every data
        /// action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public FineSpecializationController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        // Get: FineSpecialization 
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[1] { 4183 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Kendo grid read: the grid's paging state is copied into searchModel, so the quick-search
        /// fields bound from the same request reach the service together with the page request.
        /// </summary>
        public async Task<ActionResult> FineSpecialization_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiPersonlaService.FineSpecialization_Read(searchModel)).Response;
            // A null Response is replaced with an empty paging result, so the grid gets an empty
            // page rather than null.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<FineSpecializationModel>();


            // AllowGet is required because MVC rejects JSON results on GET requests otherwise.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4184 , 4185 })]

        public async Task<ActionResult> Save(int? id)
        {
            // A null id means a new record, so the form is pre-filled with the next serial from
            // the service, converted with ToString.
            if (id == null)
            {
                var nextSerial = await _apiPersonlaService.GetNextSerialFineSpecialization();
                var model = new FineSpecializationModel();
                model.Serial = nextSerial.Response.ToString();
                return PartialView(model);
            }
            var response = await _apiPersonlaService.GetFineSpecialization(id);
            // When the lookup of an existing record fails, the service's message and status code
            // are returned instead of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4187 })]
        public async Task<ActionResult> Save(FineSpecializationModel model)
        {
            // Repeats the privilege check in code; if it fails, a view result built from
            // UnAuthorized is returned, not a JSON object like the other outcomes.
            if (!CommonHelper.CheckAuthorization(4187))
            {
                return View(UnAuthorized);
            }
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                var clientLocalDate = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<FineSpecializationModel> response;
                // The code field picks the operation: a posted FineSpecializationCode of 12 is
                // sent to EditFineSpecialization(model, 12), while a null code goes to
                // AddFineSpecialization.
                if (model.FineSpecializationCode != null)
                {
                    response = await _apiPersonlaService.EditFineSpecialization(model, model.FineSpecializationCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddFineSpecialization(model);
                }

                // The "priorityExist" failure is translated through the CommonRes resources and
                // returned as plain JSON; other failures go through ResponseFailedMessage with
                // their status code.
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
                // An exception is logged with its full text, and control falls through to the
                // generic error JSON below.
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Save  Fine Specialization Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4186 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveFineSpecialization(id);

                // Failure is passed to ResponseFailedMessage typed with OrganizationCategoryRes,
                // while Save uses CommonRes.
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Delete Fine Specialization  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so recent saves or deletes may
        /// not show in lists fed by it during that time.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetFineSpecialization()
        {
            // Response is serialized as is, without the empty-result substitution used by the grid
            // read.
            var response = (await _apiPersonlaService.GetFineSpecializationList()).Response;
            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
