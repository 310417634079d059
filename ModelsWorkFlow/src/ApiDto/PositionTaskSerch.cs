/*
 * Wraps only a PagingRequest, so this search sends paging and nothing else.
 */
using System;
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.WorkFlow.ApiDto
{
    public class PositionTaskSerch
    {
        public PagingRequest PagingRequest { get; set; }
    }
}
