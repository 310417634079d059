namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NewEmployeesRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NewEmployeesRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.NewEmployeesRequestRes", typeof(NewEmployeesRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Cancel new employees success.
        /// </summary>
        public static string CancelNewEmployeesSuccess {
            get {
                return ResourceManager.GetString("CancelNewEmployeesSuccess", resourceCulture);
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
        ///   Looks up a localized string similar to Created by label.
        /// </summary>
        public static string CreatedByLabel {
            get {
                return ResourceManager.GetString("CreatedByLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Creation date label.
        /// </summary>
        public static string CreationDateLabel {
            get {
                return ResourceManager.GetString("CreationDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Current employment status label.
        /// </summary>
        public static string CurrentEmploymentStatusLabel {
            get {
                return ResourceManager.GetString("CurrentEmploymentStatusLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employment status label.
        /// </summary>
        public static string EmploymentStatusLabel {
            get {
                return ResourceManager.GetString("EmploymentStatusLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employment status required.
        /// </summary>
        public static string EmploymentStatusRequired {
            get {
                return ResourceManager.GetString("EmploymentStatusRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Separation date required.
        /// </summary>
        public static string SeparationDateRequired {
            get {
                return ResourceManager.GetString("SeparationDateRequired", resourceCulture);
            }
        }
    }
}
