namespace Models.ERP.Resources.Common {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PersonRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PersonRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.ERP.Resources.Common.PersonRes", typeof(PersonRes).Assembly);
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
        
        public static string AccountNoCodeLabel {
            get {
                return ResourceManager.GetString("AccountNoCodeLabel", resourceCulture);
            }
        }
        
        public static string AdvancePaymentsAccountNoCode {
            get {
                return ResourceManager.GetString("AdvancePaymentsAccountNoCode", resourceCulture);
            }
        }
        
        public static string CustomerCodeLabel {
            get {
                return ResourceManager.GetString("CustomerCodeLabel", resourceCulture);
            }
        }
        
        public static string CustomerCostCenterLabel {
            get {
                return ResourceManager.GetString("CustomerCostCenterLabel", resourceCulture);
            }
        }
        
        public static string CustomerGroupLabel {
            get {
                return ResourceManager.GetString("CustomerGroupLabel", resourceCulture);
            }
        }
        
        public static string CustomerLabel {
            get {
                return ResourceManager.GetString("CustomerLabel", resourceCulture);
            }
        }
        
        public static string CustomerLabelRequired {
            get {
                return ResourceManager.GetString("CustomerLabelRequired", resourceCulture);
            }
        }
        
        public static string CustomerNameLabel {
            get {
                return ResourceManager.GetString("CustomerNameLabel", resourceCulture);
            }
        }
        
        public static string EmailLabel {
            get {
                return ResourceManager.GetString("EmailLabel", resourceCulture);
            }
        }
        
        public static string FaxLabel {
            get {
                return ResourceManager.GetString("FaxLabel", resourceCulture);
            }
        }
        
        public static string MsgAcountNumberRequired {
            get {
                return ResourceManager.GetString("MsgAcountNumberRequired", resourceCulture);
            }
        }
        
        public static string MsgContactDataRequired {
            get {
                return ResourceManager.GetString("MsgContactDataRequired", resourceCulture);
            }
        }
        
        public static string MsgCustomerRequired {
            get {
                return ResourceManager.GetString("MsgCustomerRequired", resourceCulture);
            }
        }
        
        public static string MsgPhone1Required {
            get {
                return ResourceManager.GetString("MsgPhone1Required", resourceCulture);
            }
        }
        
        public static string MsgResponsiblePersonNameLabelRequired {
            get {
                return ResourceManager.GetString("MsgResponsiblePersonNameLabelRequired", resourceCulture);
            }
        }
        
        public static string MsgSupplierRequired {
            get {
                return ResourceManager.GetString("MsgSupplierRequired", resourceCulture);
            }
        }
        
        public static string Phone1Label {
            get {
                return ResourceManager.GetString("Phone1Label", resourceCulture);
            }
        }
        
        public static string Phone2Label {
            get {
                return ResourceManager.GetString("Phone2Label", resourceCulture);
            }
        }
        
        public static string PositionLabel {
            get {
                return ResourceManager.GetString("PositionLabel", resourceCulture);
            }
        }
        
        public static string ResponsiblePersonName {
            get {
                return ResourceManager.GetString("ResponsiblePersonName", resourceCulture);
            }
        }
        
        public static string SupplierCodeLabel {
            get {
                return ResourceManager.GetString("SupplierCodeLabel", resourceCulture);
            }
        }
        
        public static string SupplierCostCenterLabel {
            get {
                return ResourceManager.GetString("SupplierCostCenterLabel", resourceCulture);
            }
        }
        
        public static string SupplierGroupLabel {
            get {
                return ResourceManager.GetString("SupplierGroupLabel", resourceCulture);
            }
        }
        
        public static string SupplierLabel {
            get {
                return ResourceManager.GetString("SupplierLabel", resourceCulture);
            }
        }
        
        public static string SupplierNameLabel {
            get {
                return ResourceManager.GetString("SupplierNameLabel", resourceCulture);
            }
        }
        
        public static string TaxFileNoLabel {
            get {
                return ResourceManager.GetString("TaxFileNoLabel", resourceCulture);
            }
        }
        
        public static string TaxIdNoLabel {
            get {
                return ResourceManager.GetString("TaxIdNoLabel", resourceCulture);
            }
        }
    }
}
