namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentHrRequest
    {
        public virtual ICollection<WF_FinancialPaymentHrRequestDetails> WF_FinancialPaymentHrRequestDetails { get; set; } //#guess?collection
        public int HirarchyCode { get; set; } //#guess
    }
}
