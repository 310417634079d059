/*
 * Input for saving enquiry replies: the replies, the enquiry id, a status and whether the CEO path
 * applies.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransEnquiryReplyPrepareSaveModel
    {
        public List<Reply> ReplyList { get; set; }
        public int TransactionEnquiryId { get; set; }
        public int Status { get; set; }
        public bool IsCEO { get; set; }
    }
}
