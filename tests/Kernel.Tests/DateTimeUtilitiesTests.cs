using System;
using DALTATO.Utilities;
using Xunit;

namespace Kernel.Tests
{
    public class DateTimeUtilitiesTests
    {
        [Fact]
        public void The_hijri_date_is_written_year_month_day_and_shifted_by_the_given_days()
        {
            // The tabular Hijri calendar puts 11 March 2024 on 2 Ramadan 1445; a difference of -1
            // day gives the Umm al-Qura date, 1 Ramadan.
            Assert.Equal("1445/09/02", DateTimeUtilities.ConvertDateToHijri(new DateTime(2024, 3, 11, 17, 30, 0)));
            Assert.Equal("1445/09/01", DateTimeUtilities.ConvertDateToHijri(new DateTime(2024, 3, 11), -1));
        }
    }
}
