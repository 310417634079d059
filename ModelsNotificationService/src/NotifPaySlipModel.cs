using System;
using System.Collections.Generic;

namespace Models.NotificationService
{
    /// <summary>
    /// A payslip mailing: the salary month (year, period, calculation number) and whom it goes to,
    /// by section or by employee group (Status, see NotificationSendingType).
    /// </summary>
    public class NotifPaySlipModel
    {
        public int? NotifPaySlipCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public byte CalculateNumber { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string SectionCode { get; set; }
        public byte? Status { get; set; }
        public bool Resend { get; set; }
        public bool PasswordProtection { get; set; }
        public byte? EmployeeType { get; set; }
        public List<string> ListSectionCode { get; set; } = new List<string>();
        public List<string> ListGroupCode { get; set; } = new List<string>();
        public List<int> GroupCodes { get; set; } = new List<int>();
        public List<NotifPaySlipDetailModel> LstEmployees { get; set; } = new List<NotifPaySlipDetailModel>();
    }
}
