namespace Models.AdminComm.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EmpTransactionRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EmpTransactionRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.AdminComm.Resources.EmpTransactionRes", typeof(EmpTransactionRes).Assembly);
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
        ///   Looks up a localized string similar to The comment is required..
        /// </summary>
        public static string CommentRequired {
            get {
                return ResourceManager.GetString("CommentRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select at least one attachment or the transaction content..
        /// </summary>
        public static string MsgSelectAtLeastAttachementOrTransactionContent {
            get {
                return ResourceManager.GetString("MsgSelectAtLeastAttachementOrTransactionContent", resourceCulture);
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
    }
}
