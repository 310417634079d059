using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionEnquiryModel
    {
        public int? TransactionCode { get; set; }
        public string NotificationUrl { get; set; }
        public int PenaltyDepartmentCode { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
