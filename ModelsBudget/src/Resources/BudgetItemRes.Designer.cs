namespace Models.Budget.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BudgetItemRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BudgetItemRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Budget.Resources.BudgetItemRes", typeof(BudgetItemRes).Assembly);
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
        ///   Looks up a localized string similar to Budget item compare type actual cost.
        /// </summary>
        public static string BudgetItemCompareTypeActualCost {
            get {
                return ResourceManager.GetString("BudgetItemCompareTypeActualCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget item compare type salary band.
        /// </summary>
        public static string BudgetItemCompareTypeSalaryBand {
            get {
                return ResourceManager.GetString("BudgetItemCompareTypeSalaryBand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Based on budget items.
        /// </summary>
        public static string MsgBasedOnBudgetItems {
            get {
                return ResourceManager.GetString("MsgBasedOnBudgetItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Based on salary band.
        /// </summary>
        public static string MsgBasedOnSalaryBand {
            get {
                return ResourceManager.GetString("MsgBasedOnSalaryBand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget item temp.
        /// </summary>
        public static string MsgBudgetItemTemp {
            get {
                return ResourceManager.GetString("MsgBudgetItemTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated.
        /// </summary>
        public static string MsgCalculated {
            get {
                return ResourceManager.GetString("MsgCalculated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closed.
        /// </summary>
        public static string MsgClosed {
            get {
                return ResourceManager.GetString("MsgClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configured.
        /// </summary>
        public static string MsgConfigured {
            get {
                return ResourceManager.GetString("MsgConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of budget.
        /// </summary>
        public static string MsgEndOfBudget {
            get {
                return ResourceManager.GetString("MsgEndOfBudget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of contract.
        /// </summary>
        public static string MsgEndOfContract {
            get {
                return ResourceManager.GetString("MsgEndOfContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed amount.
        /// </summary>
        public static string MsgFixedAmount {
            get {
                return ResourceManager.GetString("MsgFixedAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From excel sheet.
        /// </summary>
        public static string MsgFromExcelSheet {
            get {
                return ResourceManager.GetString("MsgFromExcelSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase fixed amount.
        /// </summary>
        public static string MsgIncreaseFixedAmount {
            get {
                return ResourceManager.GetString("MsgIncreaseFixedAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase percentage.
        /// </summary>
        public static string MsgIncreasePercentage {
            get {
                return ResourceManager.GetString("MsgIncreasePercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is between.
        /// </summary>
        public static string MsgIsBetween {
            get {
                return ResourceManager.GetString("MsgIsBetween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is equal.
        /// </summary>
        public static string MsgIsEqual {
            get {
                return ResourceManager.GetString("MsgIsEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is greater than.
        /// </summary>
        public static string MsgIsGreaterThan {
            get {
                return ResourceManager.GetString("MsgIsGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is greater than or equal.
        /// </summary>
        public static string MsgIsGreaterThanOrEqual {
            get {
                return ResourceManager.GetString("MsgIsGreaterThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is less than.
        /// </summary>
        public static string MsgIsLessThan {
            get {
                return ResourceManager.GetString("MsgIsLessThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is less than or equal.
        /// </summary>
        public static string MsgIsLessThanOrEqual {
            get {
                return ResourceManager.GetString("MsgIsLessThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is not between.
        /// </summary>
        public static string MsgIsNotBetween {
            get {
                return ResourceManager.GetString("MsgIsNotBetween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is not equal.
        /// </summary>
        public static string MsgIsNotEqual {
            get {
                return ResourceManager.GetString("MsgIsNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is not one of.
        /// </summary>
        public static string MsgIsNotOneOf {
            get {
                return ResourceManager.GetString("MsgIsNotOneOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is one of.
        /// </summary>
        public static string MsgIsOneOf {
            get {
                return ResourceManager.GetString("MsgIsOneOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No change.
        /// </summary>
        public static string MsgNoChange {
            get {
                return ResourceManager.GetString("MsgNoChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string MsgOther {
            get {
                return ResourceManager.GetString("MsgOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentage.
        /// </summary>
        public static string MsgPercentage {
            get {
                return ResourceManager.GetString("MsgPercentage", resourceCulture);
            }
        }
    }
}
