using System;

namespace Models.NotificationService
{
    /// <summary>
    /// One employee of a vacation-balance mailing and whether the mail reached them.
    /// </summary>
    public class NotifVactionDueDetailModel
    {
        public int NotifVactionDueDetailCode { get; set; }
        public int NotifVactionDueCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EMail { get; set; }
        public bool IsSent { get; set; }
        public DateTime? SentDate { get; set; }
        public string Reason { get; set; }
        public int AutoSerial { get; set; }
        public string SectionCode { get; set; }
    }
}
