using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using DALTATO.Integration;
using ERPWeb.Areas.Inventory.Controllers;
using ERPWeb.Areas.Inventory.Services;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using Models.ERP.INV;
using RestBackEndStandIn;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// A new store goes to the inventory back end only after the store-count licence has been read:
    /// when the client registry can't be reached, the store screen refuses the add and the back end
    /// gets nothing (StoreController, ApiInventoryService, IntegrationManager, the REST back-end stand-in).
    /// </summary>
    public class StoreAddWithoutLicenceTests
    {
        [Fact]
        public async Task A_new_store_is_refused_when_the_licence_cannot_be_read()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            // The refusal is logged through Trace: its settings are read here, before a request context
            // exists, since Mono would look for them in a web configuration that a test doesn't have.
            _ = System.Diagnostics.Trace.UseGlobalLock;
            var backEnd = new RestBackEnd($"http://127.0.0.1:{port}/", TestSupport.Site.ShapesFile, null);
            backEnd.Start();
            try
            {
                var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/Inventory/Store/Save", ""), new HttpResponse(new StringWriter()));
                var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
                SessionStateUtility.AddHttpSessionStateToContext(context, session);
                var client = new ClientModel();
                client.Apis.Add(new ClientAPIWithURLModel { ApiId = (int)ClientApi.ERP, ApiUrl = $"http://127.0.0.1:{port}/{(int)ClientApi.ERP}/", IsActive = true });
                context.Session["LoggedUser"] = new LoggedUser { UserCode = 1, Client = client, SelectedBranch = new BranchModel { BranchId = 1 } };
                context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = System.TimeZoneInfo.Utc };
                // The client registry: a closed port, so its licence can't be read.
                context.Application["AppConnection"] = "Data Source=127.0.0.1,1;Initial Catalog=DALTATO.ERP_Client;User ID=sa;Password=x;Connect Timeout=2";
                HttpContext.Current = context;
                var controller = new StoreController(new ApiInventoryService(new IntegrationManager()));
                controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);

                var saved = (JsonResult)await controller.Save(new StoreModel { Name = "Main store", Arabic_Name = "المخزن الرئيسي" });
                HttpContext.Current = context; // the await above may go on on another thread
                var stores = await new ApiInventoryService(new IntegrationManager()).GetStore();

                Assert.Contains("Success = False", saved.Data.ToString());
                Assert.Empty(stores.Response ?? new System.Collections.Generic.List<StoreModel>());
            }
            finally
            {
                HttpContext.Current = null;
                backEnd.Stop();
            }
        }
    }
}
