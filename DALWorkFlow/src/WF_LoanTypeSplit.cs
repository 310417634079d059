/*
 * Defines one share of a split loan type, linked by LoanTypeCode. WF_LoanRequestSplitDetail
 * repeats these fields for each request and adds PYear, Period and InstallmentsCount.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanTypeSplit
    {
        public int LoanTypeSplitId { get; set; }
        public int LoanTypeCode { get; set; }
        public double LoanPercentage { get; set; }
        public int CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int MaxInstallmentsCount { get; set; }
    }
}
