namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class HealthCertificateRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HealthCertificateRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.HealthCertificateRequestRes", typeof(HealthCertificateRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Health certificate type arabic name.
        /// </summary>
        public static string HealthCertificateTypeArabicName {
            get {
                return ResourceManager.GetString("HealthCertificateTypeArabicName", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Health certificate type english name.
        /// </summary>
        public static string HealthCertificateTypeEnglishName {
            get {
                return ResourceManager.GetString("HealthCertificateTypeEnglishName", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to New card number label.
        /// </summary>
        public static string NewCardNumberLabel {
            get {
                return ResourceManager.GetString("NewCardNumberLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to New end training date label.
        /// </summary>
        public static string NewEndTrainingDateLabel {
            get {
                return ResourceManager.GetString("NewEndTrainingDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to New expire date label.
        /// </summary>
        public static string NewExpireDateLabel {
            get {
                return ResourceManager.GetString("NewExpireDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to New issue date label.
        /// </summary>
        public static string NewIssueDateLabel {
            get {
                return ResourceManager.GetString("NewIssueDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to New issue place label.
        /// </summary>
        public static string NewIssuePlaceLabel {
            get {
                return ResourceManager.GetString("NewIssuePlaceLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Old card number label.
        /// </summary>
        public static string OldCardNumberLabel {
            get {
                return ResourceManager.GetString("OldCardNumberLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Old end training date label.
        /// </summary>
        public static string OldEndTrainingDateLabel {
            get {
                return ResourceManager.GetString("OldEndTrainingDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Old expire date label.
        /// </summary>
        public static string OldExpireDateLabel {
            get {
                return ResourceManager.GetString("OldExpireDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Old issue date label.
        /// </summary>
        public static string OldIssueDateLabel {
            get {
                return ResourceManager.GetString("OldIssueDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Old issue place label.
        /// </summary>
        public static string OldIssuePlaceLabel {
            get {
                return ResourceManager.GetString("OldIssuePlaceLabel", resourceCulture);
            }
        }
    }
}
