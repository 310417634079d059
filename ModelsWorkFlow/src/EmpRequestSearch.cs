/*
 * Wraps only a paging request from DALTATOArchitectureBase.Paging for searches.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmpRequestSearch
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
