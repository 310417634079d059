namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CompensationRequestForADayOfRestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CompensationRequestForADayOfRestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.CompensationRequestForADayOfRestRes", typeof(CompensationRequestForADayOfRestRes).Assembly);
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
        ///   Looks up a localized string similar to Cancel compensation request failed.
        /// </summary>
        public static string CancelCompensationRequestFailed {
            get {
                return ResourceManager.GetString("CancelCompensationRequestFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment label.
        /// </summary>
        public static string CommentLabel {
            get {
                return ResourceManager.GetString("CommentLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation date label.
        /// </summary>
        public static string CompensationDateLabel {
            get {
                return ResourceManager.GetString("CompensationDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation type label.
        /// </summary>
        public static string CompensationTypeLabel {
            get {
                return ResourceManager.GetString("CompensationTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depend on label.
        /// </summary>
        public static string DependOnLabel {
            get {
                return ResourceManager.GetString("DependOnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation day after factor validation.
        /// </summary>
        public static string MsgCompensationDayAfterFactorValidation {
            get {
                return ResourceManager.GetString("MsgCompensationDayAfterFactorValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation request date not day off.
        /// </summary>
        public static string MsgCompensationRequestDateNotDayOff {
            get {
                return ResourceManager.GetString("MsgCompensationRequestDateNotDayOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emp dont have attendance in this day.
        /// </summary>
        public static string MsgEmpDontHaveAttendanceInThisDay {
            get {
                return ResourceManager.GetString("MsgEmpDontHaveAttendanceInThisDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emp dont have mission permission request.
        /// </summary>
        public static string MsgEmpDontHaveMissionPermissionRequest {
            get {
                return ResourceManager.GetString("MsgEmpDontHaveMissionPermissionRequest", resourceCulture);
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
    }
}
