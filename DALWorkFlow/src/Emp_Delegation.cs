namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Emp_Delegation
    {
        public int? EmployeeId { get; set; }
        public int RowStatusCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? DelegatorId { get; set; }
        public virtual ICollection<Emp_DelegationDetail> Emp_DelegationDetail { get; set; } //#guess?collection
    }
}
