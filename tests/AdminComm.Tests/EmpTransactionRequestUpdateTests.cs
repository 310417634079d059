/*
 * Tests that EmpTransactionController.RequestUpdate reads each listed file from the user's
 * temporary folder and sends its bytes in the EmpTransRequestUpdate call. A real HttpContext with
 * an in-process session is made the current request. The controller's context is a wrapper whose
 * Server maps every path to a per-test folder. The static current context is reset and the folder
 * deleted afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.AdminComm.Controllers;
using Models.AdminComm;
using Models.Common;
using Models.DALTATOWebClients;
using TestSupport;
using Xunit;

namespace AdminComm.Tests
{
    /// <summary>
    /// Asking for an update of an employee transaction (EmpTransactionController.RequestUpdate): the files the
    /// employee uploaded go to the back end with the request.
    /// </summary>
    public class EmpTransactionRequestUpdateTests
    {
        /// <summary>The request, with the user's temporary archive folder mapped to a folder of the test.</summary>
        private sealed class Context : HttpContextWrapper
        {
            /// <summary>
            /// MapPath ignores the path it is given and always answers the test folder, so any
            /// folder the controller maps lands there.
            /// </summary>
            private sealed class Folder : HttpServerUtilityBase
            {
                private readonly string _folder;
                public Folder(string folder) { _folder = folder; }
                public override string MapPath(string path) => _folder;
            }

            private readonly HttpServerUtilityBase _server;
            /// <summary>
            /// Everything but Server comes from the wrapped real context, including its session.
            /// </summary>
            public Context(HttpContext context, string folder) : base(context) { _server = new Folder(folder); }
            public override HttpServerUtilityBase Server => _server;
        }

        [Fact]
        public void The_uploaded_files_are_sent_with_the_update_request()
        {
            // A random folder name per run keeps parallel or repeated runs apart.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // Three known bytes, compared after the call to prove the file was read from the
            // mapped folder.
            File.WriteAllBytes(Path.Combine(folder, "letter.pdf"), new byte[] { 1, 2, 3 });
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/AdminComm", ""), new HttpResponse(new StringWriter()));
            // Session "test", 20-minute timeout, new, cookie-based, in-process and not read-only.
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 7, SelectedBranch = new BranchModel() };
            // Any code that reads the current request's session sees this LoggedUser with UserCode
            // 7 and an empty branch.
            HttpContext.Current = context;
            try
            {
                var api = new RecordingApi<IApiAdminCommService>();
                var controller = new EmpTransactionController(api.Service);
                var wrapper = new Context(context, folder);
                // ControllerContext and Url both use the wrapper, so Server.MapPath through the
                // controller reaches the test folder.
                controller.ControllerContext = new ControllerContext(wrapper, new RouteData(), controller);
                controller.Url = new UrlHelper(new RequestContext(wrapper, new RouteData()), new RouteCollection());

                // Blocked on synchronously so the finally block cleans up only after the request
                // has finished.
                controller.RequestUpdate(new EmpTransactionModel
                {
                    EmpTransactionCode = 4,
                    Comment = "Please add the letter",
                    TransactionFiles = new List<EmpTransactionFileModel> { new EmpTransactionFileModel { FilePath = "letter.pdf" } }
                }).GetAwaiter().GetResult();

                // Each recorded call holds the method name at [0] and its argument at [1]; Single
                // also fails if the update was sent more than once.
                var sent = (UpdateRequestTransactionModel)api.Calls.Single(c => (string)c[0] == "EmpTransRequestUpdate")[1];
                var file = Assert.Single(sent.TransactionFiles);
                Assert.Equal("letter.pdf", file.FilePath);
                Assert.Equal(new byte[] { 1, 2, 3 }, file.Content);
            }
            finally
            {
                // HttpContext.Current is static, so it is cleared before other tests run; the
                // folder is deleted with its contents.
                HttpContext.Current = null;
                Directory.Delete(folder, true);
            }
        }
    }
}
