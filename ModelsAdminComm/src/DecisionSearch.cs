/*
 * Filter of decisions: a list of authority ids, an optional byte location code and the paging
 * request.
 */
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.AdminComm
{
    public class DecisionSearch
    {
        public List<int> MyAuthoritiesIdz { get; set; }
        public byte? SrchLocationCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
