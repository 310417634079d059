using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmpRequestSearch
    {
        public string PagingRequest { get; set; }
    }
}
