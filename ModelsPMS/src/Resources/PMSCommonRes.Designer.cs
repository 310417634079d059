namespace Models.PMS.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PMSCommonRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PMSCommonRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.PMS.Resources.PMSCommonRes", typeof(PMSCommonRes).Assembly);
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
        ///   Looks up a localized string similar to The default lower value is required..
        /// </summary>
        public static string DefaultLowerValueRequired {
            get {
                return ResourceManager.GetString("DefaultLowerValueRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default target value is required..
        /// </summary>
        public static string DefaultTargetValueRequired {
            get {
                return ResourceManager.GetString("DefaultTargetValueRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default upper value is required..
        /// </summary>
        public static string DefaultUpperValueRequired {
            get {
                return ResourceManager.GetString("DefaultUpperValueRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The lower value is required..
        /// </summary>
        public static string LowerValueRequired {
            get {
                return ResourceManager.GetString("LowerValueRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The assignment can't be cancelled: it has requests..
        /// </summary>
        public static string MsgCan_tCancelSettingAssignationHaveReq {
            get {
                return ResourceManager.GetString("MsgCan_tCancelSettingAssignationHaveReq", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The assignment was cancelled..
        /// </summary>
        public static string MsgCancelSetingAssignationDon {
            get {
                return ResourceManager.GetString("MsgCancelSetingAssignationDon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default lower value must be greater than the default target value..
        /// </summary>
        public static string MsgDefaultLowerGraterThanDefaultTargetValue {
            get {
                return ResourceManager.GetString("MsgDefaultLowerGraterThanDefaultTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default lower value must be less than the default target value..
        /// </summary>
        public static string MsgDefaultLowerLessThanDefaultTargetValue {
            get {
                return ResourceManager.GetString("MsgDefaultLowerLessThanDefaultTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default upper value must be greater than the default target value..
        /// </summary>
        public static string MsgDefaultUpperGraterThanDefaultTargetValue {
            get {
                return ResourceManager.GetString("MsgDefaultUpperGraterThanDefaultTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default upper value must be less than the default target value..
        /// </summary>
        public static string MsgDefaultUpperLessThanDefaultTargetValue {
            get {
                return ResourceManager.GetString("MsgDefaultUpperLessThanDefaultTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The lower value must be greater than the target value..
        /// </summary>
        public static string MsgLowerGraterThanTargetValue {
            get {
                return ResourceManager.GetString("MsgLowerGraterThanTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The lower value must be less than the target value..
        /// </summary>
        public static string MsgLowerLessThanTargetValue {
            get {
                return ResourceManager.GetString("MsgLowerLessThanTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The contribution rate cannot exceed {0}..
        /// </summary>
        public static string MsgMaxContributionRate {
            get {
                return ResourceManager.GetString("MsgMaxContributionRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The default contribution rate cannot exceed {0}..
        /// </summary>
        public static string MsgMaxDefaultContributionRate {
            get {
                return ResourceManager.GetString("MsgMaxDefaultContributionRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You must select specific employees..
        /// </summary>
        public static string MsgMustSelectSpecificEmployees {
            get {
                return ResourceManager.GetString("MsgMustSelectSpecificEmployees", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The upper value must be greater than zero..
        /// </summary>
        public static string MsgNumericUpperValueMustBeGraterThanZero {
            get {
                return ResourceManager.GetString("MsgNumericUpperValueMustBeGraterThanZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The upper value must be greater than the target value..
        /// </summary>
        public static string MsgUpperGraterThanTargetValue {
            get {
                return ResourceManager.GetString("MsgUpperGraterThanTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The upper value must be less than the target value..
        /// </summary>
        public static string MsgUpperLessThanTargetValue {
            get {
                return ResourceManager.GetString("MsgUpperLessThanTargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The target value is required..
        /// </summary>
        public static string TargetValueRequired {
            get {
                return ResourceManager.GetString("TargetValueRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The target value type is required..
        /// </summary>
        public static string TargetValueTypeRequired {
            get {
                return ResourceManager.GetString("TargetValueTypeRequired", resourceCulture);
            }
        }
    }
}
