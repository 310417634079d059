/*
 * Runs a chat-style assistant that walks a user through filing one of several workflow requests,
 * keeping all conversation state in TempData between HTTP requests. Index resets that state and
 * seeds the history with a welcome list of request types. SelectChoice and SendMessage pass the
 * user's pick or typed text to HandleMessageOrChoiceSelectionAsync, which chooses a per-type
 * strategy object and hands it the stored request model for that type. ProcessBotResponse then
 * records valid replies in the history. The reply goes back as JSON for AJAX calls, or as a
 * redirect to Index otherwise.
 */
using ERPWeb.Helper;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SmartRequestController : WorkFlowBaseController
    {
        #region Fields
        /// <summary>
        /// This service is passed to every strategy built in HandleMessageOrChoiceSelectionAsync.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        #endregion

        #region Helper ObjectProperties

        /// <summary>
        /// Each of these properties reads with Peek, which returns the value without marking it for
        /// removal, so the model carries over to the next request. Assigning null leaves the getter
        /// returning null.
        /// </summary>
        private ApiPermissionRequestModel PermissionRequest
        {
            get { return (ApiPermissionRequestModel)TempData.Peek("PermissionRequest"); }
            set { TempData["PermissionRequest"] = value; }
        }
        private ApiFingerPrintRequestModel FingerPrintRequest
        {
            get { return (ApiFingerPrintRequestModel)TempData.Peek("FingerPrintRequest"); }
            set { TempData["FingerPrintRequest"] = value; }
        }

        private LoanRequestApiModel LoanRequest
        {
            get { return (LoanRequestApiModel)TempData.Peek("LoanRequest"); }
            set { TempData["LoanRequest"] = value; }
        }

        private ApiCombinedVacationsRequestModel CombinedVacationsRequest
        {
            get { return (ApiCombinedVacationsRequestModel)TempData.Peek("CombinedVacationsRequest"); }
            set { TempData["CombinedVacationsRequest"] = value; }
        }

        /// <summary>
        /// The General, Bonus, RenewContract and MonthlyEffects strategies all use this one model,
        /// so starting any of them replaces it for all four.
        /// </summary>
        private global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel MasterRequest
        {
            get { return (global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel)TempData.Peek("MasterRequest"); }
            set { TempData["MasterRequest"] = value; }
        }

        private ApiPenaltyRequestModel PenaltyRequest
        {
            get { return (ApiPenaltyRequestModel)TempData.Peek("PenaltyRequest"); }
            set { TempData["PenaltyRequest"] = value; }
        }

        private ApiResignationRequestModel ResignationRequest
        {
            get { return (ApiResignationRequestModel)TempData.Peek("ResignationRequest"); }
            set { TempData["ResignationRequest"] = value; }
        }

        private CompensationRequestForADayOfRestApiModel CompensationRequestForADayOfRest
        {
            get { return (CompensationRequestForADayOfRestApiModel)TempData.Peek("CompensationRequestForADayOfRest"); }
            set { TempData["CompensationRequestForADayOfRest"] = value; }
        }
        /// <summary>
        /// When nothing is stored, the getter returns a fresh list that is not saved. Callers that
        /// add to it must assign it back, as AddConversationHistory does.
        /// </summary>
        private List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message> ConversationHistory
        {
            get { return (List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message>)TempData.Peek("ConversationHistory") ?? new List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message>(); }
            set { TempData["ConversationHistory"] = value; }
        }
        /// <summary>
        /// This is the cap on typed message length. SendMessage cuts longer text, so a
        /// 620-character message is reduced to its first 500 characters.
        /// </summary>
        private readonly int messageLength = 500;
        public SmartRequestController(IApiWorkFlowService apiWfService)
        {
            _apiWFService = apiWfService;
        }

        #endregion

        #region Chat

        /// <summary>
        /// Every GET resets the conversation. A page load, including the redirects from the POST
        /// actions, starts over with only the welcome message.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            InitializeBot();
            // GetConversationHistory returns a copy, so the list given to the view is detached
            // from TempData.
            var conversationHistory = GetConversationHistory() ?? new List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message>();

            ViewBag.MessageCount = GetMessageCount();
            ViewBag.ChatMessages = conversationHistory;
            return PartialView(conversationHistory);
        }

        /// <summary>
        /// Clears the permission, fingerprint, loan and combined-vacations models and the history,
        /// then posts the welcome message. The other request models are left as they are; only
        /// InitializeObjects replaces them, for their own type.
        /// </summary>
        private void InitializeBot()
        {
            // Clear any request state
            FingerPrintRequest = null;
            CombinedVacationsRequest = null;
            LoanRequest = null;
            PermissionRequest = null;

            // Clear conversation history
            ConversationHistory = new List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message>();

            // Called without await. It completes synchronously, so the welcome message is already
            // in history when InitializeBot returns.
            GetWelcomeChoices();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> SendMessage(string message, int requestType, string propertyName, List<string> filesName = null)
        {
            try
            {
                // Validate request
                if (string.IsNullOrWhiteSpace(message) && filesName == null)
                {
                    return Json(new { Success = false, Message = SmartRequestRes.EmptyMessage });
                }

                if (message != null && message.Length > messageLength)
                {
                    message = message.Substring(0, messageLength);
                }

                global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse response = null;
                // The listed types pass their requestType through, so no new model is created. Any
                // other value reaches the handler with no choice and no type; Convert.ToInt32 of a
                // null string gives 0, and 0 then drives the type switch and InitializeObjects.
                switch ((RequestType)requestType)
                {
                    case RequestType.Permission:
                    case RequestType.FingerPrint:
                    case RequestType.Loan:
                    case RequestType.Penalty:
                    case RequestType.Resignation:
                    case RequestType.CombinedVacations:
                    case RequestType.General:
                    case RequestType.Bonus:
                    case RequestType.RenewContract:
                    case RequestType.MonthlyEffects:
                    case RequestType.CompensationRequestForADayOfRest:
                        response = await HandleMessageOrChoiceSelectionAsync(null, message, requestType, propertyName, filesName);
                        break;
                    default:
                        response = await HandleMessageOrChoiceSelectionAsync(null, null);
                        break;
                }
                // When the reply is valid, it is recorded in history before being returned.
                await ProcessBotResponse(response);

                // AJAX callers get the reply as JSON. A normal form post is redirected to Index,
                // whose GET resets the conversation.
                if (Request.IsAjaxRequest())
                {
                    return JsonFromResponseBot(response);
                }

                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                // The exception details are not passed on. The caller sees only the resource error
                // text, as JSON for AJAX or through TempData["Error"] after a redirect.
                if (Request.IsAjaxRequest())
                {
                    return Json(new
                    {
                        Success = false,
                        Message = SmartRequestRes.ErrorOccurredMessage
                    });
                }

                TempData["Error"] = SmartRequestRes.ErrorOccurredMessage;
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// Success mirrors IsValid, and MessageType is sent as the enum member's name. RequestType,
        /// PropertyName and Data are sent as fields with the same names.
        /// </summary>
        private JsonResult JsonFromResponseBot(global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse response)
        {
            return Json(new
            {
                Success = response.IsValid,
                Message = response.Message,
                MessageType = response.MessageType.ToString(),
                Choices = response.Choices,
                response.RequestType,
                response.PropertyName,
                response.Data
            });
        }

        /// <summary>
        /// Handles a clicked choice. With requestType null, the value is taken as a request type
        /// id, as the welcome list supplies, and a new request starts. With a type given, the value
        /// goes to that type's strategy as the answer for propertyName.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> SelectChoice(string choiceId, string choiceValue, int? requestType = null, string propertyName = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(choiceId) && string.IsNullOrWhiteSpace(choiceValue))
                {
                    return Json(new { Success = false, Message = SmartRequestRes.NoChoiceSelected });
                }

                global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse response;

                // Both sides are lowered, so "reset" and "Reset" both match. The NewRequest and
                // Reset branches return JSON at once and skip ProcessBotResponse, so their replies
                // are not added to history and no redirect happens, even for non-AJAX posts.
                if (choiceValue.ToLower() == global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.FailureAction.NewRequest.ToString().ToLower())
                {
                    response = await HandleMessageOrChoiceSelectionAsync(choiceValue, null, requestType, propertyName);
                    return JsonFromResponseBot(response);
                }
                else if (choiceValue.ToLower() == global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.FailureAction.Reset.ToString().ToLower())
                {
                    // Reset rebuilds the welcome list without touching the stored history or
                    // request models.
                    response = await GetWelcomeChoicesResponse();
                    return JsonFromResponseBot(response);
                }
                else
                {
                    response = await HandleMessageOrChoiceSelectionAsync(choiceValue, null, requestType, propertyName);
                }
                await ProcessBotResponse(response);


                if (Request.IsAjaxRequest())
                {
                    return JsonFromResponseBot(response);
                }

                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                if (Request.IsAjaxRequest())
                {
                    return Json(new
                    {
                        Success = false,
                        Message = SmartRequestRes.ErrorOccurredSelection
                    });
                }

                TempData["Error"] = SmartRequestRes.ErrorOccurredSelection;
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// Valid replies become history entries numbered Count + 1; with three messages stored, the
        /// new one gets Id 4. Invalid replies are not stored; instead AppendFromMessage receives
        /// the last stored message, or null when history is empty. The method runs synchronously
        /// and returns a completed task.
        /// </summary>
        private Task<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse> ProcessBotResponse(global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse response)
        {
            if (response.IsValid)
            {
                AddConversationHistory(response.ToMessage(ConversationHistory.Count + 1));
            }
            else
            {
                response.AppendFromMessage(ConversationHistory.LastOrDefault());
            }

            return Task.FromResult(response);
        }

        /// <summary>
        /// Resets through ClearHistory, which runs InitializeBot, so the history again holds only
        /// the welcome message.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ClearChat()
        {
            await ClearHistory();

            if (Request.IsAjaxRequest())
            {
                return Json(new { Success = true });
            }

            return RedirectToAction("Index");
        }
        /// <summary>
        /// Builds one choice per configured request type, whose Value is the type id string that
        /// HandleMessageOrChoiceSelectionAsync later parses. The label uses RequestTypeName when
        /// IsRtl is true and RequestTypeNameEn otherwise. Nothing is added when the list is null or
        /// empty.
        /// </summary>
        public Task GetWelcomeChoices()
        {
            var smartRequestTypes = CommonHelper.SmartRequestTypeModels;
            if (smartRequestTypes != null && smartRequestTypes.Count() > 0)
            {
                var choices = smartRequestTypes.Select(p => new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.ChoiceOption
                {
                    Text = CommonHelper.IsRtl ? p.RequestTypeName : p.RequestTypeNameEn,
                    Value = p.RequestTypeId.ToString(),
                    Icon = p.Icon,
                    Color = "primary"
                }).ToList();

                AddBotMessage(
                    SmartRequestRes.WelcomeMessage,
                    global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageType.ChoiceList,
                    choices
                );
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the same choice list as GetWelcomeChoices, but returns it as a response instead
        /// of adding it to history. Its Id is the current history count plus 1. With no request
        /// types, it returns a response with IsValid false.
        /// </summary>
        public Task<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse> GetWelcomeChoicesResponse()
        {
            var smartRequestTypes = CommonHelper.SmartRequestTypeModels;
            if (smartRequestTypes.Count() > 0)
            {
                return Task.FromResult(new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message()
                {
                    Id = ConversationHistory.Count + 1,
                    Text = SmartRequestRes.WelcomeMessage,
                    Sender = global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageSender.Bot,
                    IsBotResponse = true,
                    MessageType = global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageType.ChoiceList,
                    Choices = smartRequestTypes.Select(p => new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.RequestTypeName : p.RequestTypeNameEn,
                        Value = p.RequestTypeId.ToString(),
                        Icon = p.Icon,
                        Color = "primary"
                    }).ToList()
                }.ToBotResponse());
            }
            return Task.FromResult(new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse()
            {
                IsValid = false
            });
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Routes one user step to the strategy for the request type. It passes the API service,
        /// the stored model for that type, the message, the step name, the file names, and the user
        /// folder name and connection string from the base controller.
        /// </summary>
        public async Task<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse> HandleMessageOrChoiceSelectionAsync(
        string choiceValue,
        string message,
        int? requestType = null,
        string propertyName = null,
        List<string> filesName = null
        )
        {
            // An empty property name means the first step, named "start".
            if (string.IsNullOrEmpty(propertyName))
            {
                propertyName = "start";
            }
            // Determine the request type and delegate the handling to the appropriate method
            if (requestType == null)
            {
                // A non-numeric value makes Convert.ToInt32 throw; the calling action's catch
                // turns this into its error reply.
                var choice = Convert.ToInt32(choiceValue);
                requestType = choice;
                InitializeObjects(requestType.Value);
            }

            switch (requestType.Value)
            {
                // General, Bonus, RenewContract and MonthlyEffects all receive MasterRequest.
                case (int)RequestType.General:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.GeneralRequestStrategy(_apiWFService, MasterRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.Bonus:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BonusRequestStrategy(_apiWFService, MasterRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.Permission:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.PermissionRequestStrategy(_apiWFService, PermissionRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.FingerPrint:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStategy.FingerPrintRequestStategy(_apiWFService, FingerPrintRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.Resignation:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.ResignationRequestStrategy(_apiWFService, ResignationRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.Penalty:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.PenaltyRequestStrategy(_apiWFService, PenaltyRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.CombinedVacations:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.CombinedVacationsRequestStrategy(_apiWFService, CombinedVacationsRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.Loan:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.LoanRequestStrategy(_apiWFService, LoanRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.RenewContract:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.RenewContractRequestStrategy(_apiWFService, MasterRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.MonthlyEffects:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.MonthlyEffectsRequestStrategy(_apiWFService, MasterRequest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                case (int)RequestType.CompensationRequestForADayOfRest:
                    return await new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy.CompensationRequestForADayOfRestStrategy(_apiWFService, CompensationRequestForADayOfRest)
                        .ProcessRequest(choiceValue, message, propertyName, filesName, CurrentUserFolderName, ConnectionString);
                // Unknown type ids get a response with FailureAction.Reset and no other fields
                // set.
                default:
                    return new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.BotResponse()
                    {
                        FailureAction = global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.FailureAction.Reset,
                    };
            }
        }
        /// <summary>
        /// Appends a bot-authored message numbered one past the current history length. It defaults
        /// to plain text with no choices.
        /// </summary>
        private void AddBotMessage(string text, global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageType type = global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageType.Text, List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.ChoiceOption> choices = null)
        {
            AddConversationHistory(new global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message
            {
                Id = ConversationHistory.Count + 1,
                Text = text,
                Sender = global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.MessageSender.Bot,
                IsBotResponse = true,
                MessageType = type,
                Choices = choices
            });
        }

        /// <summary>
        /// Returns a copy, so callers can change the list without altering stored history.
        /// </summary>
        public List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message> GetConversationHistory()
        {
            return new List<global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message>(ConversationHistory);
        }

        public Task ClearHistory()
        {
            InitializeBot();
            return Task.CompletedTask;
        }

        public int GetMessageCount()
        {
            return ConversationHistory.Count;
        }

        /// <summary>
        /// Reads the list, appends to it and writes it back. The write-back is what stores the list
        /// when the getter supplied a fresh one because none was kept yet.
        /// </summary>
        private void AddConversationHistory(global::ERPWeb.Areas.WorkFlow.SmartRequestHelpers.Message message)
        {
            var history = ConversationHistory;
            history.Add(message);
            ConversationHistory = history;
        }

        /// <summary>
        /// Stores a new empty model for the given type. Four types share MasterRequest, and an id
        /// with no matching branch changes nothing.
        /// </summary>
        private void InitializeObjects(int requestType)
        {
            if (requestType == (int)RequestType.Permission)
            {
                PermissionRequest = new ApiPermissionRequestModel();
            }
            else if (requestType == (int)RequestType.General || requestType == (int)RequestType.Bonus || requestType == (int)RequestType.RenewContract || requestType == (int)RequestType.MonthlyEffects)
            {
                MasterRequest = new global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel();
            }
            else if (requestType == (int)RequestType.FingerPrint)
            {
                FingerPrintRequest = new ApiFingerPrintRequestModel();
            }
            else if (requestType == (int)RequestType.Resignation)
            {
                ResignationRequest = new ApiResignationRequestModel();
            }
            else if (requestType == (int)RequestType.Penalty)
            {
                PenaltyRequest = new ApiPenaltyRequestModel();
            }
            else if (requestType == (int)RequestType.CombinedVacations)
            {
                CombinedVacationsRequest = new ApiCombinedVacationsRequestModel();
            }
            else if (requestType == (int)RequestType.Loan)
            {
                LoanRequest = new LoanRequestApiModel();
            }
            else if (requestType == (int)RequestType.CompensationRequestForADayOfRest)
            {
                CompensationRequestForADayOfRest = new CompensationRequestForADayOfRestApiModel();
            }
        }
        #endregion

    }
}
