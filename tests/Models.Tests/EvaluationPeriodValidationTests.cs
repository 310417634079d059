/*
 * Validates EvaluationPeriodModel through ModelValidation.Validate to pin two rules. The end date
 * may equal the start date but not come before it. A Hijri date string must name a real day,
 * written year first.
 */
using System;
using System.Linq;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base.Resources;
using Xunit;

namespace Models.Tests
{
    public class EvaluationPeriodValidationTests
    {
        /// <summary>
        /// Defaults both Hijri strings to valid values, so each test breaks only the field it aims
        /// at.
        /// </summary>
        private static EvaluationPeriodModel Period(DateTime from, DateTime to, string fromHijri = "1445/09/05", string toHijri = "1445/10/05")
        {
            return new EvaluationPeriodModel
            {
                EvaluationTypeCode = 1,
                PeriodFromDate = from,
                PeriodToDate = to,
                PeriodFromDateHijri = fromHijri,
                PeriodToDateHijri = toHijri
            };
        }

        [Fact]
        public void A_period_may_end_on_its_first_day_but_not_before_it()
        {
            Assert.Empty(ModelValidation.Validate(Period(new DateTime(2024, 3, 15), new DateTime(2024, 3, 15))));

            var errors = ModelValidation.Validate(Period(new DateTime(2024, 3, 15), new DateTime(2024, 3, 14)));

            var error = Assert.Single(errors);
            Assert.Equal(new[] { "PeriodToDate" }, error.MemberNames);
            Assert.Equal(EvaluationTypeRes.ToDateGreaterThanFromDate, error.ErrorMessage);
        }

        [Fact]
        public void A_hijri_date_must_be_a_real_day_written_year_month_day()
        {
            var day = new DateTime(2024, 3, 15);
            // Both the '/' and the '-' separators pass, and day 30 of month 9 is accepted.
            Assert.Empty(ModelValidation.Validate(Period(day, day, "1445/09/30", "1445-09-05")));

            // Each string breaks one thing: day-first order, month 13, day 31, single-digit parts,
            // and text that is no date at all. Each must give one error, on PeriodToDateHijri
            // only.
            foreach (var wrong in new[] { "05/09/1445", "1445/13/01", "1445/09/31", "1445/9/5", "yesterday" })
            {
                var error = Assert.Single(ModelValidation.Validate(Period(day, day, toHijri: wrong)));
                Assert.Equal("PeriodToDateHijri", error.MemberNames.Single());
                Assert.False(string.IsNullOrEmpty(error.ErrorMessage));
                Assert.Equal(ValidationMessageRes.MsgInvalidHijriDateFormat, error.ErrorMessage);
            }
        }
    }
}
