/*
 * A saved enquiry reply: the replies, the enquiry id and status, the creator and creation date,
 * also kept as a Hijri string, two authority codes and a notification link.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionEnquiryReplyModel
    {
        public List<Reply> ReplyList { get; set; }
        public int TransactionEnquiryId { get; set; }
        public int Status { get; set; }
        public DateTime? CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int ACAuthorityCode { get; set; }
        public int UserAuthorityCode { get; set; }
        public string NotificationUrl { get; set; }
    }
}
