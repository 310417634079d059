/*
 * A purchases request: its shipment date, cost center, a display string, its master request and
 * its item lines.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PurchasesRequestModel
    {
        public DateTime ShipmentDate { get; set; }
        public int CostCenterCode { get; set; }
        public string DisplayForList { get; set; }
        public MasterRequestsModel MasterRequestCodeNavigation { get; set; }
        /// <summary>
        /// Starts as an empty list, so lines can be added or iterated without a null check.
        /// </summary>
        public List<PurchasesRequestDetailsModel> PurchasesRequestDetailNavigations { get; set; } = new List<PurchasesRequestDetailsModel>();
    }
}
