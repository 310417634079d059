namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class FingerPrintRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FingerPrintRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.FingerPrintRequestRes", typeof(FingerPrintRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Direct in.
        /// </summary>
        public static string DirectIN {
            get {
                return ResourceManager.GetString("DirectIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct out.
        /// </summary>
        public static string DirectOut {
            get {
                return ResourceManager.GetString("DirectOut", resourceCulture);
            }
        }
        public static string MsgFingerPrintRequestNotAvailable {
            get {
                return ResourceManager.GetString("MsgFingerPrintRequestNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee already has a finger print request at this time.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A finger print request cannot be added in a closed month.
        /// </summary>
        public static string CanNotAddFingerPrintInClosingMonth {
            get {
                return ResourceManager.GetString("CanNotAddFingerPrintInClosingMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The finger print requests of a day cannot be more than {0}.
        /// </summary>
        public static string MsgFingerPrintRequestMaxNumberPeDay {
            get {
                return ResourceManager.GetString("MsgFingerPrintRequestMaxNumberPeDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The finger print requests of this period have reached the maximum number.
        /// </summary>
        public static string MsgFingerPrintRequestMaxNumber {
            get {
                return ResourceManager.GetString("MsgFingerPrintRequestMaxNumber", resourceCulture);
            }
        }
    }
}
