namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentRequest
    {
        public virtual WF_CostCenter WF_CostCenter { get; set; } //#guess?object
        public virtual WF_FinancialPaymentType WF_FinancialPaymentType { get; set; } //#guess?object
        public int CostCenterCode { get; set; } //#guess
        public int FinancialPaymentTypeCode { get; set; } //#guess
        public decimal InvoiceAmount { get; set; } //#guess
        public int InvoiceNumber { get; set; } //#guess
    }
}
