namespace Models.BasicData.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OrganizationStructureRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OrganizationStructureRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.BasicData.Resources.OrganizationStructureRes", typeof(OrganizationStructureRes).Assembly);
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
        ///   Looks up a localized string similar to The parent of this unit cannot be set: it is the unit itself or one of its sub-units..
        /// </summary>
        public static string MsgParentProblem {
            get {
                return ResourceManager.GetString("MsgParentProblem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The organization group and the manager are required..
        /// </summary>
        public static string MsgOrganizationGroupAndMangerRequired {
            get {
                return ResourceManager.GetString("MsgOrganizationGroupAndMangerRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saved; some operations are still being added..
        /// </summary>
        public static string SaveSuccessAndsomeOperationsUnderAddition {
            get {
                return ResourceManager.GetString("SaveSuccessAndsomeOperationsUnderAddition", resourceCulture);
            }
        }
    }
}
