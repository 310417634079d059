/*
 * Serves the language screens: the grid page, paged grid data, the add/edit form, saving, deleting
 * and a lookup list that the client caches. Each action turns an MVC request into a call on the
 * injected personal API service and turns the service response back into a view or JSON. Grid
 * reads convert Kendo paging in both directions. Saves and deletes report IsSucceded and Message
 * as a JSON success/message object. The GET Save prepares the form, and the POST Save either edits
 * or adds depending on whether LanguageCode is set.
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
    public class LanguageController : BaseController
    {
        /// <summary>
        /// Shared by all actions; the controller holds no other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public LanguageController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        // Get: Language 
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[1] { 4153 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// The grid's paging state is merged into searchModel, so the quick-search criteria and the
        /// page request reach Language_Read as one object.
        /// </summary>
        public async Task<ActionResult> Language_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiPersonlaService.Language_Read(searchModel)).Response;
            // A null Response becomes an empty paging result, so the grid shows no rows instead of
            // receiving null.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<LanguageModel>();


            // AllowGet lets this JSON be returned to GET requests, which MVC blocks by default.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4154 , 4155 })]

        public async Task<ActionResult> Save(int? id)
        {
            // For a new language the form starts with the next serial from GetNextSerialLanguage,
            // converted with ToString.
            if (id == null)
            {
                var nextSerial = await _apiPersonlaService.GetNextSerialLanguage();
                var model = new LanguageModel();
                model.Serial = nextSerial.Response.ToString();
                return PartialView(model);
            }
            var response = await _apiPersonlaService.GetLanguage(id);
            // A failed lookup of an existing id returns the service's message and status code
            // instead of a form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4157 })]
        public async Task<ActionResult> Save(LanguageModel model)
        {
            try
            {
                // Invalid input is answered with the model errors before any service call is made.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                var clientLocalDate = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<LanguageModel> response;
                // A set LanguageCode means the record exists: for example code 3 calls
                // EditLanguage(model, 3), while a null code calls AddLanguage.
                if (model.LanguageCode != null)
                {
                    response = await _apiPersonlaService.EditLanguage(model, model.LanguageCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddLanguage(model);
                }

                // Only the "priorityExist" message is translated through CommonRes and returned as
                // plain JSON; any other failure keeps its status code through
                // ResponseFailedMessage.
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
                // Exceptions are logged, and the action then returns the generic error JSON below.
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Save  Language Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4156 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveLanguage(id);

                // Unlike Save, a delete failure is reported through ResponseFailedMessage typed
                // with OrganizationCategoryRes.
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog($"{ex.ToString()}", LogInterface.LogCategory.General, "Delete Language  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The client may cache this list for 60 seconds, so recent changes can take that long to
        /// appear in it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetLanguage()
        {
            var response = (await _apiPersonlaService.GetLanguageList()).Response;
            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
