/*
 * Holds one loan type's rules. These are flags for attachments, date editing, guarantors and
 * contract end, plus optional month counts, per-month and per-year limits, salary percentages and
 * repeat settings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanTypeDetialsModel
    {
        public bool IsAttachmentRequired { get; set; }
        public bool CanEditLoanDate { get; set; }
        public bool DisplayMonthToStartLoanDeduct { get; set; }
        public bool HasGuarantor { get; set; }
        /// <summary>
        /// SalaryItems is a single string while SalaryItemsList holds ints, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public string SalaryItems { get; set; }
        public bool GuarantorApprovalRequired { get; set; }
        public bool NoLoanDuringGuaranteeEmployee { get; set; }
        public bool LoanInstallmentsExceedEmployeeContractEnd { get; set; }
        public int? HiringFromMonthCount { get; set; }
        public int? HiringGuarantorFromMonthCount { get; set; }
        public int? LoanDependOnCode { get; set; }
        public int? LoanMonthlyStartingFrom { get; set; }
        public int? LoanMonthlyNumberPerMonth { get; set; }
        public int? MaxLoanMonthlyNumberPerYear { get; set; }
        public int? MaxNumberForInstallmentsCount { get; set; }
        public int? LoanMonthlyPercentageFromSalary { get; set; }
        public int? LoanAnnualNumberPerYear { get; set; }
        public int? LoanAnnuaNumberInstallments { get; set; }
        public int? LoansAnnuaMaximumExceedSalary { get; set; }
        /// <summary>
        /// LoansAnnuaMaximumExceedAmount is the only decimal limit; the other limits are nullable
        /// ints and stay null when not set.
        /// </summary>
        public decimal? LoansAnnuaMaximumExceedAmount { get; set; }
        public int? LoanPercentFromSalaryTypeCode { get; set; }
        public int? MaximumLoanpercent { get; set; }
        public int? GuaranteeEmployeeCountYear { get; set; }
        public int? RepeatLoan { get; set; }
        public int? RepeatNumber { get; set; }
        public List<int> SalaryItemsList { get; set; }
    }
}
