using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.Common;
using Models.WorkFlow.ApiDto;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A requisition form signature that the workflow back end does not save is answered as not saved, alone or
    /// in a list where no row saved.
    /// </summary>
    public class RequisitionFormRequestSignatureControllerTests
    {
        [Fact]
        public async Task ASignatureTheBackEndDidNotSaveIsAnsweredAsNotSaved()
        {
            // With FailureMessage set, every reply has IsSucceded false and this text as its
            // Message.
            var controller = SignedIn(new RequisitionFormRequestSignatureController((IApiWorkFlowService)new ConslidatedPurchasesRequestTests.Api(typeof(IApiWorkFlowService)) { FailureMessage = "Signature not saved" }.GetTransparentProxy()));

            var result = await controller.Save(new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 1, Approved = 1 });

            Assert.Equal(false, Answer(result, "status"));
            Assert.Equal("Signature not saved", Answer(result, "message"));
        }

        [Fact]
        public async Task AListWhereNoSignatureWasSavedIsAnsweredAsNotSaved()
        {
            var controller = SignedIn(new RequisitionFormRequestSignatureController((IApiWorkFlowService)new ConslidatedPurchasesRequestTests.Api(typeof(IApiWorkFlowService)) { FailureMessage = "Signature not saved" }.GetTransparentProxy()));

            // Both rows get failed replies, so no row is saved and the list as a whole must be
            // answered as not saved.
            var result = await controller.SavePurchasesSignatureLst(new List<ApiMasterRequestsSignatureModel>
            {
                new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 1, Approved = 1 },
                new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 2, Approved = 1 }
            });

            Assert.Equal(false, Answer(result, "status"));
        }

        internal static T SignedIn<T>(T controller) where T : Controller
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // EmployeeCode 7 is the value the residence request test reads back as the new form's
            // employee code.
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 42, EmployeeCode = 7, UserPrivileges = new List<int> { 3431, 3432, 3434 } };
            // Application settings with a UTC time zone sit under "AppSettings" in the application
            // state, the same place the site setup uses.
            context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = TimeZoneInfo.Utc };
            // The static HttpContext.Current is set as well as the controller context, for code
            // that reads the request through the static.
            HttpContext.Current = context;
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            return controller;
        }

        /// <summary>
        /// The JSON data is an anonymous object, so its property is read by reflection.
        /// </summary>
        private static object Answer(ActionResult result, string name)
        {
            var data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }
    }
}
