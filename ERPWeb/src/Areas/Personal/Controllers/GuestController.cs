/*
 * Runs the guest list screen. Index returns the page, Guest_Read feeds its paged grid, the two
 * Save overloads first load and then submit the edit form, Delete removes a row, and GetGuests
 * returns the full list. Every data action goes through the injected IApiPersonalService. Results
 * come back as JSON with Success and descr, or as a partial view for the form. On submit, a null
 * GuestCode selects add and any other value selects edit.
 */
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Areas.Personal.IServices;
using System.Threading.Tasks;
using Models.Base.Resources;
using Models.Base;
using Models.DALTATOWebClients;
using Models.Base.SignalR;


namespace ERPWeb.Areas.Personal.Controllers
{
    public class GuestController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action; all guest data passes through
        /// this service.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;


        public GuestController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        /// <summary>
        /// Audit and the permission attribute gate the page by the listed privilege ID; Guest_Read
        /// below carries no such attribute.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4025 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Guest_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {

            // Kendo's paging, sorting and filtering request is converted into the PagingRequest
            // the service expects, and it travels on the search model itself.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<GuestModel> result = (await _apiPersonlaService.Guest_Read(searchModel)).Response;

            // This is Required if return Json is Empty
            if (result == null)
                result = new PagingResult<GuestModel>();

            // The paging result is reshaped into the DataSourceResult layout the Kendo grid reads;
            // AllowGet lets the grid fetch it with a GET request.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4026, 4027 })]
        public async Task<ActionResult> Save(int? id)
        {
            // With no id the form opens empty for a new guest; with an id the stored guest is
            // fetched and shown for editing.
            if (id == null)
            {
                return PartialView(new GuestModel());
            }

            WebApiResponse<GuestModel> response = await _apiPersonlaService.GetGuest(id);

            // A failed lookup returns an error response, with its text taken from CommonRes, in
            // place of the form.
            if (!response.IsSucceded) return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4029 })]
        public async Task<ActionResult> Save(GuestModel model)
        {
            // A model that fails binding never reaches the service; its errors go back as JSON
            // with Success false.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, descr = GetModelError() });
            }
            try
            {
                // save
                DateTime now_Ksa = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<GuestModel> response;
                // GuestCode decides the operation: null means a new guest, and a value names the
                // guest to edit.
                if (model.GuestCode == null)
                {
                    response = await _apiPersonlaService.AddGuest(model);

                }
                else
                {
                    response = await _apiPersonlaService.EditGuest(model, model.GuestCode);
                }


                // Only the priorityExist message is turned into localized text and returned as
                // JSON; every other failure goes through ResponseFailedMessage with the service's
                // status code.
                if (!response.IsSucceded)
                 {
                     // check if key existing 
                     if (response.Message == "priorityExist")
                         return Json(new { Success = false, descr = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                     else
                         return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode); 
                 }

                return Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess });


            }
            catch (Exception ex)
            {

                // handle Exception

                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Save Guest 12% Error", false);


                // Any exception from the service call is logged above, and the client sees only
                // the general error text.
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });

            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4028 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The delete outcome is reported in the same Success/descr JSON shape that Save
                // uses.
                WebApiResponse<bool> response = await _apiPersonlaService.RemoveGuest(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);

                return Json(new { Success = true, descr = ValidationMessageRes.DeleteSuccess });

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Delete Guest 12%  Error", false);

                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this list for up to 300 seconds, so guests added or deleted in the
        /// meantime can be absent from it.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetGuests()
        {
            WebApiResponse<IList<GuestModel>> response = await _apiPersonlaService.GetGuestList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }





    }
}
