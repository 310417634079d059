namespace Models.NotificationService.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EmailPaySlipRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EmailPaySlipRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.NotificationService.Resources.EmailPaySlipRes", typeof(EmailPaySlipRes).Assembly);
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
        ///   Looks up a localized string similar to A payslip mailing for this month already covers some of these employees.
        /// </summary>
        public static string MsgPaySlipDuplicated {
            get {
                return ResourceManager.GetString("MsgPaySlipDuplicated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A vacation balance mailing for this period already exists.
        /// </summary>
        public static string MsgVactionDueDuplicated {
            get {
                return ResourceManager.GetString("MsgVactionDueDuplicated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not sent.
        /// </summary>
        public static string NotSentLabel {
            get {
                return ResourceManager.GetString("NotSentLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The payslips are being sent.
        /// </summary>
        public static string SendSuccess {
            get {
                return ResourceManager.GetString("SendSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The vacation balances are being sent.
        /// </summary>
        public static string SendVacationDueSuccess {
            get {
                return ResourceManager.GetString("SendVacationDueSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sent.
        /// </summary>
        public static string SentLabel {
            get {
                return ResourceManager.GetString("SentLabel", resourceCulture);
            }
        }
    }
}
