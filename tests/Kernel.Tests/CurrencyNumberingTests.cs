/*
 * Checks that CurrencyNumbering.Convert writes an amount and its fraction in words, with currency
 * and subunit names chosen by the country code and the wording chosen by the second argument.
 */
using DALTATO.Utilities;
using Xunit;

namespace Kernel.Tests
{
    public class CurrencyNumberingTests
    {
        [Fact]
        public void An_amount_is_written_in_words_with_the_currency_of_the_country()
        {
            Assert.Equal("One Thousand Two Hundred Fifty Egyptian Pounds and Fifty Piasters", CurrencyNumbering.Convert(1250.5m, 2, "EG"));
            Assert.Equal("ألفان وخمسة وعشرون ريال سعودي", CurrencyNumbering.Convert(2025m, 1, "SA"));
            Assert.Equal("ثلاثة آلاف ومائة وأحد عشر جنيه مصري وخمسة قرش", CurrencyNumbering.Convert(3111.05m, 1, "EG"));
        }
    }
}
