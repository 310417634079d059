/*
 * Holds the financial payment details of a master request: the cost center, the payment type, and
 * the invoice number and amount.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentRequest
    {
        public int MasterRequestCode { get; set; }
        public virtual WF_CostCenter WF_CostCenter { get; set; }
        public virtual WF_FinancialPaymentType WF_FinancialPaymentType { get; set; }
        public int CostCenterCode { get; set; }
        public int FinancialPaymentTypeCode { get; set; }
        public decimal InvoiceAmount { get; set; }
        public int InvoiceNumber { get; set; }
    }
}
