/*
 * Vacation balances for a period, in four kinds (annual, day off, holidays and other), each with
 * Due, P and T prefixed values; PYear and Period are not nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class VacationsBalancesModel
    {
        public int? DueAnnual { get; set; }
        public int? DueDayOff { get; set; }
        public int? DueHolidays { get; set; }
        public int? DueOther { get; set; }
        public int? PAnnual { get; set; }
        public int? PDayOff { get; set; }
        public int? PHolidays { get; set; }
        public int? POther { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        /// <summary>
        /// TAnnual is the only double, so it can hold a fractional value while the other balances
        /// are whole numbers.
        /// </summary>
        public double? TAnnual { get; set; }
        public int? TDayOff { get; set; }
        public int? THolidays { get; set; }
        public int? TOther { get; set; }
    }
}
