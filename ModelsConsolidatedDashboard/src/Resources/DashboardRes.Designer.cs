namespace Models.ConsolidatedDashboard.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DashboardRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DashboardRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ConsolidatedDashboard.Resources.DashboardRes", typeof(DashboardRes).Assembly);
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
        ///   Looks up a localized string similar to Driving license.
        /// </summary>
        public static string MsgDrivingLicense {
            get {
                return ResourceManager.GetString("MsgDrivingLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health card.
        /// </summary>
        public static string MsgHealthCard {
            get {
                return ResourceManager.GetString("MsgHealthCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marine certificate.
        /// </summary>
        public static string MsgMarineCertificate {
            get {
                return ResourceManager.GetString("MsgMarineCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rescue certificate.
        /// </summary>
        public static string MsgRescueCertificate {
            get {
                return ResourceManager.GetString("MsgRescueCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skill test certificate.
        /// </summary>
        public static string MsgSkillTestCertificate {
            get {
                return ResourceManager.GetString("MsgSkillTestCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work permission.
        /// </summary>
        public static string MsgWorkPermissions {
            get {
                return ResourceManager.GetString("MsgWorkPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requests and working hours.
        /// </summary>
        public static string RelatedRequestBoth {
            get {
                return ResourceManager.GetString("RelatedRequestBoth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working hours.
        /// </summary>
        public static string RelatedRequestWorkingHours {
            get {
                return ResourceManager.GetString("RelatedRequestWorkingHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requests.
        /// </summary>
        public static string RelatedRequestRequests {
            get {
                return ResourceManager.GetString("RelatedRequestRequests", resourceCulture);
            }
        }
    }
}
