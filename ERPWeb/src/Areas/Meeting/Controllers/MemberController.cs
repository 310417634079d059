/*
 * Handles the member screens: a Kendo grid of members, an edit form that can also be opened from
 * the meeting screen, saving and deleting members, and JSON lists of members and secretaries. All
 * data goes through the meeting service, and a failed service response comes back as a failure
 * reply with the service's message. When a new member is created from a meeting, the IsFromMeeting
 * flag travels from the GET form to the POST save and is echoed back in the result.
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
using DALTATO.Integration.Dto;
using Models.Base;

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class MemberController : BaseController
    {

        #region Fields

        private readonly IApiMeetingService _apiMeetingService;
        #endregion


        #region Ctor

        public MemberController(IApiMeetingService apiWorkFlowAcademicService)
        {
            _apiMeetingService = apiWorkFlowAcademicService;
        }
        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17025 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The search model's paging is filled from the grid request before the call, and the paged
        /// service result is converted back for the grid.
        /// </summary>
        public async Task<ActionResult> Member_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiMeetingService.Member_Read(search);
            if (!result.IsSucceded)
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17026, 17027 })]
        public async Task<ActionResult> Save(int? id, bool isFromMeeting = false)
        {
            MemberModel model;

            if (id.HasValue)
            {

                var response = await _apiMeetingService.GetMember(id);
                if (!response.IsSucceded)
                {

                    return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
                }
                model = response.Response;
            }
            else
            {
                GetClientDateTime(DateTime.UtcNow);
                model = new MemberModel();
                model.IsFromMeeting = isFromMeeting;
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17029 })]
        public async Task<ActionResult> Save(MemberModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // For an existing member, every entry in the three related lists is stamped with
                // the member's code before EditMember, so each relation points at this member.
                if (model.MemberCode != null)
                {
                    model.CategoryRelatedSecretaries.ForEach(p => p.MemberCode = model.MemberCode ?? 0);
                    model.BranchRelatedMembers.ForEach(p => p.MemberCode = model.MemberCode ?? 0);
                    model.CategoryRelatedMembers.ForEach(p => p.MemberCode = model.MemberCode ?? 0);
                    var response = await _apiMeetingService.EditMember(model, model.MemberCode);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }

                // A new member's result includes IsMeeting alongside success, so the caller can
                // tell whether the save came from the meeting screen.
                var responses = await _apiMeetingService.AddMember(model);
                return responses.IsSucceded ? Json(new { success = true, IsMeeting = model.IsFromMeeting, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = responses.Message });

            }
            catch (Exception ex)
            {
                // Exceptions are logged as fatal, and the general error reply below still carries
                // IsMeeting.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Save  Member Error", false);
            }

            return Json(new { success = false, IsMeeting = model.IsFromMeeting, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17028 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // When the service refuses the deletion, its message is passed through unchanged.
                var response = await _apiMeetingService.RemoveMember(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : Json(new { success = false, message = response.Message });

            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Delete  Member Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Member


        /// <summary>
        /// Returns the full member list from the service as JSON. Unlike the secretaries list
        /// below, this response has no output caching.
        /// </summary>
        public async Task<ActionResult> GetMeetingMember()
        {
            var response = await _apiMeetingService.GetMember();
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion Member

        #region Secretaries
        /// <summary>
        /// The browser may reuse this list for up to 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAllMeetingSecretaries()
        {
            var response = await _apiMeetingService.GetAllMeetingSecretaries();
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
