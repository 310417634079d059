/*
 * Holds a cost center's code, two names, FinancailPaymentRealated value and audit fields; the code
 * and all four audit fields are nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class WFCostCenterModel
    {
        public int? CostCenterCode { get; set; }
        public int FinancailPaymentRealated { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
