/*
 * How a loan type is split into installments, by percentage and a maximum installment count.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class LoanTypeSplitModel
    {
        /// <summary>
        /// CalculateNumber and IsInstallment are independent inputs; nothing here computes one from
        /// the other.
        /// </summary>
        public int CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int InstallmentCode { get; set; }
        public double LoanPercentage { get; set; }
        public int MaxInstallmentsCount { get; set; }
    }
}
