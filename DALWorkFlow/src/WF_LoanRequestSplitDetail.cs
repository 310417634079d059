/*
 * Holds one share of a split loan request, linked by LoanRequestId, with the same percentage,
 * calculation and installment fields that WF_LoanTypeSplit defines per loan type.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanRequestSplitDetail
    {
        public int LoanRequestSplitDetailCode { get; set; }
        public long LoanRequestId { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        public double LoanPercentage { get; set; }
        public int CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int MaxInstallmentsCount { get; set; }
        /// <summary>
        /// InstallmentsCount is nullable, unlike MaxInstallmentsCount, so null stays distinct from
        /// zero here.
        /// </summary>
        public Nullable<int> InstallmentsCount { get; set; }
    }
}
