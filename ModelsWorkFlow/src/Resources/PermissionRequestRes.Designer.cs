namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PermissionRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PermissionRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.PermissionRequestRes", typeof(PermissionRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Cancel permission failed.
        /// </summary>
        public static string CancelPermissionFailed {
            get {
                return ResourceManager.GetString("CancelPermissionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee dont havetrack: {0}.
        /// </summary>
        public static string MsgEmployeeDontHavetrack {
            get {
                return ResourceManager.GetString("MsgEmployeeDontHavetrack", resourceCulture);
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
        ///   Looks up a localized string similar to Employee not have permission balance in this month.
        /// </summary>
        public static string MsgEmployeeNotHavePermissionBalanceInThisMonth {
            get {
                return ResourceManager.GetString("MsgEmployeeNotHavePermissionBalanceInThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Have conflict with vacation.
        /// </summary>
        public static string MsgHaveConflictWithVacation {
            get {
                return ResourceManager.GetString("MsgHaveConflictWithVacation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hiring from months not valid: {0}.
        /// </summary>
        public static string MsgHiringFromMonthsNotValid {
            get {
                return ResourceManager.GetString("MsgHiringFromMonthsNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max minutes for permission request: {0}.
        /// </summary>
        public static string MsgMaxMinutesForPermissionRequest {
            get {
                return ResourceManager.GetString("MsgMaxMinutesForPermissionRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max permission requests per day.
        /// </summary>
        public static string MsgMaxPermissionRequestsPerDay {
            get {
                return ResourceManager.GetString("MsgMaxPermissionRequestsPerDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max permission requests per month.
        /// </summary>
        public static string MsgMaxPermissionRequestsPerMonth {
            get {
                return ResourceManager.GetString("MsgMaxPermissionRequestsPerMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min minutes for permission request: {0}.
        /// </summary>
        public static string MsgMinMinutesForPermissionRequest {
            get {
                return ResourceManager.GetString("MsgMinMinutesForPermissionRequest", resourceCulture);
            }
        }
    }
}
