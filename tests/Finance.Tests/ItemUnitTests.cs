using TestSupport;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.Inventory.Controllers;
using ERPWeb.Areas.Inventory.IServices;
using Models.ERP.INV;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// The item units (ItemUnitController): a user who may import units adds them one by one, but changes none.
    /// </summary>
    public class ItemUnitTests
    {
        [Fact]
        public async Task Importing_units_does_not_open_changing_one()
        {
            using (var site = new Site((int)InventoryPrivilegeKey.ImportItemUnit))
            {
                var inventory = new RecordingApi<IApiInventoryService>();

                var edit = await site.Controller(new ItemUnitController(inventory.Service)).Save(new ItemUnitModel { ItemUnitCode = 3, Name = "Box" });

                Assert.Equal("Security/UnAuthorized", ((ViewResult)edit).ViewName);
                Assert.Empty(inventory.Calls);
            }
        }
    }
}
