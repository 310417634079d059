using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestSplitDetailModel
    {
        public int? LoanRequestSplitDetailCode { get; set; }
        public int PYear { get; set; }
        public byte Period { get; set; }
        public decimal LoanPercentage { get; set; }
        public decimal DiscountValue { get; set; }
        public byte CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int MaxInstallmentsCount { get; set; }
        public int? InstallmentsCount { get; set; }
    }
}
