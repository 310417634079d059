/*
 * Checks that GeneralPreparationController.Save answers an invalid model state with a failed JSON
 * result carrying the error text. It also checks that the recording ledger service receives no
 * calls.
 */
using TestSupport;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.GenerlLedger.Controllers;
using ERPWeb.Areas.GenerlLedger.IServices;
using Models.ERP.GL;
using Xunit;

namespace Finance.Tests
{
    public class GeneralPreparationTests
    {
        [Fact]
        public async Task An_invalid_preparation_is_answered_with_its_error_and_not_sent_to_the_ledger()
        {
            var api = new RecordingApi<IApiGenerlLedgerService>();
            var controller = new GeneralPreparationController(api.Service);
            controller.ModelState.AddModelError("JournalTypeList", "Journal type is required");

            var result = (JsonResult)await controller.Save(new GeneralPreparationModel());

            // The JSON data is an anonymous object, so its success and Message members are read by
            // reflection.
            Assert.Equal(false, result.Data.GetType().GetProperty("success").GetValue(result.Data));
            Assert.Contains("Journal type is required", (string)result.Data.GetType().GetProperty("Message").GetValue(result.Data));
            Assert.Empty(api.Calls);
        }
    }
}
