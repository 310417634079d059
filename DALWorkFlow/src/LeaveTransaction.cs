/*
 * Records a leave transaction for one employee, with from and to dates that may each be null.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class LeaveTransaction
    {
        public int LeaveTransactionCode { get; set; }
        public Nullable<System.DateTime> FromDate { get; set; }
        public Nullable<System.DateTime> ToDate { get; set; }
        public int EmployeeCode { get; set; }
    }
}
