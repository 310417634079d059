namespace Models.Personal.Resources.Personal {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LaporOfficeReceiptRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LaporOfficeReceiptRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Personal.Resources.Personal.LaporOfficeReceiptRes", typeof(LaporOfficeReceiptRes).Assembly);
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
        ///   Looks up a localized string similar to Cube issue date label.
        /// </summary>
        public static string CubeIssueDateLabel {
            get {
                return ResourceManager.GetString("CubeIssueDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube issue date required.
        /// </summary>
        public static string CubeIssueDateRequired {
            get {
                return ResourceManager.GetString("CubeIssueDateRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube issue number label.
        /// </summary>
        public static string CubeIssueNumberLabel {
            get {
                return ResourceManager.GetString("CubeIssueNumberLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube issue number required.
        /// </summary>
        public static string CubeIssueNumberRequired {
            get {
                return ResourceManager.GetString("CubeIssueNumberRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube issue place label.
        /// </summary>
        public static string CubeIssuePlaceLabel {
            get {
                return ResourceManager.GetString("CubeIssuePlaceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube issue place required.
        /// </summary>
        public static string CubeIssuePlaceRequired {
            get {
                return ResourceManager.GetString("CubeIssuePlaceRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cube saved date label.
        /// </summary>
        public static string CubeSavedDateLabel {
            get {
                return ResourceManager.GetString("CubeSavedDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee is required.
        /// </summary>
        public static string EmployeeIsRequired {
            get {
                return ResourceManager.GetString("EmployeeIsRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee name label.
        /// </summary>
        public static string EmployeeNameLabel {
            get {
                return ResourceManager.GetString("EmployeeNameLabel", resourceCulture);
            }
        }
    }
}
