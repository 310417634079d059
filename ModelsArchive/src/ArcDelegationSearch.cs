/*
 * Adds optional user, delegated-user and delegation date-range filters, all nullable, to the
 * inherited quick search fields.
 */
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System;

namespace Models.Archive
{
    public class ArcDelegationSearch: QuickSearchModel
    {
        public int? SrchUserCode { get; set; }
        public int? SrchDelegatedUserCode { get; set; }
        public DateTime? SrchDelegationDateFrom { get; set; }
        public DateTime? SrchDelegationDateTo { get; set; }
    }
}
