/*
 * Tests the access rules of MVC controllers and filters without a web server. SignIn installs an
 * HttpContext.Current whose in-process session holds the LoggedUser, and returns a minimal
 * HttpContextBase exposing only that session and an HTTP method. Controllers get a
 * ControllerContext over it and are called directly. Most tests grant privileges that lack the
 * needed right and expect the UnAuthorized view or a JSON refusal. One test reads employees from
 * the database named in the session, and the last checks HTML encoding in RazorParse.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.Common;
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// Rules of the administration screens: who may open or post them, and the mail a privilege
    /// change sends.
    /// </summary>
    public class RootAdminTests
    {
        private sealed class Request : HttpRequestBase
        {
            private readonly string _method;
            public Request(string method) { _method = method; }
            /// <summary>
            /// Only the HTTP method is overridden; every other member keeps HttpRequestBase's base
            /// behavior.
            /// </summary>
            public override string HttpMethod => _method;
        }

        // Only the members the controllers and filters read: the session and the request's method.
        private sealed class Context : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public Context(string method) { _request = new Request(method); }
            /// <summary>
            /// The session is wrapped anew on each read from HttpContext.Current, so it follows
            /// whichever context the latest SignIn installed.
            /// </summary>
            public override HttpSessionStateBase Session => new HttpSessionStateWrapper(HttpContext.Current.Session);
            public override HttpRequestBase Request => _request;
        }

        /// <summary>
        /// Signs the user in for this thread's request, as the log-in leaves it in the session.
        /// </summary>
        private static Context SignIn(LoggedUser user, string method = "GET")
        {
            // Replaces HttpContext.Current for the thread. Each call starts with an empty session,
            // so no user carries over from an earlier SignIn.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(
                "test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseUri, SessionStateMode.InProc, false));
            HttpContext.Current.Session["LoggedUser"] = user;
            return new Context(method);
        }

        private static T Controller<T>(T controller, Context context) where T : Controller
        {
            // The controller gets an empty RouteData, so it sees no route values.
            controller.ControllerContext = new ControllerContext(context, new RouteData(), controller);
            return controller;
        }

        [Fact]
        public void TheSettingsScreenNeedsTheDALTATOFlagBesideItsPrivilege()
        {
            // The user has the ConfigParameters privilege but IsDALTATO is false, so the refusal
            // can come only from the flag.
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Screens.ConfigParameters }, IsDALTATO = false };
            var controller = Controller(new ConfigParameterController(null), SignIn(user));

            var result = Assert.IsType<ViewResult>(controller.Index());

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        [Fact]
        public void TermsAreNotSavedByAUserWithoutTheirPrivilege()
        {
            // ViewTermAndCondition is granted, but the create-and-edit privilege is not.
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Privilege.ViewTermAndCondition } };
            var controller = Controller(new TermAndConditionController(), SignIn(user, "POST"));

            var result = Assert.IsType<ViewResult>(controller.Save(new TermAndConditionModel { TermsAndConditions = "Terms" }));

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        [Fact]
        public void TheTermsPrivilegeLetsTheFormThroughToItsValidation()
        {
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Privilege.CreateAndEditTermAndCondition } };
            var controller = Controller(new TermAndConditionController(), SignIn(user, "POST"));
            // A model error is added by hand so that a Save which passes the privilege check stops
            // at validation and answers with JSON.
            controller.ModelState.AddModelError("TermsAndConditions", "The terms are required.");

            var result = Assert.IsType<JsonResult>(controller.Save(new TermAndConditionModel()));

            // Data is an anonymous object. Its ToString lists the properties, with the bool
            // printed as False.
            Assert.Equal("{ success = False, message = The terms are required. }", result.Data.ToString());
        }

        [Fact]
        public void APostToAnActionWithoutItsPrivilegeIsRefusedAsJson()
        {
            // Reads the DALTATOPermissionActionAttribute on CategoryTaskController.Delete by
            // reflection. Single fails the test if there is none or more than one.
            var filter = typeof(CategoryTaskController).GetMethods()
                .Where(m => m.Name == "Delete")
                .SelectMany(m => m.GetCustomAttributes(typeof(DALTATOPermissionActionAttribute), true).Cast<DALTATOPermissionActionAttribute>())
                .Single();
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Privilege.ViewCategoryTask } };
            var context = new ActionExecutingContext { HttpContext = SignIn(user, "POST") };

            filter.OnActionExecuting(context);

            // For a POST the filter sets context.Result to a JSON refusal rather than a view.
            var result = Assert.IsType<JsonResult>(context.Result);
            Assert.Equal("{ success = False, errorMessage = " + ValidationMessageRes.MsgUnauthorizedAccess + " }", result.Data.ToString());
        }

        [Fact]
        public void TheErrorLogIsNotReadByAUserWithoutTheDALTATOFlag()
        {
            // No privileges and IsDALTATO false: neither route to the error log is open.
            var user = new LoggedUser { UserPrivileges = new List<int>(), IsDALTATO = false };
            var controller = Controller(new ErrorLogViewerController(), SignIn(user));

            var result = Assert.IsType<ViewResult>(controller.ErrorLog_Read(new Kendo.Mvc.UI.DataSourceRequest()));

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        [Fact]
        public void ANewCandidacySetupIsNotAddedWithTheEditPrivilegeAlone()
        {
            // Only CandidacySetupEdit is granted, and the model carries no code, so this save is
            // an add.
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Models.Base.CommonPrivileges.CandidacySetupEdit } };
            var controller = Controller(new CandidacySetupController(), SignIn(user, "POST"));

            var result = Assert.IsType<ViewResult>(controller.Save(new CandidacySetupModel()));

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        [Fact]
        public async System.Threading.Tasks.Task AnExistingCategoryIsNotChangedWithTheCreatePrivilegeAlone()
        {
            var user = new LoggedUser { UserPrivileges = new List<int> { (int)Privilege.CreateCategoryTask } };
            var controller = Controller(new CategoryTaskController(null), SignIn(user, "POST"));

            // CategoryTaskCode 3 makes this save an edit, which CreateCategoryTask alone does not
            // allow.
            var result = Assert.IsType<ViewResult>(await controller.Save(new CategoryTaskModel { CategoryTaskCode = 3 }));

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        [Fact]
        public async System.Threading.Tasks.Task AnOrganisationUnitIsNotSavedByAUserWithoutTheStructuresPrivilege()
        {
            var user = new LoggedUser { UserPrivileges = new List<int>() };
            var context = SignIn(user, "POST");
            var controller = Controller(new ERPWeb.Areas.BasicData.Controllers.OrganizationStructureController(null), context);

            var result = Assert.IsType<ViewResult>(await controller.Save(new Models.BasicData.OrganizationStructureModel { Name = "Unit", Arabic_Name = "Unit" }));

            Assert.Equal(CommonView.UnAuthorized, result.ViewName);
        }

        /// <summary>
        /// Over the first data in the SQL Server stand-in (127.0.0.1:1433, started by scripts/start-db.sh): the
        /// administrator (user 1, employee 1) whose employees are only himself.
        /// </summary>
        [Fact]
        public void AnotherUsersEmployeeIsNotShownToAUserWhoseEmployeesHeIsNot()
        {
            // Employee 1 is the only entry in the user's employee list.
            var user = new LoggedUser { UserCode = 1, EmployeeCode = 1, UserEmployees = new List<int> { 1 }, UserPrivileges = new List<int>() };
            var context = SignIn(user);
            // The session also carries the branch connection string under BranchAppConnection,
            // which the employee read uses.
            HttpContext.Current.Session["BranchAppConnection"] = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";
            var controller = Controller(new CommonController(null, null, null), context);

            // With null the result must be the user's own record (employee 1); with 2 it must be
            // empty.
            var own = (IEnumerable<Models.Personal.EmployeeModel>)controller.GetCurrentUser(null).Data;
            var managers = (IEnumerable<Models.Personal.EmployeeModel>)controller.GetCurrentUser(2).Data;

            Assert.Equal(1, Assert.Single(own).EmployeeCode);
            Assert.Empty(managers);
        }

        [Fact]
        public void ThePrivilegeChangeMailNamesWhoChangedWhoseRights()
        {
            var fields = new SendMailAfterPrivilageFields { ChangePrivilageByName = "Admin", UserOrGroupName = "Payroll & HR" };

            // RazorParse renders the template with fields as Model. Razor HTML-encodes @(...)
            // output, so & becomes &amp;.
            var body = "<p>@Model.ChangePrivilageByName changed the rights of @(Model.UserOrGroupName).</p>".RazorParse(fields);

            Assert.Equal("<p>Admin changed the rights of Payroll &amp; HR.</p>", body);
        }
    }
}
