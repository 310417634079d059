namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class RehireEmployeeRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RehireEmployeeRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.RehireEmployeeRes", typeof(RehireEmployeeRes).Assembly);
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
        ///   Looks up a localized string similar to Contract date label.
        /// </summary>
        public static string ContractDateLabel {
            get {
                return ResourceManager.GetString("ContractDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract date required.
        /// </summary>
        public static string ContractDateRequired {
            get {
                return ResourceManager.GetString("ContractDateRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract expiry date label.
        /// </summary>
        public static string ContractExpiryDateLabel {
            get {
                return ResourceManager.GetString("ContractExpiryDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract expiry date must be after contract date.
        /// </summary>
        public static string ContractExpiryDateMustBeAfterContractDate {
            get {
                return ResourceManager.GetString("ContractExpiryDateMustBeAfterContractDate", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract expiry date required.
        /// </summary>
        public static string ContractExpiryDateRequired {
            get {
                return ResourceManager.GetString("ContractExpiryDateRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract name ar label.
        /// </summary>
        public static string ContractNameArLabel {
            get {
                return ResourceManager.GetString("ContractNameArLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contract name label.
        /// </summary>
        public static string ContractNameLabel {
            get {
                return ResourceManager.GetString("ContractNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hiring date label.
        /// </summary>
        public static string HiringDateLabel {
            get {
                return ResourceManager.GetString("HiringDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hiring date required.
        /// </summary>
        public static string HiringDateRequired {
            get {
                return ResourceManager.GetString("HiringDateRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Rehiring reason label.
        /// </summary>
        public static string RehiringReasonLabel {
            get {
                return ResourceManager.GetString("RehiringReasonLabel", resourceCulture);
            }
        }
    }
}
