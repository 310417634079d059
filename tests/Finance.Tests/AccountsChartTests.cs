/*
 * Checks that the accounts chart tree, built from one canned GetAccountsChart response, labels its
 * node with the serial followed by the name. Site supplies the controller context, RecordingApi
 * supplies the response, and a SiteRootUrl is assigned to the controller's Url before
 * AccountsChart_Read is called.
 */
using TestSupport;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Threading.Tasks;
using ERPWeb.Areas.GenerlLedger.Controllers;
using ERPWeb.Areas.GenerlLedger.IServices;
using Models.Base;
using Models.ERP.GL;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// The chart of accounts' tree (AccountsChartController): each account shows its serial and its name in the
    /// current language.
    /// </summary>
    public class AccountsChartTests
    {
        [Fact]
        public async Task An_account_shows_its_name_in_the_current_language()
        {
            using (var site = new Site())
            {
                var api = new RecordingApi<IApiGenerlLedgerService>();
                api.Responses["GetAccountsChart"] = new List<AccountsChartModel> { new AccountsChartModel { AccountsChartCode = 1, SerialNo = "1", Name = "Assets", Arabic_Name = "الأصول", Audit = new CreateModifyModel() } };
                var chart = site.Controller(new AccountsChartController(api.Service));
                chart.Url = new SiteRootUrl(new RequestContext(chart.ControllerContext.HttpContext, new RouteData()));

                var tree = (List<TreeViewFolderModel>)((JsonResult)await site.Ask(() => chart.AccountsChart_Read(null, null, null))).Data;

                // Serial "1" and Name "Assets" give "1  Assets", with two spaces between them.
                Assert.Equal("1  Assets", tree.Single().FolderName);
            }
        }
    }
}
