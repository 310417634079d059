namespace Models.ERP.Resources.GL {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class JournalHeaderRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal JournalHeaderRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ERP.Resources.GL.JournalHeaderRes", typeof(JournalHeaderRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActualNumberLabel {
            get {
                return ResourceManager.GetString("ActualNumberLabel", resourceCulture);
            }
        }
        
        public static string ActualNumberMaxLength {
            get {
                return ResourceManager.GetString("ActualNumberMaxLength", resourceCulture);
            }
        }
        
        public static string ApprovedTransfered {
            get {
                return ResourceManager.GetString("ApprovedTransfered", resourceCulture);
            }
        }
        
        public static string CostCenterChartCode1Label {
            get {
                return ResourceManager.GetString("CostCenterChartCode1Label", resourceCulture);
            }
        }
        
        public static string CostCenterChartCode1Required {
            get {
                return ResourceManager.GetString("CostCenterChartCode1Required", resourceCulture);
            }
        }
        
        public static string CostCenterChartCode2Label {
            get {
                return ResourceManager.GetString("CostCenterChartCode2Label", resourceCulture);
            }
        }
        
        public static string CostCenterChartCode3Label {
            get {
                return ResourceManager.GetString("CostCenterChartCode3Label", resourceCulture);
            }
        }
        
        public static string CreditLabel {
            get {
                return ResourceManager.GetString("CreditLabel", resourceCulture);
            }
        }
        
        public static string CreditRange {
            get {
                return ResourceManager.GetString("CreditRange", resourceCulture);
            }
        }
        
        public static string CreditRequired {
            get {
                return ResourceManager.GetString("CreditRequired", resourceCulture);
            }
        }
        
        public static string DebitLabel {
            get {
                return ResourceManager.GetString("DebitLabel", resourceCulture);
            }
        }
        
        public static string DebitRange {
            get {
                return ResourceManager.GetString("DebitRange", resourceCulture);
            }
        }
        
        public static string DebitRequired {
            get {
                return ResourceManager.GetString("DebitRequired", resourceCulture);
            }
        }
        
        public static string DraftStatus {
            get {
                return ResourceManager.GetString("DraftStatus", resourceCulture);
            }
        }
        
        public static string DuplicateTheRow {
            get {
                return ResourceManager.GetString("DuplicateTheRow", resourceCulture);
            }
        }
        
        public static string EqCreditLabel {
            get {
                return ResourceManager.GetString("EqCreditLabel", resourceCulture);
            }
        }
        
        public static string EqDebitLabel {
            get {
                return ResourceManager.GetString("EqDebitLabel", resourceCulture);
            }
        }
        
        public static string EqTotalCreditLabel {
            get {
                return ResourceManager.GetString("EqTotalCreditLabel", resourceCulture);
            }
        }
        
        public static string EqTotalDebitLabel {
            get {
                return ResourceManager.GetString("EqTotalDebitLabel", resourceCulture);
            }
        }
        
        public static string FinancialBranchCodeLabel {
            get {
                return ResourceManager.GetString("FinancialBranchCodeLabel", resourceCulture);
            }
        }
        
        public static string FinancialBranchCodeRequired {
            get {
                return ResourceManager.GetString("FinancialBranchCodeRequired", resourceCulture);
            }
        }
        
        public static string JournalArabicDescriptionLabel {
            get {
                return ResourceManager.GetString("JournalArabicDescriptionLabel", resourceCulture);
            }
        }
        
        public static string JournalDateLabel {
            get {
                return ResourceManager.GetString("JournalDateLabel", resourceCulture);
            }
        }
        
        public static string JournalDateRequired {
            get {
                return ResourceManager.GetString("JournalDateRequired", resourceCulture);
            }
        }
        
        public static string JournalDescriptionLabel {
            get {
                return ResourceManager.GetString("JournalDescriptionLabel", resourceCulture);
            }
        }
        
        public static string JournalHeaderSerialLabel {
            get {
                return ResourceManager.GetString("JournalHeaderSerialLabel", resourceCulture);
            }
        }
        
        public static string JournalStatus {
            get {
                return ResourceManager.GetString("JournalStatus", resourceCulture);
            }
        }
        
        public static string JournalStatusCancel {
            get {
                return ResourceManager.GetString("JournalStatusCancel", resourceCulture);
            }
        }
        
        public static string JournalStatusPending {
            get {
                return ResourceManager.GetString("JournalStatusPending", resourceCulture);
            }
        }
        
        public static string JournalTypeRequired {
            get {
                return ResourceManager.GetString("JournalTypeRequired", resourceCulture);
            }
        }
        
        public static string LineNumberLabel {
            get {
                return ResourceManager.GetString("LineNumberLabel", resourceCulture);
            }
        }
        
        public static string MsgCreditSumMustDebitSum {
            get {
                return ResourceManager.GetString("MsgCreditSumMustDebitSum", resourceCulture);
            }
        }
        
        public static string MsgEqCreditSumMustEqDebitSum {
            get {
                return ResourceManager.GetString("MsgEqCreditSumMustEqDebitSum", resourceCulture);
            }
        }
        
        public static string MsgIncorrectJournal {
            get {
                return ResourceManager.GetString("MsgIncorrectJournal", resourceCulture);
            }
        }
        
        public static string MsgJournalUnbalanced {
            get {
                return ResourceManager.GetString("MsgJournalUnbalanced", resourceCulture);
            }
        }
        
        public static string RepeatJournal {
            get {
                return ResourceManager.GetString("RepeatJournal", resourceCulture);
            }
        }
        
        public static string ReverseJournal {
            get {
                return ResourceManager.GetString("ReverseJournal", resourceCulture);
            }
        }
        
        public static string SaveAndPostingLabel {
            get {
                return ResourceManager.GetString("SaveAndPostingLabel", resourceCulture);
            }
        }
        
        public static string SaveAsDraft {
            get {
                return ResourceManager.GetString("SaveAsDraft", resourceCulture);
            }
        }
        
        public static string ToFinancialBranchCodeRequired {
            get {
                return ResourceManager.GetString("ToFinancialBranchCodeRequired", resourceCulture);
            }
        }
    }
}
