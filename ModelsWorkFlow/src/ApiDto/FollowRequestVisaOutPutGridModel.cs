/*
 * Holds a grid row of a follow request with its visa, air ticket and salary advance attachments
 * and serials. It is declared separately from FollowRequestOutPutGridModel, although the two have
 * the same fields.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestVisaOutPutGridModel
    {
        public int? FollowRequestCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string VisaAttachment { get; set; }
        public int? VisaSerial { get; set; }
        public string AirTicketAttachment { get; set; }
        public int? AirTicketSerial { get; set; }
        public string SalaryAdvanceAttachment { get; set; }
        public int? DepartmentApproval { get; set; }
    }
}
