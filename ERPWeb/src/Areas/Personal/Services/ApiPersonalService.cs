/*
 * Forwards the Personal area's operations to a remote Personal web API through the injected
 * IIntegrationManager: chat rooms and messages, attendance sheets, shift types, and lookup tables
 * such as social insurance jobs, employee grades, religions, holiday maps, guests and penalty
 * categories. Most methods resolve the API base address from the current user's client on every
 * call, choose a relative route, and pass a query dictionary, a key or a request body to Get,
 * Post, Put or Delete. They return the resulting WebApiResponse unchanged. The two chat-posting
 * methods instead take the address and headers from their caller and go through PostForChatHub.
 * The integration manager is the only per-instance state the methods use, so they can be called in
 * any order.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Helper;
using Microsoft.AspNet.SignalR.Hubs;
using Models.Base;
using Models.Personal;
using Models.Personal.AttendanceApi;
using Models.Personal.Chat;
using Models.Personal.PersonalApi;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        /// <summary>
        /// Every method delegates its request to this manager, and the typed WebApiResponse it
        /// returns is passed straight back to the caller.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Only stores the integration manager. No request is made until one of the methods is
        /// called.
        /// </summary>
        public ApiPersonalService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        private string PersonalApi => CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal);

        /// <summary>
        /// Asks Chat/room for the room shared by a manager and an employee. Both ids go out as
        /// query parameters whose names must match what the remote action binds. For example,
        /// managerId 5 and employeeId 12 produce the pairs managerId=5 and employeeId=12.
        /// </summary>
        public async Task<WebApiResponse<ChatRoomModel>> ChatGetRoom(int managerId, int employeeId)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "managerId", managerId },
                { "employeeId", employeeId }
            };

            // The base address is looked up from CommonHelper.CurrentUser at call time. The
            // request therefore goes to the API registered for whichever user is current when the
            // method runs.
            return await _integrationManager.Get<ChatRoomModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Chat/room", queryParams);
        }

        /// <summary>
        /// Fetches the messages of one room from Chat/messages. The room id is handed to Get as its
        /// key argument, and the response is deserialized as a list of messages.
        /// </summary>
        public async Task<WebApiResponse<List<ChatRoomMessageModel>>> GetMessages(int roomId)
        {
            var dict = new Dictionary<string, object>();
            dict.Add("chatRoomCode", roomId);

            return await _integrationManager.Get<List<ChatRoomMessageModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Chat/messages", roomId);
        }

        /// <summary>
        /// Builds a message from room, sender and text, then posts it to the Chat route with
        /// PostForChatHub. The API address and headers come from the parameters instead of
        /// CommonHelper.CurrentUser, so the caller decides which endpoint and which headers are
        /// sent. SentAt and ReceiverEmployeeCode are left at their defaults here.
        /// </summary>
        public async Task<WebApiResponse<ChatRoomMessageModel>> SendMessage(int chatRoomCode, int senderCode, string text, string clientApiPersonal, Dictionary<string,string> headersDictionary)
        {
            ChatRoomMessageModel chatRoomMessageModel = new ChatRoomMessageModel
            {
                ChatRoomCode = chatRoomCode,
                SenderCode = senderCode,
                Text = text
            };

            // The same model type is used for the request body and the reply, so the API's answer
            // is read back as a ChatRoomMessageModel.
            return await _integrationManager.PostForChatHub<ChatRoomMessageModel, ChatRoomMessageModel>(clientApiPersonal, "Chat", chatRoomMessageModel, headersDictionary);
        }

        /// <summary>
        /// Has the same shape as SendMessage but posts to Chat/NotifyFlutterUsers. It also carries
        /// the caller-supplied sent time and the receiving employee's code, so the remote side gets
        /// both who is addressed and when the message was sent. The address and headers again come
        /// from the caller.
        /// </summary>
        public async Task<WebApiResponse<Models.Personal.Chat.ChatRoomMessageModel>> NotifyFlutterUsers(int chatRoomCode, int senderCode, int receiverEmployeeCode, string text, DateTime sentAt, string clientApiPersonal, Dictionary<string, string> headersDictionary)
        {
            ChatRoomMessageModel chatRoomMessageModel = new ChatRoomMessageModel
            {
                ChatRoomCode = chatRoomCode,
                SenderCode = senderCode,
                Text = text,
                SentAt = sentAt,
                ReceiverEmployeeCode = receiverEmployeeCode
            };

            return await _integrationManager.PostForChatHub<ChatRoomMessageModel, ChatRoomMessageModel>(clientApiPersonal, "Chat/NotifyFlutterUsers", chatRoomMessageModel, headersDictionary);
        }

        /// <summary>
        /// Sends one message code to Chat/ReadMessage as a query parameter. It returns the DateTime
        /// value the API answers with.
        /// </summary>
        public async Task<WebApiResponse<DateTime>> ReadMessage(int chatRoomMessageCode)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "chatRoomMessageCode", chatRoomMessageCode }
            };

            return await _integrationManager.Get<DateTime>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Chat/ReadMessage", queryParams);
        }

        /// <summary>
        /// Lists the chat room summaries for one employee, keyed by the employeeCode query
        /// parameter.
        /// </summary>
        public async Task<WebApiResponse<List<ChatRoomSummaryDto>>> GetEmployeeChatRooms(int employeeCode)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }
            };

            return await _integrationManager.Get<List<ChatRoomSummaryDto>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Chat/GetEmployeeChatRooms", queryParams);
        }

        /// <summary>
        /// Attendance reads go through Post with the whole SearchTimeSheetModel as the body, not as
        /// query parameters. The same search model also drives the closed-employee lookup,
        /// ReOpenAttendance and CloseAttendances below.
        /// </summary>
        public async Task<WebApiResponse<List<TimeSheetModel>>> GetTimeSheet(SearchTimeSheetModel search)
        {
            return await _integrationManager.Post<SearchTimeSheetModel, List<TimeSheetModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/GetTimeSheet", search);
        }


        /// <summary>
        /// Uses the same search body as GetTimeSheet against a different route. The API's answer is
        /// read as a list of employees rather than timesheet rows.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeeClosedAttandance(SearchTimeSheetModel search)
        {
            return await _integrationManager.Post<SearchTimeSheetModel, List<EmployeeApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/GetEmployeeClosedAttandance", search);
        }

        /// <summary>
        /// The list of security user codes is the entire request body. The API answers with the
        /// modify-attendance entries it holds for those users.
        /// </summary>
        public async Task<WebApiResponse<List<UserModifyAttendanceModel>>> GetUserModifyAttendance(List<int> SecurityUserCodes)
        {
            return await _integrationManager.Post<List<int>, List<UserModifyAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/GetUserModifyAttendance", SecurityUserCodes);
        }

        /// <summary>
        /// Posts a batch of timesheet rows to the bare AttendanceSheet route and reads the API's
        /// answer back as a collection of timesheet rows.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<TimeSheetModel>>> AttendanceSheetSave(IEnumerable<TimeSheetModel> models)
        {
            return await _integrationManager.Post<IEnumerable<TimeSheetModel>, IEnumerable<TimeSheetModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet", models);
        }

        /// <summary>
        /// Posts the whole list of modify-attendance entries in one request. The API's answer is
        /// read back as the same list type.
        /// </summary>
        public async Task<WebApiResponse<List<UserModifyAttendanceModel>>> SaveUserModifyAttendance(List<UserModifyAttendanceModel> models)
        {
            return await _integrationManager.Post<List<UserModifyAttendanceModel>, List<UserModifyAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/SaveUserModifyAttendance", models);
        }

        /// <summary>
        /// Reopening and closing attendance are a pair of Post calls that differ only in route.
        /// Both take the search model as the body and read back CloseAttendanceModel entries.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<CloseAttendanceModel>>> ReOpenAttendance(SearchTimeSheetModel search)
        {
            return await _integrationManager.Post<SearchTimeSheetModel, IEnumerable<CloseAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/ReOpenAttendance", search);
        }

        public async Task<WebApiResponse<IEnumerable<CloseAttendanceModel>>> CloseAttendances(SearchTimeSheetModel search)
        {
            return await _integrationManager.Post<SearchTimeSheetModel, IEnumerable<CloseAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "AttendanceSheet/CloseAttendances", search);
        }

        /// <summary>
        /// The section codes are strings and travel as the POST body. Any number of sections can be
        /// sent in one call.
        /// </summary>
        public async Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesBySections(List<string> sectionCodes)
        {
            return await _integrationManager.Post<List<string>, List<ShiftTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "ShiftsType/GetShiftTypesBySections", sectionCodes);
        }

        /// <summary>
        /// The isClosed entry is added to the query dictionary even when it is null, which is the
        /// default. How a null value appears in the final query is decided by the integration
        /// manager's Get.
        /// </summary>
        public async Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesAttendance(bool? isClosed = null)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "isClosed", isClosed }
            };

            return await _integrationManager.Get<List<ShiftTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "ShiftsType/GetShiftTypesAttendance", queryParams);
        }

        /// <summary>
        /// Each lookup table from here down follows one pattern: a full list via GET on its GetList
        /// route, a paged search by POSTing a QuickSearchModel and reading a PagingResult, a single
        /// item by GET with a key, and Add via POST. Where present, Edit goes via PUT and Remove
        /// via DELETE returning the API's bool.
        /// </summary>
        public async Task<WebApiResponse<IList<SocialInsuranceJobModel>>> GetSocialInsuranceJobList()
        {
            return await _integrationManager.Get<IList<SocialInsuranceJobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob/GetList");
        }

        /// <summary>
        /// The QuickSearchModel is posted as the body. The PagingResult returned carries one page
        /// of social insurance jobs as computed by the API.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SocialInsuranceJobModel>>> SocialInsuranceJob_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SocialInsuranceJobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob/GetSocialInsuranceJobSearch", search);
        }

        public async Task<WebApiResponse<SocialInsuranceJobModel>> GetSocialInsuranceJob(object key)
        {
            // The key is passed through as an object without conversion. Its value becomes
            // whatever identifier the integration manager attaches to the SocialInsuranceJob
            // route.
            return await _integrationManager.Get<SocialInsuranceJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob", key);
        }

        public async Task<WebApiResponse<SocialInsuranceJobModel>> AddSocialInsuranceJob(SocialInsuranceJobModel model)
        {
            return await _integrationManager.Post<SocialInsuranceJobModel, SocialInsuranceJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob", model);
        }

        public async Task<WebApiResponse<SocialInsuranceJobModel>> EditSocialInsuranceJob(SocialInsuranceJobModel model, object key)
        {
            // The id handed to Put is the model's own SocialInsuranceJobCode, so the model must
            // already carry its code before it is edited.
            return await _integrationManager.Put<SocialInsuranceJobModel, SocialInsuranceJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob", model, model.SocialInsuranceJobCode);
        }

        public async Task<WebApiResponse<bool>> RemoveSocialInsuranceJob(object key)
        {
            // Returns the bool the API sends back for the delete of the given key.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "SocialInsuranceJob", key);
        }

        public async Task<WebApiResponse<IList<EmployeeGradeModel>>> GetEmployeeGradeList()
        {
            return await _integrationManager.Get<IList<EmployeeGradeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade/GetList");
        }

        /// <summary>
        /// Paged search for employee grades, posting the QuickSearchModel to
        /// EmployeeGrade/GetEmployeeGradeSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeGradeModel>>> EmployeeGrade_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EmployeeGradeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade/GetEmployeeGradeSearch", search);
        }

        public async Task<WebApiResponse<EmployeeGradeModel>> GetEmployeeGrade(object key)
        {
            return await _integrationManager.Get<EmployeeGradeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade", key);
        }

        public async Task<WebApiResponse<EmployeeGradeModel>> AddEmployeeGrade(EmployeeGradeModel model)
        {
            return await _integrationManager.Post<EmployeeGradeModel, EmployeeGradeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade", model);
        }

        public async Task<WebApiResponse<EmployeeGradeModel>> EditEmployeeGrade(EmployeeGradeModel model, object key)
        {
            // The id handed to Put is the model's EmployeeGradeCode, so the model must carry its
            // code.
            return await _integrationManager.Put<EmployeeGradeModel, EmployeeGradeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade", model, model.EmployeeGradeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveEmployeeGrade(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "EmployeeGrade", key);
        }

        public async Task<WebApiResponse<ReligionModel>> AddReligion(ReligionModel model)
        {
            return await _integrationManager.Post<ReligionModel, ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion", model);
        }

        public async Task<WebApiResponse<ReligionModel>> EditReligion(ReligionModel model, object key)
        {
            // The id handed to Put is the model's ReligionCode.
            return await _integrationManager.Put<ReligionModel, ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion", model, model.ReligionCode);
        }

        /// <summary>
        /// Reads the bare Religion route. GetReligionList below uses Religion/GetList instead, so
        /// the two calls reach different server actions.
        /// </summary>
        public async Task<WebApiResponse<IList<ReligionModel>>> GetReligions()
        {
            return await _integrationManager.Get<IList<ReligionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion");
        }

        public async Task<WebApiResponse<ReligionModel>> GetReligion(object key)
        {
            return await _integrationManager.Get<ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion", key);
        }

        /// <summary>
        /// Paged search for religions. Note that the route ends in GetReligionsSearch, with a
        /// plural noun.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ReligionModel>>> GetReligion_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ReligionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion/GetReligionsSearch", search);
        }

        public async Task<WebApiResponse<IList<ReligionModel>>> GetReligionList()
        {
            return await _integrationManager.Get<IList<ReligionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion/GetList");
        }

        public async Task<WebApiResponse<bool>> RemoveReligion(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Religion", key);
        }

        /// <summary>
        /// Paged search for holiday maps, posting the QuickSearchModel to
        /// HolidaysMap/GetHolidaysMapSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HolidaysMapModel>>> GetHolidaysMap_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<HolidaysMapModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap/GetHolidaysMapSearch", search);
        }

        public async Task<WebApiResponse<HolidaysMapModel>> GetHolidaysMap(object key)
        {
            return await _integrationManager.Get<HolidaysMapModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap", key);
        }

        public async Task<WebApiResponse<HolidaysMapModel>> AddHolidaysMap(HolidaysMapModel model)
        {
            return await _integrationManager.Post<HolidaysMapModel, HolidaysMapModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap", model);
        }

        /// <summary>
        /// Unlike the other Edit methods, this one takes the key before the model. The id handed to
        /// Put is the model's Serial.
        /// </summary>
        public async Task<WebApiResponse<HolidaysMapModel>> EditHolidaysMap(object key, HolidaysMapModel model)
        {
            return await _integrationManager.Put<HolidaysMapModel, HolidaysMapModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap", model, model.Serial);
        }

        public async Task<WebApiResponse<bool>> RemoveHolidaysMap(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap", key);
        }

        public async Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMapsList()
        {
            return await _integrationManager.Get<IList<HolidaysMapModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "HolidaysMap/GetList");
        }

        /// <summary>
        /// Guests follow the same lookup pattern. Their PUT id is the model's GuestCode.
        /// </summary>
        public async Task<WebApiResponse<IList<GuestModel>>> GetGuestList()
        {
            return await _integrationManager.Get<IList<GuestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest/GetList");
        }

        public async Task<WebApiResponse<PagingResult<GuestModel>>> Guest_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<GuestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest/GetGuestSearch", search);
        }

        public async Task<WebApiResponse<GuestModel>> GetGuest(object key)
        {
            return await _integrationManager.Get<GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest", key);
        }

        public async Task<WebApiResponse<GuestModel>> AddGuest(GuestModel model)
        {
            return await _integrationManager.Post<GuestModel, GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest", model);
        }

        public async Task<WebApiResponse<GuestModel>> EditGuest(GuestModel model, object key)
        {
            return await _integrationManager.Put<GuestModel, GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest", model, model.GuestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveGuest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "Guest", key);
        }

        /// <summary>
        /// Penalty categories expose the full list, a paged search, a single read by key and an add
        /// through the same routes pattern.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltyCategoriesModel>>> GetPenaltyCategoriesList()
        {
            return await _integrationManager.Get<IList<PenaltyCategoriesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "PenaltyCategories/GetList");
        }

        public async Task<WebApiResponse<PagingResult<PenaltyCategoriesModel>>> PenaltyCategories_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PenaltyCategoriesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "PenaltyCategories/GetPenaltyCategoriesSearch", search);
        }

        public async Task<WebApiResponse<PenaltyCategoriesModel>> GetPenaltyCategories(object key)
        {
            return await _integrationManager.Get<PenaltyCategoriesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "PenaltyCategories", key);
        }

        /// <summary>
        /// Posts a new penalty category to the bare PenaltyCategories route. The API's answer is
        /// read back as a PenaltyCategoriesModel.
        /// </summary>
        public async Task<WebApiResponse<PenaltyCategoriesModel>> AddPenaltyCategories(PenaltyCategoriesModel model)
        {
            return await _integrationManager.Post<PenaltyCategoriesModel, PenaltyCategoriesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ApiPersonal), "PenaltyCategories", model);
        }


    }
}
