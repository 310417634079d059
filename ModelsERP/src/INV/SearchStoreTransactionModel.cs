/*
 * Search input for store transactions: a PagingRequest, three nullable status flags and a nullable
 * MasterRequestCode.
 */
using System;
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.ERP.INV
{
    public class SearchStoreTransactionModel
    {
        public PagingRequest PagingRequest { get; set; }
        /// <summary>
        /// Each flag is a bool?, so a caller can leave any of them unassigned instead of forcing
        /// true or false.
        /// </summary>
        public bool? SrchPending { get; set; }
        public bool? SrchAccepted { get; set; }
        public bool? SrchRefused { get; set; }
        public int? MasterRequestCode { get; set; }
    }
}
