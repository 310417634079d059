/*
 * Checks the data-annotation rules on BasisModel, and checks that saving a new pay component
 * through BasisController reaches the payroll API's add call. The Errors helper runs every
 * validator on the model and returns only the messages, so the tests can look for exact wording.
 * The save test runs the action through Site.Ask and reads the Success flag from the JSON result.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using DALTATO.Integration;
using ERPWeb.Areas.Payroll.Controllers;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Areas.Personal.Services;
using Models.Payroll.BasicData;
using TestSupport;
using Xunit;

namespace People.Tests
{
    public class BasisValidationTests
    {
        private static List<string> Errors(BasisModel model)
        {
            var results = new List<ValidationResult>();
            // Passing true as the last argument checks every attribute, not only Required; without
            // it the 150-character length rule would never be reported.
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.Select(r => r.ErrorMessage).ToList();
        }

        [Fact]
        public void PayComponentNeedsBandCodeAndNamesOfAtMost150Characters()
        {
            // BandCode is left unset, so the required-band rule fires together with the
            // 151-character name, one past the limit.
            var errors = Errors(new BasisModel { Name = new string('x', 151), Arabic_Name = "x" });

            Assert.Contains("Band code is required.", errors);
            Assert.Contains("Name must be at most 150 characters.", errors);
        }

        [Fact]
        public void BandCodeZeroAndShortNamesPass()
        {
            // Zero counts as a band code given, so the required rule fails only when no value is
            // set.
            Assert.Empty(Errors(new BasisModel { BandCode = 0, Name = "Basic", Arabic_Name = "Basic" }));
        }

        [Fact]
        public async Task ABandSavedFromTheAddFormIsAdded()
        {
            using (var site = new Site())
            {
                var payroll = new RecordingApi<IApiPayrollService>();
                var saved = await site.Ask(() => site.Controller(new BasisController(payroll.Service, new ApiPersonalService(new IntegrationManager()))).Save(new BasisModel { BandCode = 7, IsAdd = true, Name = "Housing", Arabic_Name = "Housing" }));

                Assert.Equal(true, Site.Json(saved, "Success"));
                // The add flag sends the model to AddBasis, and the recorded calls show no other
                // payroll call was made.
                Assert.Equal(new[] { "AddBasis" }, payroll.Calls.Select(c => (string)c[0]));
            }
        }
    }
}
