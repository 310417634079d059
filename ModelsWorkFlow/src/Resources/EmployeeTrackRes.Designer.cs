namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EmployeeTrackRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EmployeeTrackRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.EmployeeTrackRes", typeof(EmployeeTrackRes).Assembly);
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
        ///   Looks up a localized string similar to Employee has track.
        /// </summary>
        public static string EmployeeHasTrack {
            get {
                return ResourceManager.GetString("EmployeeHasTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter track.
        /// </summary>
        public static string EnterTrack {
            get {
                return ResourceManager.GetString("EnterTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No employees in section.
        /// </summary>
        public static string NoEmployeesInSection {
            get {
                return ResourceManager.GetString("NoEmployeesInSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User have store request track.
        /// </summary>
        public static string UserHaveStoreRequestTrack {
            get {
                return ResourceManager.GetString("UserHaveStoreRequestTrack", resourceCulture);
            }
        }
    }
}
