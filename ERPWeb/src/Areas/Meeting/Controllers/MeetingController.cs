/*
 * Handles the meeting screens: a Kendo grid of meetings, an edit form with its own grids of topics
 * and members, saving and deleting meetings, and lookups for branches and the next meeting number.
 * The topic and member lists being edited are kept in TempData as dictionaries keyed by topic or
 * member code, so they last across the separate ajax requests of one editing session. Save(GET)
 * seeds both lists from the service, using the chosen meeting's code or code 0 for a new meeting.
 * The grid reads and the Add/Remove actions then read and change these TempData copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Meeting;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class MeetingController : BaseController
    {
        #region Fields

        private readonly IApiMeetingService _apiMeetingService;

        /// <summary>
        /// Reads through TempData.Peek, so the entry is kept for later requests instead of being
        /// dropped after this read. When the entry is absent, the getter returns a fresh empty
        /// dictionary that is not stored until the setter runs.
        /// </summary>
        private Dictionary<int, TopicModel> MeetingTopicModelList
        {
            get
            {
                return (Dictionary<int, TopicModel>)(TempData.Peek("MeetingTopicModelList") ?? new Dictionary<int, TopicModel>());
            }
            set
            {
                TempData["MeetingTopicModelList"] = value;
            }
        }

        /// <summary>
        /// Uses the same storage pattern as the topic list, under its own TempData key, and holds
        /// the meeting's members keyed by member code.
        /// </summary>
        private Dictionary<int, MemberModel> MemberModelList
        {
            get
            {
                return (Dictionary<int, MemberModel>)(TempData.Peek("MemberModelList") ?? new Dictionary<int, MemberModel>());
            }
            set
            {
                TempData["MemberModelList"] = value;
            }
        }
        #endregion

        #region Ctor

        public MeetingController(IApiMeetingService apiWorkFlowAcademicService)
        {
            _apiMeetingService = apiWorkFlowAcademicService;
        }
        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17043 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Converts paging in both directions: from the grid request to the service request, and
        /// from the service result back to a grid result. A failed call becomes the base
        /// controller's failure response with the service's message and status code.
        /// </summary>
        public async Task<ActionResult> Meeting_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiMeetingService.Meeting_Read(search);
            if (!result.IsSucceded)
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17044, 17047 })]
        public async Task<ActionResult> Save(int? id)
        {
            MeetingModel model;

            if (id.HasValue)
            {

                var response = await _apiMeetingService.GetMeeting(id);
                if (!response.IsSucceded)
                {

                    return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
                }
                model = response.Response;
                await FillMeetingTopicList(model.MeetingCode ?? 0);
                await FillMeetingMemberMeetingList(model.MeetingCode ?? 0);
            }
            else
            {
                await FillMeetingTopicList(0);
                await FillMeetingMemberMeetingList(0);
                var response = await _apiMeetingService.GetNextMeetingNo();

                model = new MeetingModel();
                model.MeetingNo = response.Response.ToString();
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17047 })]
        public async Task<ActionResult> Save(MeetingModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // A non-null MeetingCode selects EditMeeting with that code, and null selects
                // AddMeeting. Exceptions are logged as fatal and answered with the general error
                // message.
                if (model.MeetingCode != null)
                {
                    var response = await _apiMeetingService.EditMeeting(model, model.MeetingCode);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }

                var responses = await _apiMeetingService.AddMeeting(model);
                return responses.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = responses.Message });

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Save   Meeting Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17046 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiMeetingService.RemoveMeeting(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : Json(new { success = false, message = response.Message });

            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Delete  Meeting Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Branch

        /// <summary>
        /// Performs the same branch lookup as the branch screen, and the browser may cache it for
        /// up to 60 seconds.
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

        #region MeetingCategory

        /// <summary>
        /// Serves the topic grid from the values of the TempData dictionary, so Kendo paging and
        /// sorting run in memory over the current editing list.
        /// </summary>
        public ActionResult MeetingTopic_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(MeetingTopicModelList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fetches the topic by code. On success, it adds a copy holding only the topic's code and
        /// both names to the TempData list, keyed by the requested topicCode. Dictionary.Add throws
        /// when that code is already present, so adding the same topic twice raises an exception
        /// instead of replacing the entry. The full service response is returned to the client.
        /// </summary>
        public async Task<ActionResult> AddMeetingTopic(int topicCode)
        {
            var rsBudgetYearReservationResponse = await _apiMeetingService.GetTopic(topicCode);
            if (!rsBudgetYearReservationResponse.IsSucceded)
            {
                return Json(new { success = false, message = rsBudgetYearReservationResponse.Message }, JsonRequestBehavior.AllowGet);
            }

            var currentRsBudgetYearReservation = MeetingTopicModelList;
            currentRsBudgetYearReservation.Add(topicCode,
                new TopicModel { TopicCode = rsBudgetYearReservationResponse.Response.TopicCode, Name = rsBudgetYearReservationResponse.Response.Name, Arabic_Name = rsBudgetYearReservationResponse.Response.Arabic_Name });
            MeetingTopicModelList = currentRsBudgetYearReservation;

            return Json(rsBudgetYearReservationResponse.Response, JsonRequestBehavior.AllowGet);
        }

        public JsonResult RemoveMeetingTopic(int topicCode)
        {

            // A code that is not in the list is ignored, and true is returned in both cases.
            if (MeetingTopicModelList.ContainsKey(topicCode))
            {
                MeetingTopicModelList.Remove(topicCode);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Member

        public ActionResult Member_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(MemberModelList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Mirrors AddMeetingTopic for members: it fetches by code, copies the code and names into
        /// the TempData list keyed by memberCode, and returns the fetched member. A duplicate
        /// memberCode also makes Dictionary.Add throw.
        /// </summary>
        public async Task<ActionResult> AddMeetingMember(int memberCode)
        {
            var rsBudgetYearReservationResponse = await _apiMeetingService.GetMember(memberCode);
            if (!rsBudgetYearReservationResponse.IsSucceded)
            {
                return Json(new { success = false, message = rsBudgetYearReservationResponse.Message }, JsonRequestBehavior.AllowGet);
            }

            var currentRsBudgetYearReservation = MemberModelList;
            currentRsBudgetYearReservation.Add(memberCode,
                new MemberModel { MemberCode = rsBudgetYearReservationResponse.Response.MemberCode, Name = rsBudgetYearReservationResponse.Response.Name, Arabic_Name = rsBudgetYearReservationResponse.Response.Arabic_Name });
            MemberModelList = currentRsBudgetYearReservation;

            return Json(rsBudgetYearReservationResponse.Response, JsonRequestBehavior.AllowGet);
        }

        public JsonResult RemoveMeetingMember(int memberCode)
        {

            // Unknown member codes are ignored, and the client receives true either way.
            if (MemberModelList.ContainsKey(memberCode))
            {
                MemberModelList.Remove(memberCode);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        #endregion Member

        /// <summary>
        /// Returns the bare number from the service; MVC writes a return value that is not an
        /// ActionResult to the response as text.
        /// </summary>
        public async Task<int> GetNextMeetingNo()
        {
            return (await _apiMeetingService.GetNextMeetingNo()).Response;
        }

        #region private Functions

        /// <summary>
        /// Clears the stored list first, then rebuilds it from the service's topics for this
        /// meeting code. A null Response yields an empty list. Topics with a null TopicCode are
        /// keyed as 0, so two such topics make ToDictionary throw on the duplicate key.
        /// </summary>
        private async Task FillMeetingTopicList(int meetingTopicCode)
        {
            MeetingTopicModelList = null;
            var responses = await _apiMeetingService.GetTopicByMeetingCode(meetingTopicCode);
            var meetingTopicModelList = new List<TopicModel>();
            if (responses.Response != null)
            {
                meetingTopicModelList = responses.Response;
            }

            MeetingTopicModelList = meetingTopicModelList.ToDictionary(p => p.TopicCode ?? 0, p => p);
        }

        /// <summary>
        /// Performs the same rebuild as the topic list, for members keyed by MemberCode. Null codes
        /// are keyed as 0, and duplicate keys make ToDictionary throw.
        /// </summary>
        private async Task FillMeetingMemberMeetingList(int meetingCode)
        {
            MemberModelList = null;
            var responses = await _apiMeetingService.GetMeetingMemberByMeetingCode(meetingCode);
            var meetingMemberModelList = new List<MemberModel>();
            if (responses.Response != null)
            {
                meetingMemberModelList = responses.Response;
            }

            MemberModelList = meetingMemberModelList.ToDictionary(p => p.MemberCode ?? 0, p => p);
        }
        #endregion private Functions
    }
}
