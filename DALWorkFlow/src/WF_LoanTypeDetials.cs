/*
 * Holds the rule settings for one loan type, matched by LoanTypeCode. These are flags for
 * attachments, guarantors and date editing, plus optional numeric limits on hiring months, loan
 * counts, installments and salary-based caps.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanTypeDetials
    {
        public int LoanTypeDetialsId { get; set; }
        public int LoanTypeCode { get; set; }
        public bool IsAttachmentRequired { get; set; }
        /// <summary>
        /// SalaryItems is a single string, so any list of items is kept in one text value whose
        /// format is not fixed here.
        /// </summary>
        public string SalaryItems { get; set; }
        public bool CanEditLoanDate { get; set; }
        public bool DisplayMonthToStartLoanDeduct { get; set; }
        public bool HasGuarantor { get; set; }
        public bool GuarantorApprovalRequired { get; set; }
        public bool NoLoanDuringGuaranteeEmployee { get; set; }
        public bool LoanInstallmentsExceedEmployeeContractEnd { get; set; }
        /// <summary>
        /// Every limit from here down is nullable, so null stays distinct from zero, and code that
        /// reads these values must handle the missing case before comparing.
        /// </summary>
        public Nullable<int> HiringFromMonthCount { get; set; }
        public Nullable<int> HiringGuarantorFromMonthCount { get; set; }
        public Nullable<int> LoanDependOnCode { get; set; }
        public Nullable<int> LoanMonthlyStartingFrom { get; set; }
        public Nullable<int> LoanMonthlyNumberPerMonth { get; set; }
        public Nullable<int> MaxLoanMonthlyNumberPerYear { get; set; }
        public Nullable<int> MaxNumberForInstallmentsCount { get; set; }
        public Nullable<int> LoanMonthlyPercentageFromSalary { get; set; }
        public Nullable<int> LoanAnnualNumberPerYear { get; set; }
        public Nullable<int> LoanAnnuaNumberInstallments { get; set; }
        public Nullable<int> LoansAnnuaMaximumExceedSalary { get; set; }
        /// <summary>
        /// This limit is decimal, the only non-integer value among them.
        /// </summary>
        public Nullable<decimal> LoansAnnuaMaximumExceedAmount { get; set; }
        public Nullable<int> LoanPercentFromSalaryTypeCode { get; set; }
        public Nullable<int> MaximumLoanpercent { get; set; }
        public Nullable<int> GuaranteeEmployeeCountYear { get; set; }
        public Nullable<int> RepeatLoan { get; set; }
        public Nullable<int> RepeatNumber { get; set; }
    }
}
