namespace Models.ERP.Resources.Common {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SupplierRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SupplierRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ERP.Resources.Common.SupplierRes", typeof(SupplierRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CustomersLabel {
            get {
                return ResourceManager.GetString("CustomersLabel", resourceCulture);
            }
        }
        
        public static string MsgAddSupplier {
            get {
                return ResourceManager.GetString("MsgAddSupplier", resourceCulture);
            }
        }
        
        public static string MsgEditSupplier {
            get {
                return ResourceManager.GetString("MsgEditSupplier", resourceCulture);
            }
        }
        
        public static string MsgEmailLabelRequired {
            get {
                return ResourceManager.GetString("MsgEmailLabelRequired", resourceCulture);
            }
        }
        
        public static string MsgFaxLabelRequired {
            get {
                return ResourceManager.GetString("MsgFaxLabelRequired", resourceCulture);
            }
        }
        
        public static string MsgPhone2Required {
            get {
                return ResourceManager.GetString("MsgPhone2Required", resourceCulture);
            }
        }
        
        public static string MsgPositionLabelRequired {
            get {
                return ResourceManager.GetString("MsgPositionLabelRequired", resourceCulture);
            }
        }
        
        public static string MsgSupplierCodeRequired {
            get {
                return ResourceManager.GetString("MsgSupplierCodeRequired", resourceCulture);
            }
        }
        
        public static string MsgSupplierGroupRequired {
            get {
                return ResourceManager.GetString("MsgSupplierGroupRequired", resourceCulture);
            }
        }
        
        public static string MsgTaxFileNoRequired {
            get {
                return ResourceManager.GetString("MsgTaxFileNoRequired", resourceCulture);
            }
        }
        
        public static string MsgTaxIdNoRequired {
            get {
                return ResourceManager.GetString("MsgTaxIdNoRequired", resourceCulture);
            }
        }
    }
}
