/*
 * Wraps a single PagingRequest for a stock-taking search; it starts null.
 */
using System;
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.ERP.INV
{
    public class SearchStockTakingModel
    {
        public PagingRequest PagingRequest { get; set; }
    }
}
