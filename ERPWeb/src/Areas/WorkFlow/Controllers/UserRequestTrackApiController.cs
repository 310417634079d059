/*
 * Serves the workflow area's screens for user request track records by passing each request to the
 * injected workflow API service and turning its results into views or JSON. Index and the GET Save
 * put the service's security groups into ViewBag for their views. UserRequestTrack_Read feeds a
 * Kendo grid. The POST Save and Delete return a JSON object with status and message fields, and
 * log any exception before falling back to a general error message. Permission attributes on most
 * actions decide which privileges may call them.
 */
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Logging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class UserRequestTrackApiController : BaseController
    {
        /// <summary>
        /// Set once in the constructor. It is the only state the controller keeps, and every action
        /// reads it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;


        public UserRequestTrackApiController
            (
            IApiWorkFlowService apiWfService
            )
        {
            _apiWfService = apiWfService;
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs =
                     new int[] { (int)WeSecurityPrivilegeRes.UserRequestTrackRead }), Audit]
        public async Task<ActionResult> Index()
        {
            // The groups are looked up for the signed-in user's code, and the view reads them from
            // ViewBag.Groups.
            var responseGroup = await _apiWfService.GetAllSecGroups(CurrentUser.UserCode);

            ViewBag.Groups = responseGroup.Response;
            return View();
        }


        /// <summary>
        /// A null userId is passed to the service unchanged. ToDataSourceResult then applies the
        /// grid request's paging, sorting and filtering to the returned list.
        /// </summary>
        public async Task<ActionResult> UserRequestTrack_Read([DataSourceRequest] DataSourceRequest request, int? userId)
        {
            var response = await _apiWfService.GetAllUserTrack(userId);
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
        (int) WeSecurityPrivilegeRes.UserRequestTrackAdd,
        (int) WeSecurityPrivilegeRes.UserRequestTrackEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // A single call returns the groups, the StoreTrackRequest value and the model, both
            // for a new record (id null) and for an existing one.
            var response = await _apiWfService.GetForSaveUserRequestTrack(id, CurrentUser.UserCode);

            ViewBag.Groups = response.Response.Groups;
            ViewBag.StoreTrackRequest = response.Response.StoreTrackRequest;
            var model = response.Response.UserTrack;

            // Ajax callers get the partial view without the layout. Normal navigation gets the
            // full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new int[] { (int)WeSecurityPrivilegeRes.UserRequestTrackAdd })]
        public async Task<ActionResult> Save(ApiEmployeeTrackModel userTrack)
        {
            try
            {
                var allResponse = await _apiWfService.AddUserRequestTrack(userTrack);

                // Any result other than true is reported as a failed save.
                if (allResponse.IsSucceded != true)
                {
                    return Json(new { status = false, message = ValidationMessageRes.SaveFailed });
                }

                return Json(new { status = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // The exception is only logged here, so control falls through to the general error
                // response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save User Track Error", false);
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError });

        }




        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new int[] { (int)WeSecurityPrivilegeRes.UserRequestTrackRemove })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWfService.RemoveUserRequestTrack(id);

                bool isSucceded = response.IsSucceded;
                string message = response.Message;

                // A message from the service is kept when present. For example, a success with an
                // empty message becomes DeleteSuccess.
                if (isSucceded)
                {
                    isSucceded = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    isSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new { status = isSucceded, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete User Track Error", false);
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError });

        }



    }
}
