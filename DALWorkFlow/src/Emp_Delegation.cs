/*
 * Records a delegation with an optional employee, delegator and date range, a RowStatusCode and
 * its detail rows.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Emp_Delegation
    {
        public int DelegationId { get; set; }
        public Emp_Delegation()
        {
            // The detail set starts empty rather than null, so a new delegation can be filled or
            // enumerated at once.
            this.Emp_DelegationDetail = new HashSet<Emp_DelegationDetail>();
        }

        public Nullable<int> EmployeeId { get; set; }
        public int RowStatusCode { get; set; }
        public Nullable<System.DateTime> FromDate { get; set; }
        public Nullable<System.DateTime> ToDate { get; set; }
        public Nullable<int> DelegatorId { get; set; }
        public virtual ICollection<Emp_DelegationDetail> Emp_DelegationDetail { get; set; }
    }
}
