namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResignationRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResignationRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.ResignationRequestRes", typeof(ResignationRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Cancel resignation failed.
        /// </summary>
        public static string CancelResignationFailed {
            get {
                return ResourceManager.GetString("CancelResignationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel resignation success.
        /// </summary>
        public static string CancelResignationSuccess {
            get {
                return ResourceManager.GetString("CancelResignationSuccess", resourceCulture);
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
        ///   Looks up a localized string similar to Employee have resignation requests.
        /// </summary>
        public static string MsgEmployeeHaveResignationRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveResignationRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not vaild save disclaimer signature: {0}.
        /// </summary>
        public static string MsgNotVaildSaveDisclaimerSignature {
            get {
                return ResourceManager.GetString("MsgNotVaildSaveDisclaimerSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resignation date should be befor days: {0}.
        /// </summary>
        public static string MsgResignationDateShouldBeBeforDays {
            get {
                return ResourceManager.GetString("MsgResignationDateShouldBeBeforDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please review or change the manager before saving msg.
        /// </summary>
        public static string PleaseReviewOrChangeTheManagerBeforeSavingMsg {
            get {
                return ResourceManager.GetString("PleaseReviewOrChangeTheManagerBeforeSavingMsg", resourceCulture);
            }
        }
    }
}
