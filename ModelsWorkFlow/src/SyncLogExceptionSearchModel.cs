/*
 * Search input for sync log exceptions, carrying only the paging request.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SyncLogExceptionSearchModel
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
