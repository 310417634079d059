/*
 * Serves the nationality screens: the grid page, paged grid data, the add/edit form, saving,
 * deleting and a lookup list cached in the browser. Every action delegates to the injected
 * personal API service. Grid reads convert Kendo paging into the service request and the paged
 * result back into Kendo format. Saves and deletes report IsSucceded and Message as a JSON
 * success/message object. The GET Save fills the form, and the POST Save chooses edit or add from
 * NationalityCode. Both Save actions carry the same pair of privilege IDs.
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
    public class NationalityController : BaseController
    {
        /// <summary>
        /// Injected service through which every action gets and changes data; the controller has no
        /// other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public NationalityController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        // Get: Nationality 
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[1] { 4109 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Merges the grid's paging state into searchModel before querying, so the filters and the
        /// page request travel together.
        /// </summary>
        public async Task<ActionResult> Nationality_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiPersonlaService.Nationality_Read(searchModel)).Response;
            // Substituting an empty paging result keeps the grid from receiving null.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<NationalityModel>();


            // AllowGet is required for MVC to return JSON to a GET request.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4110 , 4111 })]

        public async Task<ActionResult> Save(int? id)
        {
            // A new record's form is seeded with the next serial; here the service's Response is
            // assigned to Serial directly, without ToString.
            if (id == null)
            {
                var nextSerial = await _apiPersonlaService.GetNationalityNextSerial();
                var model = new NationalityModel();
                model.Serial = nextSerial.Response;
                return PartialView(model);
            }
            var response = await _apiPersonlaService.GetNationality(id);
            // When an existing id cannot be loaded, the service's message and status code are
            // returned in place of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4110, 4111 })]
        public async Task<ActionResult> Save(NationalityModel model)
        {
            try
            {
                // Failed model validation returns its errors as JSON and skips the service
                // entirely.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                var clientLocalDate = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<NationalityModel> response;
                // A non-null NationalityCode routes to EditNationality with that code as the key;
                // a null code routes to AddNationality.
                if (model.NationalityCode != null)
                {
                    response = await _apiPersonlaService.EditNationality(model, model.NationalityCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddNationality(model);
                }

                // The "priorityExist" failure gets its text from the CommonRes resources; all
                // other failures go through ResponseFailedMessage with the returned status code.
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
                // The exception is only logged here; the generic error JSON after the catch is
                // what the client receives.
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Save Nationality Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4112 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveNationality(id);

                // Delete failures are reported with OrganizationCategoryRes as the resource type,
                // not CommonRes.
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Delete Nationality Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may cache this list for 300 seconds, five times longer than the other lookup
        /// lists, so edits may take up to five minutes to appear where it is used.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetNationality()
        {
            var response = (await _apiPersonlaService.GetNationalityList()).Response;
            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
