namespace Models.AdminComm.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ReportInExelHederRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ReportInExelHederRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.AdminComm.Resources.ReportInExelHederRes", typeof(ReportInExelHederRes).Assembly);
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
        ///   Looks up a localized string similar to Average.
        /// </summary>
        public static string AVG {
            get {
                return ResourceManager.GetString("AVG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authority.
        /// </summary>
        public static string AuthorityName {
            get {
                return ResourceManager.GetString("AuthorityName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Closed.
        /// </summary>
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to For the year.
        /// </summary>
        public static string ForYear {
            get {
                return ResourceManager.GetString("ForYear", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incoming finished.
        /// </summary>
        public static string InTransactionFinished {
            get {
                return ResourceManager.GetString("InTransactionFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incoming pending.
        /// </summary>
        public static string InTransactionPending {
            get {
                return ResourceManager.GetString("InTransactionPending", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incoming transactions.
        /// </summary>
        public static string IncomingTransaction {
            get {
                return ResourceManager.GetString("IncomingTransaction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operational.
        /// </summary>
        public static string Operational {
            get {
                return ResourceManager.GetString("Operational", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outgoing finished.
        /// </summary>
        public static string OutTransactionFinished {
            get {
                return ResourceManager.GetString("OutTransactionFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outgoing pending.
        /// </summary>
        public static string OutTransactionPending {
            get {
                return ResourceManager.GetString("OutTransactionPending", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outgoing transactions.
        /// </summary>
        public static string OutgoingTransaction {
            get {
                return ResourceManager.GetString("OutgoingTransaction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction statistics by authority.
        /// </summary>
        public static string TransactionAuthoritiesStatistics {
            get {
                return ResourceManager.GetString("TransactionAuthoritiesStatistics", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction statistics by authority and month.
        /// </summary>
        public static string TransactionAuthoritiesStatisticsByMonth {
            get {
                return ResourceManager.GetString("TransactionAuthoritiesStatisticsByMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quarterly transaction statistics by authority.
        /// </summary>
        public static string TransactionAuthoritiesStatisticsQuarterly {
            get {
                return ResourceManager.GetString("TransactionAuthoritiesStatisticsQuarterly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transactions average.
        /// </summary>
        public static string TransactionsAverage {
            get {
                return ResourceManager.GetString("TransactionsAverage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finished transactions (%).
        /// </summary>
        public static string TransactionsFinishedPercentage {
            get {
                return ResourceManager.GetString("TransactionsFinishedPercentage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string from {
            get {
                return ResourceManager.GetString("from", resourceCulture);
            }
        }
    }
}
