/*
 * Holds the HR part of a financial payment request under its master request code. It carries a
 * HirarchyCode value and a set of detail rows listing cost centers.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentHrRequest
    {
        public int MasterRequestCode { get; set; }
        public WF_FinancialPaymentHrRequest()
        {
            // Details start empty, so cost center rows can be added without a null check.
            this.WF_FinancialPaymentHrRequestDetails = new HashSet<WF_FinancialPaymentHrRequestDetails>();
        }

        public virtual ICollection<WF_FinancialPaymentHrRequestDetails> WF_FinancialPaymentHrRequestDetails { get; set; }
        public int HirarchyCode { get; set; }
    }
}
