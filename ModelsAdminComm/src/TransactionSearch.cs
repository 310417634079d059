/*
 * Carries the filters of a transaction search: serial, subject, date bounds, status and external
 * flags. A parallel set of Related filters, an IsForRelated flag, the user's authorities and
 * locations, and the PagingRequest are also held.
 */
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionSearch
    {
        public IEnumerable<int?> MyAuthoritiesIdz { get; set; }
        public int LocationCode { get; set; }
        public int SrchACMode { get; set; }
        public List<int> srchUserLocations { get; set; }
        public long? SrchTransactionSerial { get; set; }
        public long? SrchTransactionSerialRelated { get; set; }
        public string SrchSubject { get; set; }
        public string SrchSubjectRelated { get; set; }
        public DateTime? SrchTransactionDate { get; set; }
        public DateTime? SrchTransactionRelatedDate { get; set; }
        /// <summary>
        /// Each Srch date pairs with a SrchTo date, and both are nullable, so either bound can be
        /// absent.
        /// </summary>
        public DateTime? SrchToTransactionDate { get; set; }
        public DateTime? SrchToTransactionRelatedDate { get; set; }
        public int? SrchTransactionStatusCode { get; set; }
        /// <summary>
        /// Non-nullable, unlike SrchTransactionStatusCode, so it reads 0 rather than null when
        /// unset.
        /// </summary>
        public int SrchTransactionRelatedStatusCode { get; set; }
        public int? SrchIsExternal { get; set; }
        public int? SrchIsExternalRelated { get; set; }
        public bool IsForRelated { get; set; }
        public int UserAuthorityCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
        public List<int?> SrchOnAuthorityPending { get; set; }
        public List<int?> SrchAuthorityCodeList { get; set; }
        public int SrchSecurityUserCode { get; set; }
        public int? TransactionCode { get; set; }
        public bool IsAcAuthority { get; set; }
        /// <summary>
        /// Held as strings, unlike the int? TransactionCode and the int notificationCode.
        /// </summary>
        public string SrchTransactionCode { get; set; }
        public string SrchNotificationCode { get; set; }
        public int notificationCode { get; set; }
    }
}
