namespace Models.ERP.Resources.Common {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DashboardRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DashboardRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ERP.Resources.Common.DashboardRes", typeof(DashboardRes).Assembly);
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
        
        public static string MsgBankBalancesIndicator {
            get {
                return ResourceManager.GetString("MsgBankBalancesIndicator", resourceCulture);
            }
        }
        
        public static string MsgCustomersIndebtedness {
            get {
                return ResourceManager.GetString("MsgCustomersIndebtedness", resourceCulture);
            }
        }
        
        public static string MsgExpensesIndicator {
            get {
                return ResourceManager.GetString("MsgExpensesIndicator", resourceCulture);
            }
        }
        
        public static string MsgMaxItemsSales {
            get {
                return ResourceManager.GetString("MsgMaxItemsSales", resourceCulture);
            }
        }
        
        public static string MsgMinItemsSales {
            get {
                return ResourceManager.GetString("MsgMinItemsSales", resourceCulture);
            }
        }
        
        public static string MsgSuppliersCreditBalances {
            get {
                return ResourceManager.GetString("MsgSuppliersCreditBalances", resourceCulture);
            }
        }
    }
}
