using TestSupport;
using System.Linq;
using System.Threading.Tasks;
using ERPWeb.Areas.GenerlLedger.Controllers;
using ERPWeb.Areas.GenerlLedger.IServices;
using Models.ERP.Common;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// Customer groups (CustomerGroupController) are saved as customer rows, whether added or edited, so they are
    /// listed among the customer groups and not the supplier groups.
    /// </summary>
    public class CustomerGroupSaveTests
    {
        [Fact]
        public async Task A_customer_group_is_added_and_edited_with_the_customer_row_type()
        {
            var api = new RecordingApi<IApiGenerlLedgerService>();
            var controller = new CustomerGroupController(api.Service);

            await controller.Save(new PersonGroupModel { Name = "Retail", Arabic_Name = "Retail", AccountsChartCode = 1 });
            await controller.Save(new PersonGroupModel { PersonGroupCode = 3, Name = "Retail", Arabic_Name = "Retail", AccountsChartCode = 1 });

            Assert.Equal(new[] { ("AddCustomerGroup", 2), ("EditCustomerGroup", 2) },
                api.Calls.Select(c => ((string)c[0], ((PersonGroupModel)c[1]).RowType)));
        }
    }
}
