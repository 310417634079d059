/*
 * Pairs a cost center name with a HirarchyCode for HR financial payment signature changes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FinancialPaymentHrRequestForChangeSignaturesModel
    {
        public string CostCenterName { get; set; }
        public int HirarchyCode { get; set; }
    }
}
