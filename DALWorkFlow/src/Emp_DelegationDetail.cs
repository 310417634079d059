/*
 * One delegation detail row, tying a delegation type id to a delegation by DelegationId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Emp_DelegationDetail
    {
        public int DelegationDetailId { get; set; }
        public int DelegationId { get; set; }
        public int DelegationTypeId { get; set; }
    }
}
