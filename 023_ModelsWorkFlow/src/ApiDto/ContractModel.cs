using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ContractModel
    {
        public int ContractCode { get; set; }
        public byte Period { get; set; }
        public string ProjectContracts { get; set; }
        public string Serial { get; set; }
    }
}
