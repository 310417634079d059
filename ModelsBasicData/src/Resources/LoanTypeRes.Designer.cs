namespace Models.BasicData.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LoanTypeRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LoanTypeRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.BasicData.Resources.LoanTypeRes", typeof(LoanTypeRes).Assembly);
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
        ///   Looks up a localized string similar to Annual loan.
        /// </summary>
        public static string AnnualLoanLabel {
            get {
                return ResourceManager.GetString("AnnualLoanLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default loan.
        /// </summary>
        public static string DefaultLoanLabel {
            get {
                return ResourceManager.GetString("DefaultLoanLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monthly loan.
        /// </summary>
        public static string MonthlyLoanLabel {
            get {
                return ResourceManager.GetString("MonthlyLoanLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With installment.
        /// </summary>
        public static string MsgWithInstallment {
            get {
                return ResourceManager.GetString("MsgWithInstallment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With out installment.
        /// </summary>
        public static string MsgWithOutInstallment {
            get {
                return ResourceManager.GetString("MsgWithOutInstallment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat loan month.
        /// </summary>
        public static string RepeatLoanMonthLabel {
            get {
                return ResourceManager.GetString("RepeatLoanMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat loan service period.
        /// </summary>
        public static string RepeatLoanServicePeriodLabel {
            get {
                return ResourceManager.GetString("RepeatLoanServicePeriodLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat loan year.
        /// </summary>
        public static string RepeatLoanYearLabel {
            get {
                return ResourceManager.GetString("RepeatLoanYearLabel", resourceCulture);
            }
        }
    }
}
