using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using DALTATO.Integration;
using ERPWeb.Areas.Payroll.Controllers;
using ERPWeb.Areas.Payroll.Services;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using RestBackEndStandIn;
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// The Payroll bank screen saves a bank and its grid read shows it, through ApiPayrollService, IntegrationManager
    /// and the REST back-end stand-in on 127.0.0.1.
    /// </summary>
    public class BankThroughRestBackEndTests
    {
        [Fact]
        public async Task A_saved_bank_shows_in_the_bank_grid()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var backEnd = new RestBackEnd($"http://127.0.0.1:{port}/");
            backEnd.Start();
            try
            {
                var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/Payroll/Bank/Save", ""), new HttpResponse(new StringWriter()));
                var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
                SessionStateUtility.AddHttpSessionStateToContext(context, session);
                var client = new ClientModel();
                client.Apis.Add(new ClientAPIWithURLModel { ApiId = (int)ClientApi.PersonalAPI, ApiUrl = $"http://127.0.0.1:{port}/PersonalAPI/", IsActive = true });
                context.Session["LoggedUser"] = new LoggedUser { UserCode = 1, Client = client, SelectedBranch = new BranchModel() };
                context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = System.TimeZoneInfo.Utc };
                HttpContext.Current = context;
                var controller = new BankController(new ApiPayrollService(new IntegrationManager()));
                controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);

                var saved = (JsonResult)await controller.Save(new global::Models.Payroll.BankModel { Name = "National Bank", Serial = "1" });
                HttpContext.Current = context; // the await above may go on on another thread
                var read = (JsonResult)await controller.Bank_Read(new DataSourceRequest { Page = 1, PageSize = 10 }, new QuickSearchModel());

                Assert.Contains("Success = True", saved.Data.ToString());
                var grid = (DataSourceResult)read.Data;
                Assert.Equal(1, grid.Total);
                Assert.Contains("National Bank", Newtonsoft.Json.JsonConvert.SerializeObject(grid.Data));
            }
            finally
            {
                HttpContext.Current = null;
                backEnd.Stop();
            }
        }
    }
}
