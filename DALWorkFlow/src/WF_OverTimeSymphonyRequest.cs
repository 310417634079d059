namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeSymphonyRequest
    {
        public int DepartmentApproval { get; set; } //#lit
        public int OverTimeRequestId { get; set; } //#guess
    }
}
