namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentHrRequestDetails
    {
        public virtual WF_CostCenter WF_CostCenter { get; set; }
    }
}
