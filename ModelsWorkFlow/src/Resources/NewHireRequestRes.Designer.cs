namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NewHireRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NewHireRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.NewHireRequestRes", typeof(NewHireRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Before appointment label.
        /// </summary>
        public static string BeforeAppointmentLabel {
            get {
                return ResourceManager.GetString("BeforeAppointmentLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cancel new hire request failed.
        /// </summary>
        public static string CancelNewHireRequestFailed {
            get {
                return ResourceManager.GetString("CancelNewHireRequestFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Closed label.
        /// </summary>
        public static string ClosedLabel {
            get {
                return ResourceManager.GetString("ClosedLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Bad.
        /// </summary>
        public static string MsgBad {
            get {
                return ResourceManager.GetString("MsgBad", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Good.
        /// </summary>
        public static string MsgGood {
            get {
                return ResourceManager.GetString("MsgGood", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to A request for this employee code already exists.
        /// </summary>
        public static string CannotRepeatedEmpCode {
            get {
                return ResourceManager.GetString("CannotRepeatedEmpCode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to A request for this applicant already exists.
        /// </summary>
        public static string ForeignerUserDuplicateRequest {
            get {
                return ResourceManager.GetString("ForeignerUserDuplicateRequest", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to The contract end date must be after the contract date.
        /// </summary>
        public static string contractDateValidate {
            get {
                return ResourceManager.GetString("contractDateValidate", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Attach every mandatory document type.
        /// </summary>
        public static string MsgMustSelecteDocumentsTypeMandatory {
            get {
                return ResourceManager.GetString("MsgMustSelecteDocumentsTypeMandatory", resourceCulture);
            }
        }
    }
}
