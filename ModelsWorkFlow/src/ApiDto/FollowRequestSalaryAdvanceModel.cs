/*
 * Carries a salary advance attachment with its bytes, the follow request code and a flag for
 * adding the report to the attachment.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestSalaryAdvanceModel
    {
        public string SalaryAdvanceAttachment { get; set; }
        public byte[] FileContent { get; set; }
        public bool AddReportToAttachement { get; set; }
        public int? FollowRequestCode { get; set; }
    }
}
