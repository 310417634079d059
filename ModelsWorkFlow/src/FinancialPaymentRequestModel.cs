/*
 * Holds the financial payment part of a master request: the cost center and the payment type, each
 * as code and name, plus the invoice amount and number.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FinancialPaymentRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int CostCenterCode { get; set; }
        public string CostCenterName { get; set; }
        public int FinancialPaymentTypeCode { get; set; }
        public string FinancialPaymentTypeName { get; set; }
        public decimal InvoiceAmount { get; set; }
        /// <summary>
        /// InvoiceNumber is an int, so it cannot hold letters or leading zeros.
        /// </summary>
        public int InvoiceNumber { get; set; }
    }
}
