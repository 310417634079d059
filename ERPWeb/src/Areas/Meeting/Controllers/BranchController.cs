/*
 * Serves the branch screens of the meeting area: it lists branches for a Kendo grid, loads a
 * branch into an edit form, saves or deletes it, and returns the full branch list as JSON. Every
 * read and write goes through the injected meeting service, whose responses carry IsSucceded,
 * Message and Response. Each action that calls the service turns a failed response into a failure
 * reply with the service's message. The two Save actions work as a pair: the GET one fills the
 * form, and the POST one adds or edits depending on whether the posted model already has a code.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Meeting;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using Models.Base;

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class BranchController : BaseController
    {
        #region Fields

        /// <summary>
        /// This is the only dependency; the controller keeps no state of its own between requests.
        /// </summary>
        private readonly IApiMeetingService _apiMeetingService;
        #endregion

        #region Ctor

        public BranchController(IApiMeetingService apiWorkFlowAcademicService)
        {
            _apiMeetingService = apiWorkFlowAcademicService;
        }
        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17037 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Converts the grid's DataSourceRequest into the service's paging request, stored on the
        /// search model, then converts the paged service result back into a grid result. A failure
        /// goes out through the base controller with the service's message and status code.
        /// </summary>
        public async Task<ActionResult> Branch_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiMeetingService.Branch_Read(search);
            if (!result.IsSucceded)
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17038, 17039 })]
        public async Task<ActionResult> Save(int? id)
        {
            BranchModel model;

            if (id.HasValue)
            {

                var response = await _apiMeetingService.GetBranch(id);
                if (!response.IsSucceded)
                {

                    return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
                }
                model = response.Response;
            }
            else
            {
                model = new BranchModel();
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17041 })]
        public async Task<ActionResult> Save(BranchModel model)
        {
            if (!ModelState.IsValid)
            {
                // Invalid input is rejected before any service call, with the collected model
                // errors as the message.
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // A non-null BranchCode means the branch already exists, so a code of 5 goes to
                // EditBranch(model, 5). A null code falls through to AddBranch.
                if (model.BranchCode != null)
                {
                    var response = await _apiMeetingService.EditBranch(model, model.BranchCode);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }

                var responses = await _apiMeetingService.AddBranch(model);
                return responses.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = responses.Message });

            }
            catch (Exception ex)
            {
                // An exception from the service call is logged as fatal and then reported to the
                // client as the general error below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Save   Branch Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17040 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // When the service refuses the removal, its own failure message is passed back
                // unchanged.
                var response = await _apiMeetingService.RemoveBranch(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : Json(new { success = false, message = response.Message });

            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Delete  Branch Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion


        #region Branch

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so a branch added in the
        /// meantime can be missing from the list until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetBranch()
        {
            var response = await _apiMeetingService.GetBranch();
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion Branch

    }
}
