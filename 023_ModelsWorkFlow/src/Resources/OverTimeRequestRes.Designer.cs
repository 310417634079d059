namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OverTimeRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OverTimeRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.OverTimeRequestRes", typeof(OverTimeRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Depend on attendance.
        /// </summary>
        public static string DependOnAttendanceLabel {
            get {
                return ResourceManager.GetString("DependOnAttendanceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depend on missionpermission.
        /// </summary>
        public static string DependOnMissionpermissionLabel {
            get {
                return ResourceManager.GetString("DependOnMissionpermissionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depend on vacation time.
        /// </summary>
        public static string DependOnVacationTimeLabel {
            get {
                return ResourceManager.GetString("DependOnVacationTimeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is casual.
        /// </summary>
        public static string IsCasualLabel {
            get {
                return ResourceManager.GetString("IsCasualLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is hotel.
        /// </summary>
        public static string IsHotelLabel {
            get {
                return ResourceManager.GetString("IsHotelLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling the overtime request failed.
        /// </summary>
        public static string CancelOverTimeFailed {
            get {
                return ResourceManager.GetString("CancelOverTimeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has another overtime request at the same time.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequestsTime {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequestsTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has reached the number of overtime requests allowed a day.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee {0} already has an overtime request on that day.
        /// </summary>
        public static string EmployeeHasRequestSameDay {
            get {
                return ResourceManager.GetString("EmployeeHasRequestSameDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime request has no final approval track.
        /// </summary>
        public static string MsgOverTimeRequestFinalApprovalTrack {
            get {
                return ResourceManager.GetString("MsgOverTimeRequestFinalApprovalTrack", resourceCulture);
            }
        }
    }
}
