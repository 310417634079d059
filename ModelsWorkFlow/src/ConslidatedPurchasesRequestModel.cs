using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A consolidated purchases request: the shipment date and the item lines gathered from the purchase requests.
    /// </summary>
    public class ConslidatedPurchasesRequestModel
    {
        public int ConslidatedPurchasesRequestCode { get; set; }
        public DateTime? ShipmentDate { get; set; }
        public List<ConslidatedPurchasesRequestDetailModel> ConslidatedPurchasesRequestDetailNavigations { get; set; } = new List<ConslidatedPurchasesRequestDetailModel>();
    }
}
