namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CombinedVacationsRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CombinedVacationsRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.CombinedVacationsRequestRes", typeof(CombinedVacationsRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Cancelling the vacation failed.
        /// </summary>
        public static string CancelVacationFailed {
            get {
                return ResourceManager.GetString("CancelVacationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request can't be added: the employee has a fingerprint in the vacation period.
        /// </summary>
        public static string CantAddRequestForEmpHaveFingerPrint {
            get {
                return ResourceManager.GetString("CantAddRequestForEmpHaveFingerPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vacation types of different months can't be added in one request.
        /// </summary>
        public static string MsgCanNotAddMultyVacationTypeWithDifferentMonths {
            get {
                return ResourceManager.GetString("MsgCanNotAddMultyVacationTypeWithDifferentMonths", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one vacation with a compensation date can be added.
        /// </summary>
        public static string MsgCantAddMoreThanOneVacationhaveCompensationDate {
            get {
                return ResourceManager.GetString("MsgCantAddMoreThanOneVacationhaveCompensationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The vacations overlap.
        /// </summary>
        public static string MsgCantOverlappingVacation {
            get {
                return ResourceManager.GetString("MsgCantOverlappingVacation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The vacation can't be split because of its vacation type.
        /// </summary>
        public static string MsgCantSplitVacationCouseVacationType {
            get {
                return ResourceManager.GetString("MsgCantSplitVacationCouseVacationType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The date must be between {0} and {1}.
        /// </summary>
        public static string MsgDateMustBeBetweenDate {
            get {
                return ResourceManager.GetString("MsgDateMustBeBetweenDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has a fingerprint on {0}.
        /// </summary>
        public static string MsgEmpHaveFingerprintOnDate {
            get {
                return ResourceManager.GetString("MsgEmpHaveFingerprintOnDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has a leave transaction that overlaps the vacation.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedLeaveTransaction {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedLeaveTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has requests that overlap the vacation.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has no vacation balance in this month.
        /// </summary>
        public static string MsgEmployeeNotHaveVacationBalanceInThisMonth {
            get {
                return ResourceManager.GetString("MsgEmployeeNotHaveVacationBalanceInThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The days exceed the maximum days per month.
        /// </summary>
        public static string MsgMaxDaysPerMonthValidation {
            get {
                return ResourceManager.GetString("MsgMaxDaysPerMonthValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The replacement employee is required.
        /// </summary>
        public static string ReplacementEmployeeRequired {
            get {
                return ResourceManager.GetString("ReplacementEmployeeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The replacement employee has a request in this period.
        /// </summary>
        public static string ReplacementHaveRequest {
            get {
                return ResourceManager.GetString("ReplacementHaveRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The replacement employee has a vacation in this period.
        /// </summary>
        public static string ReplacementHaveVacation {
            get {
                return ResourceManager.GetString("ReplacementHaveVacation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saved; the attachment was not found.
        /// </summary>
        public static string SaveSuccessWithAttachementNotExist {
            get {
                return ResourceManager.GetString("SaveSuccessWithAttachementNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has no approved compensation days left for this vacation.
        /// </summary>
        public static string MsgCompensationVacationWithoutBalance {
            get {
                return ResourceManager.GetString("MsgCompensationVacationWithoutBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee's balance is not enough for the vacation.
        /// </summary>
        public static string MsgEmployeeBalanceNotEnough {
            get {
                return ResourceManager.GetString("MsgEmployeeBalanceNotEnough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has a fingerprint request in the vacation period.
        /// </summary>
        public static string MsgEmployeeHaveConflictRequestInDate {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveConflictRequestInDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request can't be submitted more than {0} days after the vacation starts.
        /// </summary>
        public static string MsgSubmitRequestAfterDays {
            get {
                return ResourceManager.GetString("MsgSubmitRequestAfterDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request must be submitted at least {0} days before the vacation.
        /// </summary>
        public static string MsgSubmitRequestBeforeDays {
            get {
                return ResourceManager.GetString("MsgSubmitRequestBeforeDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This vacation type can be requested only {0} times a year.
        /// </summary>
        public static string MsgVacationTypeRepeatYearlyCount {
            get {
                return ResourceManager.GetString("MsgVacationTypeRepeatYearlyCount", resourceCulture);
            }
        }
    }
}
