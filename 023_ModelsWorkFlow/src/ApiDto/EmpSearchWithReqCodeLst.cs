using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmpSearchWithReqCodeLst
    {
        public string EmpSearch { get; set; }
        public string RequestTypes { get; set; }
    }
}
