/*
 * Carries the criteria for a transaction flow query: a list of user authorities, a location, a
 * search mode, an optional transaction code, a notification code and the PagingRequest that pages
 * the result.
 */
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionFlowSearch
    {
        public List<int?> UserAuthorities { get; set; }
        public int LocationCode { get; set; }
        public int SrchACMode { get; set; }
        public int UserAuthorityCode { get; set; }
        public int? TransactionCode { get; set; }
        public PagingRequest PagingRequest { get; set; }
        public bool IsEdit { get; set; }
        public int NotificationCode { get; set; }
    }
}
