/*
 * Before each test, places a signed-in user whose client has a personnel and an attendance back
 * end into HttpContext.Current. It then checks that the personnel and attendance services send
 * each edit as a Put to the matching back end, keyed by the model's own code. The key 99 that each
 * test passes never appears in the recorded call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;
using ERPWeb.Areas.Attendance.Services;
using ERPWeb.Areas.Personal.Services;
using Models.Common;
using Models.DALTATOWebClients;
using Models.Personal;
using Models.WorkFlow;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// Edits go to the back end of the signed-in user's client and address the record by the code the
    /// model carries, whatever key the caller passes.
    /// </summary>
    public class EditKeyTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own context. Dispose
        /// clears the static HttpContext.Current so it does not carry over into other test classes.
        /// </summary>
        public EditKeyTests()
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            // A bare HttpContext has no session, so one is attached by hand before the user is
            // stored under LoggedUser.
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            // Each ApiId maps to a base address. The asserts expect personal-api for penalty
            // categories and attendance-api for shift types.
            context.Session["LoggedUser"] = new LoggedUser
            {
                UserCode = 1,
                Client = new ClientModel
                {
                    Apis = new List<ClientAPIWithURLModel>
                    {
                        new ClientAPIWithURLModel { ApiId = (int)ClientApi.Personal_API, ApiUrl = "personal-api" },
                        new ClientAPIWithURLModel { ApiId = (int)ClientApi.WebAppAttendance, ApiUrl = "attendance-api" },
                    }
                }
            };
            HttpContext.Current = context;
        }

        public void Dispose() => HttpContext.Current = null;

        [Fact]
        public void PenaltyCategoryEditIsAddressedByTheModelsCode()
        {
            var manager = new RecordingIntegrationManager();
            var model = new PenaltyCategoriesModel { PenaltyCategoryCode = 4 };

            new ApiPersonalService(manager).EditPenaltyCategories(model, 99).Wait();

            var call = Assert.Single(manager.Calls);
            Assert.Equal(new object[] { "Put", "personal-api", "PenaltyCategories", model, 4 }, call);
        }

        [Fact]
        public void ShiftTypeEditIsAddressedByTheShiftTypeCodeOnTheAttendanceApi()
        {
            var manager = new RecordingIntegrationManager();
            // ShiftCode 1 and ShiftTypeCode 6 differ, so the assert shows which of them becomes
            // the key.
            var model = new ShiftTypeModel { ShiftCode = 1, ShiftTypeCode = 6 };

            new ShiftsService(manager).EditShiftType(model, 99).Wait();

            var call = Assert.Single(manager.Calls);
            Assert.Equal(new object[] { "Put", "attendance-api", "ShiftType", model, 6 }, call);
        }
    }
}
