/*
 * Search request for budget actual costs; it carries only the paging of the result list.
 */
using System;
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.Budget
{
    public class SearchBudgetActualCost
    {
        public PagingRequest PagingRequest { get; set; }
    }
}
