namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SmartRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SmartRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.SmartRequestRes", typeof(SmartRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Air ticket required.
        /// </summary>
        public static string AirTicketRequired {
            get {
                return ResourceManager.GetString("AirTicketRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attachement.
        /// </summary>
        public static string Attachement {
            get {
                return ResourceManager.GetString("Attachement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bonus request amount.
        /// </summary>
        public static string BonusRequestAmount {
            get {
                return ResourceManager.GetString("BonusRequestAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bonus request date.
        /// </summary>
        public static string BonusRequestDate {
            get {
                return ResourceManager.GetString("BonusRequestDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bonus type label.
        /// </summary>
        public static string BonusTypeLabel {
            get {
                return ResourceManager.GetString("BonusTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combined vacations request insert from date.
        /// </summary>
        public static string CombinedVacationsRequestInsertFromDate {
            get {
                return ResourceManager.GetString("CombinedVacationsRequestInsertFromDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combined vacations request insert to date.
        /// </summary>
        public static string CombinedVacationsRequestInsertToDate {
            get {
                return ResourceManager.GetString("CombinedVacationsRequestInsertToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combined vacations request select vaction type.
        /// </summary>
        public static string CombinedVacationsRequestSelectVactionType {
            get {
                return ResourceManager.GetString("CombinedVacationsRequestSelectVactionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commont.
        /// </summary>
        public static string Commont {
            get {
                return ResourceManager.GetString("Commont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contract request fom date.
        /// </summary>
        public static string ContractRequestFomDate {
            get {
                return ResourceManager.GetString("ContractRequestFomDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contract request to date.
        /// </summary>
        public static string ContractRequestToDate {
            get {
                return ResourceManager.GetString("ContractRequestToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty message.
        /// </summary>
        public static string EmptyMessage {
            get {
                return ResourceManager.GetString("EmptyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter amount.
        /// </summary>
        public static string EnterAmount {
            get {
                return ResourceManager.GetString("EnterAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurred message.
        /// </summary>
        public static string ErrorOccurredMessage {
            get {
                return ResourceManager.GetString("ErrorOccurredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurred selection.
        /// </summary>
        public static string ErrorOccurredSelection {
            get {
                return ResourceManager.GetString("ErrorOccurredSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finger print request insert date.
        /// </summary>
        public static string FingerPrintRequestInsertDate {
            get {
                return ResourceManager.GetString("FingerPrintRequestInsertDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finger print request insert time.
        /// </summary>
        public static string FingerPrintRequestInsertTime {
            get {
                return ResourceManager.GetString("FingerPrintRequestInsertTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finger print request select direction.
        /// </summary>
        public static string FingerPrintRequestSelectDirection {
            get {
                return ResourceManager.GetString("FingerPrintRequestSelectDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finger print request select finger print type.
        /// </summary>
        public static string FingerPrintRequestSelectFingerPrintType {
            get {
                return ResourceManager.GetString("FingerPrintRequestSelectFingerPrintType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General request date.
        /// </summary>
        public static string GeneralRequestDate {
            get {
                return ResourceManager.GetString("GeneralRequestDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General request details.
        /// </summary>
        public static string GeneralRequestDetails {
            get {
                return ResourceManager.GetString("GeneralRequestDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General request select general request type.
        /// </summary>
        public static string GeneralRequestSelectGeneralRequestType {
            get {
                return ResourceManager.GetString("GeneralRequestSelectGeneralRequestType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General request select general request type category.
        /// </summary>
        public static string GeneralRequestSelectGeneralRequestTypeCategory {
            get {
                return ResourceManager.GetString("GeneralRequestSelectGeneralRequestTypeCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General request subject.
        /// </summary>
        public static string GeneralRequestSubject {
            get {
                return ResourceManager.GetString("GeneralRequestSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data.
        /// </summary>
        public static string InvalidData {
            get {
                return ResourceManager.GetString("InvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan request insert date.
        /// </summary>
        public static string LoanRequestInsertDate {
            get {
                return ResourceManager.GetString("LoanRequestInsertDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan request insert loan amount.
        /// </summary>
        public static string LoanRequestInsertLoanAmount {
            get {
                return ResourceManager.GetString("LoanRequestInsertLoanAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan request insert number of installments.
        /// </summary>
        public static string LoanRequestInsertNumberOfInstallments {
            get {
                return ResourceManager.GetString("LoanRequestInsertNumberOfInstallments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loan request select loan type.
        /// </summary>
        public static string LoanRequestSelectLoanType {
            get {
                return ResourceManager.GetString("LoanRequestSelectLoanType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close request.
        /// </summary>
        public static string MsgCloseRequest {
            get {
                return ResourceManager.GetString("MsgCloseRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string MsgIgnore {
            get {
                return ResourceManager.GetString("MsgIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is add new request.
        /// </summary>
        public static string MsgIsAddNewRequest {
            get {
                return ResourceManager.GetString("MsgIsAddNewRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is add new request again.
        /// </summary>
        public static string MsgIsAddNewRequestAgain {
            get {
                return ResourceManager.GetString("MsgIsAddNewRequestAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No choice selected.
        /// </summary>
        public static string NoChoiceSelected {
            get {
                return ResourceManager.GetString("NoChoiceSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Penalty request date.
        /// </summary>
        public static string PenaltyRequestDate {
            get {
                return ResourceManager.GetString("PenaltyRequestDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Penalty request investigation required.
        /// </summary>
        public static string PenaltyRequestInvestigationRequired {
            get {
                return ResourceManager.GetString("PenaltyRequestInvestigationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Penalty request type.
        /// </summary>
        public static string PenaltyRequestType {
            get {
                return ResourceManager.GetString("PenaltyRequestType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission request insert date.
        /// </summary>
        public static string PermissionRequestInsertDate {
            get {
                return ResourceManager.GetString("PermissionRequestInsertDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission request insert time from.
        /// </summary>
        public static string PermissionRequestInsertTimeFrom {
            get {
                return ResourceManager.GetString("PermissionRequestInsertTimeFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission request insert time to.
        /// </summary>
        public static string PermissionRequestInsertTimeTo {
            get {
                return ResourceManager.GetString("PermissionRequestInsertTimeTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission request select permission status.
        /// </summary>
        public static string PermissionRequestSelectPermissionStatus {
            get {
                return ResourceManager.GetString("PermissionRequestSelectPermissionStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission request select permission type.
        /// </summary>
        public static string PermissionRequestSelectPermissionType {
            get {
                return ResourceManager.GetString("PermissionRequestSelectPermissionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resignation reason label.
        /// </summary>
        public static string ResignationReasonLabel {
            get {
                return ResourceManager.GetString("ResignationReasonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resignation request date.
        /// </summary>
        public static string ResignationRequestDate {
            get {
                return ResourceManager.GetString("ResignationRequestDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salary advance required.
        /// </summary>
        public static string SalaryAdvanceRequired {
            get {
                return ResourceManager.GetString("SalaryAdvanceRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visa required.
        /// </summary>
        public static string VisaRequired {
            get {
                return ResourceManager.GetString("VisaRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome message.
        /// </summary>
        public static string WelcomeMessage {
            get {
                return ResourceManager.GetString("WelcomeMessage", resourceCulture);
            }
        }
    }
}
