/*
 * Builds a session whose user holds only the ShiftType privilege. It then runs the
 * DALTATOPermissionActionAttribute filter, naming AddShiftType and DeleteShiftType, on a POST to a
 * bare controller and checks the result the filter sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb;
using Models.Common;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The attendance screens name their privileges by DALTATOPermissionActionAttribute.PermissionListView: a
    /// script post of a user holding none of the named privileges is answered with a failure and not run.
    /// </summary>
    public class PermissionListViewTests : IDisposable
    {
        /// <summary>
        /// The user lives in the session of HttpContext.Current, which is set here for each test
        /// and cleared by Dispose so the static does not outlast the class.
        /// </summary>
        public PermissionListViewTests()
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            context.Session["LoggedUser"] = new LoggedUser
            {
                UserCode = 1,
                UserPrivileges = new List<int> { (int)DALTATOPermissionActionAttribute.PermissionListView.ShiftType }
            };
            HttpContext.Current = context;
        }

        public void Dispose() => HttpContext.Current = null;

        [Fact]
        public void PostWithoutAnyNamedPrivilegeIsRefusedWithAFailure()
        {
            var filter = new DALTATOPermissionActionAttribute(
                DALTATOPermissionActionAttribute.PermissionListView.AddShiftType,
                DALTATOPermissionActionAttribute.PermissionListView.DeleteShiftType);
            // The filter needs a controller context and an action descriptor.
            // EmptyController.Index supplies the method for both and is never invoked.
            var controllerContext = new ControllerContext(new TestHttpContext("POST", true), new RouteData(), new EmptyController());
            var context = new ActionExecutingContext(controllerContext, new ReflectedActionDescriptor(typeof(EmptyController).GetMethod("Index"), "Index", new ReflectedControllerDescriptor(typeof(EmptyController))), new Dictionary<string, object>());

            filter.OnActionExecuting(context);

            // Setting context.Result stops the action from running in MVC. The result is a
            // JsonResult whose success property, on an anonymous object, is read by reflection.
            var json = Assert.IsType<JsonResult>(context.Result);
            Assert.Equal(false, json.Data.GetType().GetProperty("success").GetValue(json.Data));
        }

        /// <summary>
        /// Exists only to give the action descriptor a real method.
        /// </summary>
        private class EmptyController : Controller
        {
            public ActionResult Index() => null;
        }
    }
}
