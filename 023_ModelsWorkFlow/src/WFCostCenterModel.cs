using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class WFCostCenterModel
    {
        public int CostCenterCode { get; set; }
    }
}
