/*
 * Runs data-annotation validation on BasisModel and checks the English messages for a missing band
 * code and a name that is too long.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Models.Payroll.BasicData;
using Xunit;

namespace People.Tests
{
    public class BasisValidationTests
    {
        /// <summary>
        /// Keeps only the message texts, so the tests match on wording and not on member names.
        /// </summary>
        private static List<string> Errors(BasisModel model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.Select(r => r.ErrorMessage).ToList();
        }

        [Fact]
        public void PayComponentNeedsBandCodeAndNamesOfAtMost150Characters()
        {
            var errors = Errors(new BasisModel { Name = new string('x', 151), Arabic_Name = "x" });

            Assert.Contains("Band code is required.", errors);
            Assert.Contains("Name must be at most 150 characters.", errors);
        }

        [Fact]
        public void BandCodeZeroAndShortNamesPass()
        {
            // A band code of 0 counts as given, so "required" here means set, not non-zero.
            Assert.Empty(Errors(new BasisModel { BandCode = 0, Name = "Basic", Arabic_Name = "Basic" }));
        }
    }
}
