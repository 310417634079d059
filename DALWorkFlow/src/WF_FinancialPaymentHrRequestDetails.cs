/*
 * One detail row of an HR financial payment request, tying its master request code to a cost
 * center.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentHrRequestDetails
    {
        public int FinancialPaymentHrRequestDetailsId { get; set; }
        public int MasterRequestCode { get; set; }
        public int CostCenterCode { get; set; }
        public virtual WF_CostCenter WF_CostCenter { get; set; }
    }
}
