/*
 * Checks DateUtilities' Hijri conversion in both directions and its Saturday-first weekday
 * numbering.
 */
using System;
using ERPWeb.Helper;
using Xunit;

namespace ERPWeb.Tests
{
    public class DateUtilitiesTests
    {
        [Fact]
        public void HijriDateIsYearMonthDayAndConvertsBack()
        {
            var day = new DateTime(2024, 3, 14, 17, 30, 0);

            // The late-afternoon time does not change the Hijri day, and the second argument
            // shifts the day by one. Converting back gives month/day/year.
            Assert.Equal("1445/09/05", DateUtilities.ConvertDateToHijri(day));
            Assert.Equal("1445/09/06", DateUtilities.ConvertDateToHijri(day, 1));
            Assert.Equal("03/14/2024", DateUtilities.ConvertDateToGregorianJS("1445/09/05"));
        }

        [Fact]
        public void WeekDaysCountFromSaturday()
        {
            // The first date is a Saturday and gives 1, and a Friday closes the week at 7.
            Assert.Equal(1, DateUtilities.GetDayOfWeek(new DateTime(2024, 3, 16)));
            Assert.Equal(2, DateUtilities.GetDayOfWeek(DayOfWeek.Sunday));
            Assert.Equal(7, DateUtilities.GetDayOfWeek(new DateTime(2024, 3, 15)));
        }
    }
}
