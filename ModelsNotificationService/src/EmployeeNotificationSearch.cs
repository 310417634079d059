using System;
using System.Collections.Generic;

namespace Models.NotificationService
{
    /// <summary>
    /// The filters of the sent-notifications log screen. UserEmployees limits the rows to the
    /// employees the user may see when no employee is chosen.
    /// </summary>
    public class EmployeeNotificationSearch
    {
        public int? SrchEmployeeId { get; set; }
        public int? NotificationTemplateTypeCode { get; set; }
        public DateTime? FromCreationDate { get; set; }
        public DateTime? ToCreationDate { get; set; }
        public int? SendByCode { get; set; }
        public List<int> UserEmployees { get; set; } = new List<int>();
    }
}
