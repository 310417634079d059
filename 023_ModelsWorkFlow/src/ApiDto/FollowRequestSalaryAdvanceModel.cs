using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestSalaryAdvanceModel
    {
        public string SalaryAdvanceAttachment { get; set; }
        public string FileContent { get; set; }
        public string AddReportToAttachement { get; set; }
        public int? FollowRequestCode { get; set; }
    }
}
