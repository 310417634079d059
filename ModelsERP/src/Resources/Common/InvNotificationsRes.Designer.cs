namespace Models.ERP.Resources.Common {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class InvNotificationsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InvNotificationsRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ERP.Resources.Common.InvNotificationsRes", typeof(InvNotificationsRes).Assembly);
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
        
        public static string ItemLimitDemandResult {
            get {
                return ResourceManager.GetString("ItemLimitDemandResult", resourceCulture);
            }
        }
        
        public static string ItemLimitMaximumResult {
            get {
                return ResourceManager.GetString("ItemLimitMaximumResult", resourceCulture);
            }
        }
        
        public static string ItemLimitMinimumResult {
            get {
                return ResourceManager.GetString("ItemLimitMinimumResult", resourceCulture);
            }
        }
        
        public static string ItemNearExpiredResult {
            get {
                return ResourceManager.GetString("ItemNearExpiredResult", resourceCulture);
            }
        }
        
        public static string ItemSlackPeriodResult {
            get {
                return ResourceManager.GetString("ItemSlackPeriodResult", resourceCulture);
            }
        }
    }
}
