/*
 * Tests how the smart-request controller picks a request type's strategy and how the monthly
 * effects strategy handles answers, with no work-flow back end: the controller and the strategies
 * receive null for their service. The constructor sets the invariant culture on the thread, so
 * answer text such as numbers is read the same way on any machine. SignedInAssistant gives the
 * controller a session holding a user; the unknown-type test runs without one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The smart-request assistant picks the strategy of the request type the user chose and hands it the
    /// step; the monthly effects strategy checks its answers before it stores them. These steps run before
    /// any call to the work-flow back end.
    /// </summary>
    public class SmartRequestControllerTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this culture setting runs before every
        /// test.
        /// </summary>
        public SmartRequestControllerTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// The assistant as a signed-in user's request reaches it: a session holding the user.
        /// </summary>
        private static SmartRequestController SignedInAssistant()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow/SmartRequest", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 42, EmployeeCode = 7 };
            // A null service means the steps tested here must not reach the back end.
            var controller = new SmartRequestController(null);
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            return controller;
        }

        [Fact]
        public async Task ChoosingPenaltyStartsThePenaltyStrategyOnAFreshRequest()
        {
            var assistant = SignedInAssistant();

            // The first argument is the chosen request type's number as text, and the last is the
            // property being asked. Starting the penalty request from PenaltyCode moves the next
            // question to PenaltyDate.
            BotResponse response = await assistant.HandleMessageOrChoiceSelectionAsync(
                ((int)Models.Base.RequestType.PenaltyRequest).ToString(), null, null, "PenaltyCode");

            Assert.True(response.IsValid);
            Assert.Equal((int)Models.Base.RequestType.PenaltyRequest, response.RequestType);
            Assert.Equal("PenaltyDate", response.PropertyName);
        }

        [Fact]
        public async Task ChoosingMonthlyEffectsHandsTheStepToTheMonthlyEffectsStrategy()
        {
            var assistant = SignedInAssistant();

            // The monthly effects strategy receives the Amount step with no answer, so the
            // response is not valid but already names that request type.
            BotResponse response = await assistant.HandleMessageOrChoiceSelectionAsync(
                ((int)Models.Base.RequestType.MonthlyEffectsRequest).ToString(), null, null, "Amount");

            Assert.False(response.IsValid);
            Assert.Equal((int)Models.Base.RequestType.MonthlyEffectsRequest, response.RequestType);
        }

        [Fact]
        public async Task ARequestTypeTheAssistantDoesNotHandleAsksToStartOver()
        {
            // Type 999 is not handled, so the response asks to start over (Reset) and names no
            // request type; this step needs no session.
            var assistant = new SmartRequestController(null);

            BotResponse response = await assistant.HandleMessageOrChoiceSelectionAsync("999", null);

            Assert.Equal(FailureAction.Reset, response.FailureAction);
            Assert.Null(response.RequestType);
        }

        [Fact]
        public async Task AMonthlyEffectAmountOfZeroIsRejectedAndNotStored()
        {
            // Amount starts at 5 so the test can see that a rejected answer leaves it unchanged.
            var request = new ApiMasterRequestsModel { MonthlyEffectsRequestNavigations = new MonthlyEffectsRequestModel { Amount = 5 } };
            var strategy = new MonthlyEffectsRequestStrategy(null, request);

            // The answer "0" for Amount is invalid, so the stored 5 must remain.
            BotResponse response = await strategy.ProcessRequest(null, "0", "Amount", new List<string>());

            Assert.False(response.IsValid);
            Assert.Equal(5, request.MonthlyEffectsRequestNavigations.Amount);
        }

        [Fact]
        public async Task MonthlyEffectAttachmentsReplaceTheEarlierOnesAndTheNotesAreAskedNext()
        {
            var request = new ApiMasterRequestsModel
            {
                MonthlyEffectsRequestNavigations = new MonthlyEffectsRequestModel(),
                WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel> { new ApiMasterRequestsFileModel { FileName = "old.pdf" } }
            };
            var strategy = new MonthlyEffectsRequestStrategy(null, request);

            // The two new file names replace the list, so old.pdf is gone afterwards and the next
            // question is Notes.
            BotResponse response = await strategy.ProcessRequest(null, null, "WfMasterRequestsFiles", new List<string> { "a.pdf", "b.png" });

            Assert.True(response.IsValid);
            Assert.Equal("Notes", response.PropertyName);
            // ConvertAll keeps list order, so the names must match in the order they were given.
            Assert.Equal(new[] { "a.pdf", "b.png" }, request.WfMasterRequestsFiles.ConvertAll(f => f.FileName));
        }
    }
}
