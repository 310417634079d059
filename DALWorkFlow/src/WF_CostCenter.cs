/*
 * Lookup entry for a cost center, with its names and an integer field relating it to financial
 * payments.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CostCenter
    {
        public int CostCenterCode { get; set; }
        public int FinancailPaymentRealated { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
