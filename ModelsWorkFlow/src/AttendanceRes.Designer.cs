namespace Models.WorkFlow {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AttendanceRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AttendanceRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.AttendanceRes", typeof(AttendanceRes).Assembly);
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
        ///   Looks up a localized string similar to The area code already exists.
        /// </summary>
        public static string AreaCodeIsExist {
            get {
                return ResourceManager.GetString("AreaCodeIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attendance date.
        /// </summary>
        public static string AttendanceDate {
            get {
                return ResourceManager.GetString("AttendanceDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attendance time.
        /// </summary>
        public static string AttendanceTime {
            get {
                return ResourceManager.GetString("AttendanceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost center.
        /// </summary>
        public static string CostCenterLabel {
            get {
                return ResourceManager.GetString("CostCenterLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device MAC address.
        /// </summary>
        public static string DeviceMacAddress {
            get {
                return ResourceManager.GetString("DeviceMacAddress", resourceCulture);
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
        
        /// <summary>
        ///   Looks up a localized string similar to The Arabic area name already exists.
        /// </summary>
        public static string FingerAreaNameArIsExist {
            get {
                return ResourceManager.GetString("FingerAreaNameArIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The English area name already exists.
        /// </summary>
        public static string FingerAreaNameEnIsExist {
            get {
                return ResourceManager.GetString("FingerAreaNameEnIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fingerprint area.
        /// </summary>
        public static string FingerAreaNameLabel {
            get {
                return ResourceManager.GetString("FingerAreaNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The fingerprint area name is empty.
        /// </summary>
        public static string FingerprintSpaceNameEmptyMsg {
            get {
                return ResourceManager.GetString("FingerprintSpaceNameEmptyMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fingerprint status.
        /// </summary>
        public static string FingerprintStatusLabel {
            get {
                return ResourceManager.GetString("FingerprintStatusLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The area cannot be removed because fingerprints were logged in it.
        /// </summary>
        public static string MsgCantRemoveFingerAreaHadFingerLogs {
            get {
                return ResourceManager.GetString("MsgCantRemoveFingerAreaHadFingerLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cost center does not exist.
        /// </summary>
        public static string NotExistsCostCenterMsg {
            get {
                return ResourceManager.GetString("NotExistsCostCenterMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is not possible to register more than once.
        /// </summary>
        public static string NotPossibleRegisterMoreThanOnceMsg {
            get {
                return ResourceManager.GetString("NotPossibleRegisterMoreThanOnceMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Points for this serial already exist in the area.
        /// </summary>
        public static string PointsForSerialAlreadyExistInArea {
            get {
                return ResourceManager.GetString("PointsForSerialAlreadyExistInArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project code was not found in the fingerprint area projects.
        /// </summary>
        public static string ProjectCodeNotFoundFingerAreaProjectMsg {
            get {
                return ResourceManager.GetString("ProjectCodeNotFoundFingerAreaProjectMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project code is required.
        /// </summary>
        public static string ProjectCodeRequired {
            get {
                return ResourceManager.GetString("ProjectCodeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string ProjectLabel {
            get {
                return ResourceManager.GetString("ProjectLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project units already exist.
        /// </summary>
        public static string ProjectUnitsAlreadyExistMsg {
            get {
                return ResourceManager.GetString("ProjectUnitsAlreadyExistMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee fingerprint area points.
        /// </summary>
        public static string ReportEmployeeFingerAreaPoint {
            get {
                return ResourceManager.GetString("ReportEmployeeFingerAreaPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The serial number is required.
        /// </summary>
        public static string SerialNoRequired {
            get {
                return ResourceManager.GetString("SerialNoRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A latitude or longitude point is blank.
        /// </summary>
        public static string ThereBlankNumberInTheLatitudeORlongitudePointMsg {
            get {
                return ResourceManager.GetString("ThereBlankNumberInTheLatitudeORlongitudePointMsg", resourceCulture);
            }
        }
    }
}
