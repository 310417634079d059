namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WFCommonRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WFCommonRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.WFCommonRes", typeof(WFCommonRes).Assembly);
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
        ///   Looks up a localized string similar to Active.
        /// </summary>
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Active only.
        /// </summary>
        public static string ActiveOnly {
            get {
                return ResourceManager.GetString("ActiveOnly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to All label.
        /// </summary>
        public static string AllLabel {
            get {
                return ResourceManager.GetString("AllLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Amount label.
        /// </summary>
        public static string AmountLabel {
            get {
                return ResourceManager.GetString("AmountLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Annual.
        /// </summary>
        public static string Annual {
            get {
                return ResourceManager.GetString("Annual", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Approve.
        /// </summary>
        public static string Approve {
            get {
                return ResourceManager.GetString("Approve", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Approved action cant be pending.
        /// </summary>
        public static string ApprovedActionCantBePending {
            get {
                return ResourceManager.GetString("ApprovedActionCantBePending", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name exceeded max length.
        /// </summary>
        public static string Arabic_NameExceededMaxLength {
            get {
                return ResourceManager.GetString("Arabic_NameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name label.
        /// </summary>
        public static string Arabic_NameLabel {
            get {
                return ResourceManager.GetString("Arabic_NameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name required.
        /// </summary>
        public static string Arabic_NameRequired {
            get {
                return ResourceManager.GetString("Arabic_NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cancel request failed.
        /// </summary>
        public static string CancelRequestFailed {
            get {
                return ResourceManager.GetString("CancelRequestFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Canceled request.
        /// </summary>
        public static string CanceledRequest {
            get {
                return ResourceManager.GetString("CanceledRequest", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cant dublicated level with band.
        /// </summary>
        public static string CantDublicatedLevelWithBand {
            get {
                return ResourceManager.GetString("CantDublicatedLevelWithBand", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Comment label.
        /// </summary>
        public static string CommentLabel {
            get {
                return ResourceManager.GetString("CommentLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Daily label.
        /// </summary>
        public static string DailyLabel {
            get {
                return ResourceManager.GetString("DailyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deductions label.
        /// </summary>
        public static string DeductionsLabel {
            get {
                return ResourceManager.GetString("DeductionsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Deferred to later time label.
        /// </summary>
        public static string DeferredToLaterTimeLabel {
            get {
                return ResourceManager.GetString("DeferredToLaterTimeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee code label.
        /// </summary>
        public static string EmployeeCodeLabel {
            get {
                return ResourceManager.GetString("EmployeeCodeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee label.
        /// </summary>
        public static string EmployeeLabel {
            get {
                return ResourceManager.GetString("EmployeeLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee track not exist.
        /// </summary>
        public static string EmployeeTrackNotExist {
            get {
                return ResourceManager.GetString("EmployeeTrackNotExist", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Entitlements label.
        /// </summary>
        public static string EntitlementsLabel {
            get {
                return ResourceManager.GetString("EntitlementsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hourly label.
        /// </summary>
        public static string HourlyLabel {
            get {
                return ResourceManager.GetString("HourlyLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Label after signature.
        /// </summary>
        public static string LabelAfterSignature {
            get {
                return ResourceManager.GetString("LabelAfterSignature", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Lable before signature.
        /// </summary>
        public static string LableBeforeSignature {
            get {
                return ResourceManager.GetString("LableBeforeSignature", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Level name label.
        /// </summary>
        public static string LevelNameLabel {
            get {
                return ResourceManager.GetString("LevelNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Monthly.
        /// </summary>
        public static string Monthly {
            get {
                return ResourceManager.GetString("Monthly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Acceptable.
        /// </summary>
        public static string MsgAcceptable {
            get {
                return ResourceManager.GetString("MsgAcceptable", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Auto approved by system.
        /// </summary>
        public static string MsgAutoApprovedBySystem {
            get {
                return ResourceManager.GetString("MsgAutoApprovedBySystem", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cant delete request have action.
        /// </summary>
        public static string MsgCantDeleteRequestHaveAction {
            get {
                return ResourceManager.GetString("MsgCantDeleteRequestHaveAction", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cant edit request have action.
        /// </summary>
        public static string MsgCantEditRequestHaveAction {
            get {
                return ResourceManager.GetString("MsgCantEditRequestHaveAction", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cant save signature because send email after track to user type not exist.
        /// </summary>
        public static string MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist {
            get {
                return ResourceManager.GetString("MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Cant select year and period less than last closing.
        /// </summary>
        public static string MsgCantSelectYearAndPeriodLessThanLastClosing {
            get {
                return ResourceManager.GetString("MsgCantSelectYearAndPeriodLessThanLastClosing", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee dont havetrack.
        /// </summary>
        public static string MsgEmployeeDontHavetrack {
            get {
                return ResourceManager.GetString("MsgEmployeeDontHavetrack", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee have overlapped requests.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee have pending requests.
        /// </summary>
        public static string MsgEmployeeHavePendingRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHavePendingRequests", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Excellent.
        /// </summary>
        public static string MsgExcellent {
            get {
                return ResourceManager.GetString("MsgExcellent", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Family.
        /// </summary>
        public static string MsgFamily {
            get {
                return ResourceManager.GetString("MsgFamily", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Good.
        /// </summary>
        public static string MsgGood {
            get {
                return ResourceManager.GetString("MsgGood", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Personal.
        /// </summary>
        public static string MsgPersonal {
            get {
                return ResourceManager.GetString("MsgPersonal", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Position name.
        /// </summary>
        public static string MsgPositionName {
            get {
                return ResourceManager.GetString("MsgPositionName", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request date not valid.
        /// </summary>
        public static string MsgRequestDateNotValid {
            get {
                return ResourceManager.GetString("MsgRequestDateNotValid", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Salary items.
        /// </summary>
        public static string MsgSalaryItems {
            get {
                return ResourceManager.GetString("MsgSalaryItems", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Salary monthly.
        /// </summary>
        public static string MsgSalaryMonthly {
            get {
                return ResourceManager.GetString("MsgSalaryMonthly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Salary months remaining contract.
        /// </summary>
        public static string MsgSalaryMonthsRemainingContract {
            get {
                return ResourceManager.GetString("MsgSalaryMonthsRemainingContract", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Salary yearly.
        /// </summary>
        public static string MsgSalaryYearly {
            get {
                return ResourceManager.GetString("MsgSalaryYearly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature approved coment mandatory.
        /// </summary>
        public static string MsgSignatureApprovedComentMandatory {
            get {
                return ResourceManager.GetString("MsgSignatureApprovedComentMandatory", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature refused coment mandatory.
        /// </summary>
        public static string MsgSignatureRefusedComentMandatory {
            get {
                return ResourceManager.GetString("MsgSignatureRefusedComentMandatory", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Total salary.
        /// </summary>
        public static string MsgTotalSalary {
            get {
                return ResourceManager.GetString("MsgTotalSalary", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Very good.
        /// </summary>
        public static string MsgVeryGood {
            get {
                return ResourceManager.GetString("MsgVeryGood", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Weak.
        /// </summary>
        public static string MsgWeak {
            get {
                return ResourceManager.GetString("MsgWeak", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name exceeded max length.
        /// </summary>
        public static string NameExceededMaxLength {
            get {
                return ResourceManager.GetString("NameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name label.
        /// </summary>
        public static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name required.
        /// </summary>
        public static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Not active.
        /// </summary>
        public static string NotActive {
            get {
                return ResourceManager.GetString("NotActive", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Not pending.
        /// </summary>
        public static string NotPending {
            get {
                return ResourceManager.GetString("NotPending", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Not relevant to request label.
        /// </summary>
        public static string NotRelevantToRequestLabel {
            get {
                return ResourceManager.GetString("NotRelevantToRequestLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Position label.
        /// </summary>
        public static string PositionLabel {
            get {
                return ResourceManager.GetString("PositionLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Refuse.
        /// </summary>
        public static string Refuse {
            get {
                return ResourceManager.GetString("Refuse", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request.
        /// </summary>
        public static string Request {
            get {
                return ResourceManager.GetString("Request", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request cancel save success.
        /// </summary>
        public static string RequestCancelSaveSuccess {
            get {
                return ResourceManager.GetString("RequestCancelSaveSuccess", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request cancel save success with sending email.
        /// </summary>
        public static string RequestCancelSaveSuccessWithSendingEmail {
            get {
                return ResourceManager.GetString("RequestCancelSaveSuccessWithSendingEmail", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request date label.
        /// </summary>
        public static string RequestDateLabel {
            get {
                return ResourceManager.GetString("RequestDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request monthly effects label.
        /// </summary>
        public static string RequestMonthlyEffectsLabel {
            get {
                return ResourceManager.GetString("RequestMonthlyEffectsLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request status.
        /// </summary>
        public static string RequestStatus {
            get {
                return ResourceManager.GetString("RequestStatus", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Request working hours label.
        /// </summary>
        public static string RequestWorkingHoursLabel {
            get {
                return ResourceManager.GetString("RequestWorkingHoursLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Requests.
        /// </summary>
        public static string Requests {
            get {
                return ResourceManager.GetString("Requests", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Requests cancel.
        /// </summary>
        public static string RequestsCancel {
            get {
                return ResourceManager.GetString("RequestsCancel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Save signature.
        /// </summary>
        public static string SaveSignature {
            get {
                return ResourceManager.GetString("SaveSignature", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Section label.
        /// </summary>
        public static string SectionLabel {
            get {
                return ResourceManager.GetString("SectionLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature action taken.
        /// </summary>
        public static string SignatureActionTaken {
            get {
                return ResourceManager.GetString("SignatureActionTaken", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature comment inverse required.
        /// </summary>
        public static string SignatureCommentInverseRequired {
            get {
                return ResourceManager.GetString("SignatureCommentInverseRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature not pending in this user.
        /// </summary>
        public static string SignatureNotPendingInThisUser {
            get {
                return ResourceManager.GetString("SignatureNotPendingInThisUser", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Signature not pending your turn.
        /// </summary>
        public static string SignatureNotPendingYourTurn {
            get {
                return ResourceManager.GetString("SignatureNotPendingYourTurn", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Terminated during month only.
        /// </summary>
        public static string TerminatedDuringMonthOnly {
            get {
                return ResourceManager.GetString("TerminatedDuringMonthOnly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Terminated only.
        /// </summary>
        public static string TerminatedOnly {
            get {
                return ResourceManager.GetString("TerminatedOnly", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Title label.
        /// </summary>
        public static string TitleLabel {
            get {
                return ResourceManager.GetString("TitleLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Year label.
        /// </summary>
        public static string YearLabel {
            get {
                return ResourceManager.GetString("YearLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Stander net.
        /// </summary>
        public static string standerNet {
            get {
                return ResourceManager.GetString("standerNet", resourceCulture);
            }
        }
    }
}
