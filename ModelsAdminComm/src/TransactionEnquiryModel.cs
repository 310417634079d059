/*
 * An enquiry on a correspondence with its notification link and penalty department; creation and
 * modification dates are each kept both as a nullable DateTime and as a separate Hijri string.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionEnquiryModel
    {
        public int? TransactionCode { get; set; }
        public string NotificationUrl { get; set; }
        public string PenaltyDepartmentCode { get; set; }
        public int ModifiedBy { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
