namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeSymphonyRequest
    {
        public int DepartmentApproval { get; set; }
        public int OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public int OvertimeTypeCode { get; set; }
    }
}
