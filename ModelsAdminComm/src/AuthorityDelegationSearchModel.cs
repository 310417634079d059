/*
 * Search filter for delegations: optional authority and delegator authority codes, an optional
 * date range, a list of authority ids and the paging request.
 */
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class AuthorityDelegationSearchModel
    {
        public int? SrcAuthority { get; set; }
        public int? SrcDelegatorAuthority { get; set; }
        public DateTime? SrcFromDate { get; set; }
        public DateTime? SrcToDate { get; set; }
        public List<int> AuthoritiesIdzList { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
