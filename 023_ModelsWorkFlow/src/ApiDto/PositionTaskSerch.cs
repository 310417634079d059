using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PositionTaskSerch
    {
        public string PagingRequest { get; set; }
    }
}
