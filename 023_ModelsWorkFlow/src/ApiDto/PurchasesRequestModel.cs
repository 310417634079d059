using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PurchasesRequestModel
    {
        public DateTime ShipmentDate { get; set; }
    }
}
