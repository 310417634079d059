/*
 * Task search criteria; it holds only the PagingRequest that chooses the page.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TaskSearchModel
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
