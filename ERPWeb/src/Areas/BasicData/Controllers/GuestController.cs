/*
 * Backs the guest screen. Index renders the page, Guest_Read feeds its grid, the GET Save fills
 * the add/edit dialog, and the POST Save and Delete write through IApiBasicDataService. Each data
 * action calls the injected service and checks IsSucceded. It then returns JSON, or passes the
 * service's message and status code to ResponseFailedMessage. Save chooses between add and edit by
 * whether GuestCode is set, so the dialog must post the code back for an edit to happen. The
 * constructor writes the menu code into the session each time the controller is built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Kendo.Mvc.Extensions;
using Models.Common;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class GuestController : BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;

        public GuestController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // Needs a live HttpContext with a session; the value is stored as the string "1031",
            // not as a number.
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 1031.ToString();
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.GuestList })]
        public ActionResult Index()
        {
            return View();
        }
    
        public async Task<ActionResult> Guest_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The service returns the whole guest list. Kendo paging, sorting and filtering are
            // then applied in memory by ToDataSourceResult.
            var response =await _apiBasicDataService.GetGuest();
            if (!response.IsSucceded) return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.AddGuest, (int)SecurityPrivileges.Modify12Guest })]
        public async Task<ActionResult> Save(int? id)
        {
            GuestModel model;

            // A null id opens an empty model for adding. Any value loads that guest first, and a
            // failed load ends the action with the service's failure message.
            if (id != null)
            {
                var modelResponse =await _apiBasicDataService.GetGuest(id.GetValueOrDefault());
                if (!modelResponse.IsSucceded) return ResponseFailedMessage(modelResponse.Message, modelResponse.StatusCode);
                model = modelResponse.Response;
            }
            else
            {
                model = new GuestModel();
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.SaveGuest })]
        public async Task<ActionResult> Save(GuestModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, Message = GetModelError() });
                }

                var clientTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<GuestModel> response;
                // A non-null GuestCode means an existing guest that is edited under that code; a
                // null code means a new guest is added.
                if (model.GuestCode != null)
                {
                    response =await _apiBasicDataService.EditGuest(model , model.GuestCode);

                }
                else
                {
                    response =await _apiBasicDataService.AddGuest(model);
                }

                // The service's "priorityExist" message is turned into its CommonRes text and sent
                // as a plain failure, instead of going through ResponseFailedMessage with a status
                // code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    var msg = ResourceMessage<CommonRes>(response.Message);
                    return Json(new { success = false, Message = msg }, JsonRequestBehavior.AllowGet);
                }


                return response.IsSucceded
                    ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is only logged; control falls through to the general error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Guest 12% Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.RemoveGuest })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes straight to the service; a failed result answers with the service's
                // message and status code.
                var response =await _apiBasicDataService.RemoveGuest(id);
                return response.IsSucceded
                    ? Json(new { success = true, Message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage(response.Message, response.StatusCode);
                
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Guest 12%  Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
