/*
 * One item line of a purchases request: item and unit codes with their names, a decimal quantity,
 * and the owning request's code as an int and as a string.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PurchasesRequestDetailsModel
    {
        public int? ItemCardCode { get; set; }
        public int? ItemUnitCode { get; set; }
        public string ItemName { get; set; }
        public string UnitName { get; set; }
        public decimal Quantity { get; set; }
        public int PurchasesRequestCode { get; set; }
        public string PurchasesRequestCodeNavigation { get; set; }
    }
}
