/*
 * Entity row for a delegation that pairs UserCode with DelegatorUserCode over a FromDate to ToDate
 * range; the creation audit fields are required, and the modification fields are nullable.
 */
namespace DAL.Archive
{
    using System;

    public partial class Arc_Delegation
    {
        public int DelegationId { get; set; }
        public int UserCode { get; set; }
        public int DelegatorUserCode { get; set; }
        public System.DateTime FromDate { get; set; }
        public System.DateTime ToDate { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
    }
}
