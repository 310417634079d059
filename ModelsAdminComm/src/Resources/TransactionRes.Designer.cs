namespace Models.AdminComm.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TransactionRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TransactionRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.AdminComm.Resources.TransactionRes", typeof(TransactionRes).Assembly);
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
        ///   Looks up a localized string similar to Authority.
        /// </summary>
        public static string AuthorityLabel {
            get {
                return ResourceManager.GetString("AuthorityLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The comment is required..
        /// </summary>
        public static string CommentRequired {
            get {
                return ResourceManager.GetString("CommentRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enquiry ceo approv.
        /// </summary>
        public static string EnquiryCEOApprov {
            get {
                return ResourceManager.GetString("EnquiryCEOApprov", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enquiry close.
        /// </summary>
        public static string EnquiryClose {
            get {
                return ResourceManager.GetString("EnquiryClose", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enquiry penalty.
        /// </summary>
        public static string EnquiryPenalty {
            get {
                return ResourceManager.GetString("EnquiryPenalty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enquiry pending.
        /// </summary>
        public static string EnquiryPending {
            get {
                return ResourceManager.GetString("EnquiryPending", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string LocationCodeLabel {
            get {
                return ResourceManager.GetString("LocationCodeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The email could not be sent..
        /// </summary>
        public static string MsgFailedToSentEmail {
            get {
                return ResourceManager.GetString("MsgFailedToSentEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pending on.
        /// </summary>
        public static string MsgPendingOn {
            get {
                return ResourceManager.GetString("MsgPendingOn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The email was sent successfully..
        /// </summary>
        public static string MsgSentEmailSuccessfully {
            get {
                return ResourceManager.GetString("MsgSentEmailSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The transaction could not be closed..
        /// </summary>
        public static string MsgTransactionCloseFailed {
            get {
                return ResourceManager.GetString("MsgTransactionCloseFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The transaction was closed..
        /// </summary>
        public static string MsgTransactionCloseSuccess {
            get {
                return ResourceManager.GetString("MsgTransactionCloseSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The transaction could not be referred..
        /// </summary>
        public static string MsgTransactionReferralFailed {
            get {
                return ResourceManager.GetString("MsgTransactionReferralFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The transaction was referred..
        /// </summary>
        public static string MsgTransactionReferralSuccess {
            get {
                return ResourceManager.GetString("MsgTransactionReferralSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string NoteLabel {
            get {
                return ResourceManager.GetString("NoteLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string PendingLabel {
            get {
                return ResourceManager.GetString("PendingLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Referral date.
        /// </summary>
        public static string ReferralDateLabel {
            get {
                return ResourceManager.GetString("ReferralDateLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction tracking report.
        /// </summary>
        public static string ReportTransactionTracking {
            get {
                return ResourceManager.GetString("ReportTransactionTracking", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        public static string SubjectLabel {
            get {
                return ResourceManager.GetString("SubjectLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction date.
        /// </summary>
        public static string TransactionDateLabel {
            get {
                return ResourceManager.GetString("TransactionDateLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction number.
        /// </summary>
        public static string TransactionEncodeLabel {
            get {
                return ResourceManager.GetString("TransactionEncodeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transaction status.
        /// </summary>
        public static string TransactionStatusLabel {
            get {
                return ResourceManager.GetString("TransactionStatusLabel", resourceCulture);
            }
        }
    }
}
