namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LoanRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LoanRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.LoanRequestRes", typeof(LoanRequestRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel loan failed.
        /// </summary>
        public static string CancelLoanFailed {
            get {
                return ResourceManager.GetString("CancelLoanFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guarantor required.
        /// </summary>
        public static string GuarantorRequired {
            get {
                return ResourceManager.GetString("GuarantorRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan amount label.
        /// </summary>
        public static string LoanAmountLabel {
            get {
                return ResourceManager.GetString("LoanAmountLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan date label.
        /// </summary>
        public static string LoanDateLabel {
            get {
                return ResourceManager.GetString("LoanDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan type label.
        /// </summary>
        public static string LoanTypeLabel {
            get {
                return ResourceManager.GetString("LoanTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month start loan shoud be equal or more than current month.
        /// </summary>
        public static string MonthStartLoanShoudBeEqualOrMoreThanCurrentMonth {
            get {
                return ResourceManager.GetString("MonthStartLoanShoudBeEqualOrMoreThanCurrentMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month to start loan deduct required.
        /// </summary>
        public static string MonthToStartLoanDeductRequired {
            get {
                return ResourceManager.GetString("MonthToStartLoanDeductRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cant repeat this loan.
        /// </summary>
        public static string MsgCantRepeatThisLoan {
            get {
                return ResourceManager.GetString("MsgCantRepeatThisLoan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cant repeat this loan befor date: {0}.
        /// </summary>
        public static string MsgCantRepeatThisLoanBeforDate {
            get {
                return ResourceManager.GetString("MsgCantRepeatThisLoanBeforDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee cant loan in period guarantee.
        /// </summary>
        public static string MsgEmployeeCantLoanInPeriodGuarantee {
            get {
                return ResourceManager.GetString("MsgEmployeeCantLoanInPeriodGuarantee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee have overlapped requests.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee hiring from month count not valid: {0}.
        /// </summary>
        public static string MsgEmployeeHiringFromMonthCountNotValid {
            get {
                return ResourceManager.GetString("MsgEmployeeHiringFromMonthCountNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guarantee employee count year: {0}.
        /// </summary>
        public static string MsgGuaranteeEmployeeCountYear {
            get {
                return ResourceManager.GetString("MsgGuaranteeEmployeeCountYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guarantor hiring from month count not valid: {0}.
        /// </summary>
        public static string MsgGuarantorHiringFromMonthCountNotValid {
            get {
                return ResourceManager.GetString("MsgGuarantorHiringFromMonthCountNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan installments exceed contract end date.
        /// </summary>
        public static string MsgLoanInstallmentsExceedContractEndDate {
            get {
                return ResourceManager.GetString("MsgLoanInstallmentsExceedContractEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan request day not valid: {0}.
        /// </summary>
        public static string MsgLoanRequestDayNotValid {
            get {
                return ResourceManager.GetString("MsgLoanRequestDayNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans annua maximum exceed salary: {0}.
        /// </summary>
        public static string MsgLoansAnnuaMaximumExceedSalary {
            get {
                return ResourceManager.GetString("MsgLoansAnnuaMaximumExceedSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans annual number per year: {0}.
        /// </summary>
        public static string MsgLoansAnnualNumberPerYear {
            get {
                return ResourceManager.GetString("MsgLoansAnnualNumberPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans monthly number per month: {0}.
        /// </summary>
        public static string MsgLoansMonthlyNumberPerMonth {
            get {
                return ResourceManager.GetString("MsgLoansMonthlyNumberPerMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans monthly number per year: {0}.
        /// </summary>
        public static string MsgLoansMonthlyNumberPerYear {
            get {
                return ResourceManager.GetString("MsgLoansMonthlyNumberPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans monthly percentage from salary: {0}.
        /// </summary>
        public static string MsgLoansMonthlyPercentageFromSalary {
            get {
                return ResourceManager.GetString("MsgLoansMonthlyPercentageFromSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans monthly starting from: {0}.
        /// </summary>
        public static string MsgLoansMonthlyStartingFrom {
            get {
                return ResourceManager.GetString("MsgLoansMonthlyStartingFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loans overtake annua maximum exceed salary.
        /// </summary>
        public static string MsgLoansOvertakeAnnuaMaximumExceedSalary {
            get {
                return ResourceManager.GetString("MsgLoansOvertakeAnnuaMaximumExceedSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number for installments count: {0}.
        /// </summary>
        public static string MsgNumberForInstallmentsCount {
            get {
                return ResourceManager.GetString("MsgNumberForInstallmentsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overtake loans monthly percentage from salary.
        /// </summary>
        public static string MsgOvertakeLoansMonthlyPercentageFromSalary {
            get {
                return ResourceManager.GetString("MsgOvertakeLoansMonthlyPercentageFromSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Msgloans annua number of installments: {0}.
        /// </summary>
        public static string MsgloansAnnuaNumberOfInstallments {
            get {
                return ResourceManager.GetString("MsgloansAnnuaNumberOfInstallments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of installment label.
        /// </summary>
        public static string NumberOfInstallmentLabel {
            get {
                return ResourceManager.GetString("NumberOfInstallmentLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request date label.
        /// </summary>
        public static string RequestDateLabel {
            get {
                return ResourceManager.GetString("RequestDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track approval label.
        /// </summary>
        public static string TrackApprovalLabel {
            get {
                return ResourceManager.GetString("TrackApprovalLabel", resourceCulture);
            }
        }
    }
}
