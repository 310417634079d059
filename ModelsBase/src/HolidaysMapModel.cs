using System;

namespace Models.Base
{
    /// <summary>
    /// A public holiday: one row a day. The screen enters a period (FromDate to ToDate), which is
    /// saved as one row for each of its days (HolidayDate), for a nationality and religion or for all.
    /// </summary>
    public class HolidaysMapModel
    {
        public int? HolidaysMapCode { get; set; }

        /// <summary>
        /// Null for a holiday that is not saved yet.
        /// </summary>
        public long? Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public int? Year { get; set; }

        public DateTime HolidayDate { get; set; }

        public string HolidayDateHijri { get; set; }

        public DateTime FromDate { get; set; }

        public string FromDateHijri { get; set; }

        public DateTime ToDate { get; set; }

        public string ToDateHijri { get; set; }

        public DateTime? DayDate { get; set; }

        public string DayDateHijri { get; set; }

        public int? NationalityCode { get; set; }

        public int? ReligionCode { get; set; }
    }
}
