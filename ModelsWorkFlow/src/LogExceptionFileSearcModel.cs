/*
 * Carries only a PagingRequest, which is its sole search input.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LogExceptionFileSearcModel
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
