using System;

namespace Models.Base
{
    /// <summary>
    /// One employee document that expires in the searched period, as the dashboard queries return
    /// it; ExpiryNotificationCode is the alert code (68 to 81) of the kind of document.
    /// </summary>
    public class ExpiryNotificationModel
    {
        public int EmployeeCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public DateTime ExpireDate { get; set; }

        public int ExpiryNotificationCode { get; set; }

        public string SectionName { get; set; }

        public int BranchCode { get; set; }
    }
}
