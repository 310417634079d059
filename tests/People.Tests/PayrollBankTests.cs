/*
 * Runs BankController inside a Site that grants the given privileges, in two ways. With an
 * IntegrationManager, it saves a bank and opens it again. With a RecordingApi that logs calls, it
 * checks which actions a user holding only the add privilege can reach.
 */
using TestSupport;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using DALTATO.Integration;
using ERPWeb.Areas.Payroll.Controllers;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Areas.Payroll.Services;
using Models.Base.Resources;
using Models.Payroll;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The payroll's banks (BankController, ApiPayrollService, IntegrationManager): kept at the personnel back end,
    /// with adding, changing and deleting each under its own privilege.
    /// </summary>
    public class PayrollBankTests
    {
        [Fact]
        public async Task A_bank_added_from_its_screen_opens_again_for_editing()
        {
            using (var site = new Site((int)PermissionOption.Add_BankList, (int)PermissionOption.Edit_BankList))
            {
                // The second call opens code 1, the code the first save is expected to have
                // received.
                var saved = await site.Ask(() => site.Controller(new BankController(new ApiPayrollService(new IntegrationManager()))).Save(new BankModel { Serial = "0001", Name = "National Bank", Arabic_Name = "البنك الوطني" }));
                var opened = await site.Ask(() => site.Controller(new BankController(new ApiPayrollService(new IntegrationManager()))).Save((byte?)1));

                // Site.Json reads Success and Data from the JSON result. Data holds the resource's
                // save-success text.
                Assert.Equal((true, ValidationMessageRes.SaveSuccess), ((bool)Site.Json(saved, "Success"), (string)Site.Json(saved, "Data")));
                Assert.Equal("National Bank", Assert.IsType<BankModel>(((PartialViewResult)opened).Model).Name);
            }
        }

        [Fact]
        public async Task Adding_a_bank_does_not_open_changing_or_deleting_one()
        {
            using (var site = new Site((int)PermissionOption.Add_BankList))
            {
                var payroll = new RecordingApi<IApiPayrollService>();
                payroll.Responses["GetNextSerialBank"] = "0004";

                // A null code opens an empty form carrying the next serial from the back end.
                // Opening code 1 for editing, and Delete, need privileges this user lacks, so they
                // return the Security/UnAuthorized view.
                var add = await site.Controller(new BankController(payroll.Service)).Save((byte?)null);
                var edit = await site.Controller(new BankController(payroll.Service)).Save((byte?)1);
                var delete = await site.Controller(new BankController(payroll.Service)).Delete(1);

                Assert.Equal("0004", Assert.IsType<BankModel>(((PartialViewResult)add).Model).Serial);
                Assert.Equal("Security/UnAuthorized", ((ViewResult)edit).ViewName);
                Assert.Equal("Security/UnAuthorized", ((ViewResult)delete).ViewName);
                // Only GetNextSerialBank reaches the back end, so the refused edit and delete were
                // stopped before any call.
                Assert.Equal(new[] { "GetNextSerialBank" }, payroll.Calls.Select(c => (string)c[0]));
            }
        }
    }
}
