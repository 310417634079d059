using System;

namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Filters of the expiry and missed notification charts and lists; a null ExpiryNotificationCode means every kind of document.
    /// </summary>
    public class ExpiryNotificationSearch
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
        public string EmployeeCodesFullOption { get; set; }
        public int? ExpiryNotificationCode { get; set; }

        /// <summary>
        /// Which chart is asked for (an ExpiryNotificationType).
        /// </summary>
        public int SearchType { get; set; }
    }
}
