namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class LeaveTransaction
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int EmployeeCode { get; set; } //#guess
    }
}
