/*
 * Describes one split line of a loan: its year and period, a percentage and discount value, a
 * calculation number, an installment flag, and a maximum and optional installment count.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestSplitDetailModel
    {
        public int? LoanRequestSplitDetailCode { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        public double LoanPercentage { get; set; }
        public double DiscountValue { get; set; }
        public int CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int MaxInstallmentsCount { get; set; }
        public int? InstallmentsCount { get; set; }
    }
}
