/*
 * Backs the employee chat page. Index builds the contact list and a set of encrypted header values
 * for the page's client code. The JSON actions fetch a chat room and its messages, mark a message
 * read, and total the unread messages. The contact list starts from a per-user cached list of
 * employees the user may see, from IApiWorkFlowService. It is merged with the partners of the
 * user's chat rooms, fetched from IApiPersonalService on each request. Each contact then gets an
 * unread count and a last-message time from those rooms.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using BLL.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ChatController : BaseController
    {

        private readonly IApiPersonalService _apiPersonlaService;
        private readonly IApiWorkFlowService _apiWorkFlowService;


        public ChatController(IApiPersonalService apiPersonlaService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiPersonlaService = apiPersonlaService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        public ActionResult Test()
        {
            return View();
        }

        [Audit]
        public async Task<ActionResult> Index(int senderCode = 0)
        {
            var employees = await GetEmployeesByUserPrivilege();
            ViewBag.Employees = employees;
            // A requested sender is kept only if it appears in the built list; any other value,
            // including the default 0, becomes 0.
            ViewBag.SenderCode = employees.Any(p => p.EmployeeCode == senderCode) ? senderCode : 0;

            // Each branch, database, culture, user, session and flag value is encrypted with
            // EncryptionManager before serialization. The Authorization entry is the exception and
            // carries the token as is. A missing session menu code defaults to "0" before
            // encryption.
            var dictionary = new Dictionary<string, string>
            {
                {"dbServer", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.BranchServerName)},
                {"dbName", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.BranchDatabaseName)},
                { "logDbName", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.BranchLogDatabaseName) },
                { "Culture", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.CurrentUser.Lang) },
                { "actionBy", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.CurrentUserCode.ToString()) }, { "countryCode", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.BranchCountryCode) }, { "HasWhatsAppService", EncryptionManager.Encrypt(false.ToString()) }, { "_menuCodeSessionName", EncryptionManager.Encrypt(Session?["CurrentMenuCode"]?.ToString() ?? "0") }, { "AuditingDataEnabled", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.AuditingDataEnabled) },
                { "BranchId", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.BranchId.GetValueOrDefault().ToString()) },
                { "ClientCode", EncryptionManager.Encrypt(DALTATOWeb.Helper.AppBranchProperties.SelectedBranch.ClientCode.ToString()) }, { "IsSendMail", EncryptionManager.Encrypt(false.ToString()) }, { "IsGeneralPassword", EncryptionManager.Encrypt(false.ToString()) },
                {"Authorization", DALTATOWeb.Helper.AppBranchProperties.Token}};
            ViewBag.HeadersDictionary = Newtonsoft.Json.JsonConvert.SerializeObject(dictionary);

            return View();
        }

        private async Task<List<Models.Common.EmployeeLookupModel>> GetEmployeesByUserPrivilege()
        {
            // The cache key includes the user code, so each user keeps a separate employee list.
            var cacheKey = $"EmployeesByUserPrivilege_{CurrentUser.UserCode}";
            var cache = System.Runtime.Caching.MemoryCache.Default;
            var employees = cache.Get(cacheKey) as List<Models.Common.EmployeeLookupModel>;


            // Chat rooms are fetched on every call, even when the employee list comes from cache,
            // so unread counts are fresh. A failed call gives an empty room list.
            var employeeChatRoomsResponse = await _apiPersonlaService.GetEmployeeChatRooms(CurrentUser.EmployeeCode.GetValueOrDefault());
            var employeeChatRooms = employeeChatRoomsResponse.IsSucceded ? employeeChatRoomsResponse.Response : new List<Models.Personal.Chat.ChatRoomSummaryDto>();

            if (employees == null)
            {
                var response = await _apiWorkFlowService.GetEmployeesByUserPrivilege();
                employees = response.Response.ToList();

                var policy = new System.Runtime.Caching.CacheItemPolicy()
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(240)
                    , Priority = System.Runtime.Caching.CacheItemPriority.Default,
                };

                cache.Set(cacheKey, employees, policy);
            }

            // Room partners not already in the list are appended with names prefixed by their
            // code, e.g. code 15 with name X becomes "15 - X". MemoryCache hands back the stored
            // object, so these additions and the values set below land on the cached list itself.
            employeeChatRooms.ForEach(p =>
            {
                if (!employees.Any(x => x.EmployeeCode == p.PartnerCode))
                {
                    employees.Add(new Models.Common.EmployeeLookupModel()
                    {
                        EmployeeCode = p.PartnerCode,
                        Name = $"{p.PartnerCode} - {p.Partner.Name}",
                        Arabic_Name = $"{p.PartnerCode} - {p.Partner.Arabic_Name}",
                        ImagePath = p.Partner.ImagePath,
                        Sex = p.Partner.Sex
                    });
                }
            });

            employees.ForEach(e =>
            {
                // Employees without a room get 0 unread messages and DateTime.MinValue as the last
                // date, which sorts them after anyone with a message.
                e.ChatUnreadMessagesCount = employeeChatRooms.FirstOrDefault(p => p.PartnerCode == e.EmployeeCode)?
                    .NewMessagesCount ?? 0;

                // The last message date is the latest SentAt among the room's NewChatRoomMessages,
                // or MinValue when there are none.
                e.ChatLastMessageDate = employeeChatRooms.FirstOrDefault(p => p.PartnerCode == e.EmployeeCode)?
                    .NewChatRoomMessages?.OrderByDescending(m => m.SentAt).FirstOrDefault()?.SentAt ?? DateTime.MinValue;
            });

            // The current user's own entry is dropped. The rest are ordered by most recent message
            // first, then by employee code, so contacts without messages appear in ascending code
            // order.
            return employees.Where(p => p.EmployeeCode != CurrentUser.EmployeeCode.GetValueOrDefault())
                .OrderByDescending(e => e.ChatLastMessageDate)
                .ThenBy(p => p.EmployeeCode).ToList();
        }

        public async Task<JsonResult> GetChatRoom(int employeeCode)
        {
            // The room is looked up between the current user's employee code and the chosen
            // employee. A null or failed response yields an empty ChatRoomModel instead of an
            // error.
            var response = await _apiPersonlaService.ChatGetRoom(CurrentUser.EmployeeCode.GetValueOrDefault(), employeeCode);
            return Json(response != null && response.IsSucceded ? response.Response : new Models.Personal.Chat.ChatRoomModel(), JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetChatRoomMessages(int chatRoomCode)
        {
            var response = await _apiPersonlaService.GetMessages(chatRoomCode);
            return Json(response != null && response.IsSucceded ? response.Response : new List<Models.Personal.Chat.ChatRoomMessageModel>(),
                JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> ReadMessage(int chatRoomMessageCode)
        {
            var response = await _apiPersonlaService.ReadMessage(chatRoomMessageCode);
            // On a null or failed response the current server time is returned in place of the
            // service's value.
            return Json(response != null && response.IsSucceded ? response.Response : DateTime.Now,
                JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetTotalUnreadMessagesCount(int employeeCode)
        {
            // The total is the sum of NewMessagesCount over the current user's rooms, and 0 when
            // the call fails.
            var response = await _apiPersonlaService.GetEmployeeChatRooms(CurrentUser.EmployeeCode.GetValueOrDefault());
            var employeeChatRooms = response != null && response.IsSucceded ? response.Response : new List<Models.Personal.Chat.ChatRoomSummaryDto>();
            return Json(employeeChatRooms?.Sum(p => p.NewMessagesCount) ?? 0,
                JsonRequestBehavior.AllowGet);
        }
    }
}
