/*
 * Holds relative request paths as string constants, grouped by region per remote controller. Each
 * value has the form Controller/Action, and in two cases is only the Controller segment. A value
 * is built either by joining a controller-name constant with an action suffix or by spelling the
 * whole path out as a literal. No value carries a host or a leading slash, so each becomes a full
 * address only once joined to a base address. Because the members are const, C# folds each
 * concatenation at compile time and copies the result into every assembly that reads it. A changed
 * path therefore reaches another assembly only when that assembly is recompiled.
 */
namespace ERPWeb.Areas.AdminComm
{
    /// <summary>
    /// Every member is a public const, so callers read the paths through the type name, as
    /// ApiEndPoints.GetAuthoritiesList, without creating an instance.
    /// </summary>
    public class ApiEndPoints
    {
        #region Authority

        /// <summary>
        /// Controller segment for the five paths below. For example, GetAuthoritiesSearch becomes
        /// "Authority" + "/GetAllSearch" = "Authority/GetAllSearch". Changing this one value moves
        /// all five paths to the new controller name together.
        /// </summary>
        public const string Authority = "Authority";
        public const string GetAuthoritiesSearch = Authority + "/GetAllSearch";
        public const string GetAuthorityByLoactionCode = Authority + "/GetAuthorityByLoactionCode";
        public const string GetAuthoritiesByLocationOther = Authority + "/GetAuthoritiesByLocationOther";
        public const string GetUserAuthorities = Authority + "/GetUserAuthorities";
        public const string GetAuthoritiesList = Authority + "/GetAuthoritiesList";

        #endregion

        #region UserAuthorities

        /// <summary>
        /// Prefix for the four UserAuthorities paths. GetSecurityUserByLocation here targets this
        /// controller, while GetSecurityUserFilterByLocation in the AdminCommCommon region reaches
        /// an action with the same name on a different controller.
        /// </summary>
        public const string UserAuthorities = "UserAuthorities";
        public const string GetUserAuthoritiesSearch = UserAuthorities + "/GetAllSearch";
        public const string GetAuthoritiesUserLocations = UserAuthorities + "/GetAuthoritiesUserLocations";
        public const string GetSecurityUserByLocation = UserAuthorities + "/GetSecurityUserByLocation";
        public const string GetSecurityUserByLocationByFilter = UserAuthorities + "/GetSecurityUserByLocationByFilter";

        #endregion

        #region UserAdminCommPrivilege

        /// <summary>
        /// This region joins the controller literal onto each action rather than sharing a
        /// constant. Renaming that controller therefore means editing each of these lines
        /// separately.
        /// </summary>
        public const string GetUserTypeLevel = "UserAdminCommPrivilege" + "/GetUserTypeLevel";
        public const string GetUserTransType = "UserAdminCommPrivilege" + "/GetUserTransType";
        public const string GetUserExportAuthority = "UserAdminCommPrivilege" + "/GetUserExportAuthority";
        /// <summary>
        /// This value is only the controller segment, with no action part. It equals the prefix of
        /// the three paths just above it.
        /// </summary>
        public const string SaveUserAdminCommPrivilege = "UserAdminCommPrivilege";

        #endregion

        #region PriorityDegree

        /// <summary>
        /// Yields PriorityDegree/GetAllSearch and PriorityDegree/GetPriorityDegreeList.
        /// </summary>
        public const string PriorityDegree = "PriorityDegree";
        public const string GetPriorityDegreesSearch = PriorityDegree + "/GetAllSearch";
        public const string GetPriorityDegreeList = PriorityDegree + "/GetPriorityDegreeList";

        #endregion

        #region TransactionType

        /// <summary>
        /// Prefix for three paths. GetTransactionTypesByEmployee resolves to
        /// TransactionType/GetTransactionTypesByEmployee.
        /// </summary>
        public const string TransactionType = "TransactionType";
        public const string GetTransactionTypesSearch = TransactionType + "/GetAllSearch";
        public const string GetTransactionTypesList = TransactionType + "/GetTransactionTypesList";
        public const string GetTransactionTypesByEmployee = TransactionType + "/GetTransactionTypesByEmployee";

        #endregion

        #region AcDecisionType

        public const string AcDecisionType = "AcDecisionType";
        public const string GetDecisionTypesSearch = AcDecisionType + "/GetAllSearch";
        /// <summary>
        /// The action segment here is GetAllList, which does not follow the constant's name. When
        /// looking for where an action is called, search by path value rather than by constant
        /// name.
        /// </summary>
        public const string GetDecisionTypesList = AcDecisionType + "/GetAllList";

        #endregion

        #region TransactionStatus

        public const string TransactionStatus = "TransactionStatus";
        public const string GetTransactionStatusSearch = TransactionStatus + "/GetAllSearch";
        /// <summary>
        /// Has the same value as TransactionStatus, the string "TransactionStatus". It carries no
        /// id segment, so nothing in this path selects a particular record.
        /// </summary>
        public const string GetTransactionStatusById = TransactionStatus;
        public const string GetTransactionStatusList = TransactionStatus + "/GetTransactionStatusList";
        public const string GetTransactionStatusesFilterd = TransactionStatus + "/GetTransactionStatusesFilterd";

        #endregion

        #region AcTrack

        /// <summary>
        /// Yields AcTrack/GetAllSearch and AcTrack/GetAcTrackList.
        /// </summary>
        public const string AcTrack = "AcTrack";
        public const string GetAcTrackSearch = AcTrack + "/GetAllSearch";
        public const string GetAcTrackList = AcTrack + "/GetAcTrackList";

        #endregion

        #region AcEmployeeTrack
        public const string AcEmployeeTrack = "AcEmployeeTrack";
        public const string GetEmpTracksSearch = AcEmployeeTrack + "/GetAllSearch";
        /// <summary>
        /// The action segments GetEmployeeTrack and GetByEmpId differ from the constant names
        /// GetAcEmpTrack and GetAcTrackByEmpId. The constant names are not a guide to the
        /// server-side action.
        /// </summary>
        public const string GetAcEmpTrack = AcEmployeeTrack + "/GetEmployeeTrack";
        public const string GetAcTrackByEmpId = AcEmployeeTrack + "/GetByEmpId";
        public const string CheckEmployeesHaveTrack = AcEmployeeTrack + "/CheckEmployeesHaveTrack";

        #endregion

        #region AcActionType
        public const string AcActionType = "AcActionType";
        public const string GetAllActionTypesSearch = AcActionType + "/GetAllSearch";
        public const string GetActionTypesList = AcActionType + "/GetActionTypesList";

        #endregion

        #region AcAuthorityDelegation

        /// <summary>
        /// Only one path is built from this segment: AcAuthorityDelegation/GetAllSearch.
        /// </summary>
        public const string AcAuthorityDelegation = "AcAuthorityDelegation";
        public const string GetAuthorityDelegationSearch = AcAuthorityDelegation + "/GetAllSearch";

        #endregion

        #region UserAdminTemplatePrivilege

        /// <summary>
        /// All five paths spell out the UserAdminTemplatePrivilege controller in full, since this
        /// region defines no shared constant for it.
        /// </summary>
        public const string GetUserTransactionContent = "UserAdminTemplatePrivilege/GetUserTransactionContent";
        public const string GetUserReplayContent = "UserAdminTemplatePrivilege/GetUserReplayContent";
        public const string GetEmailTemplateByTypeAndUserPrivilege = "UserAdminTemplatePrivilege/GetEmailTemplateByTypeAndUserPrivilege";
        public const string GetAllTransactionTemplateByType = "UserAdminTemplatePrivilege/GetAllTransactionTemplateByType";
        public const string SaveUserAdminTemplatePrivilege = "UserAdminTemplatePrivilege/SaveUserAdminTemplatePrivilege";

        #endregion

        #region TransactionTemplate
        /// <summary>
        /// Only GetAllTransactionTemplateSearch is built from this constant. The six entries after
        /// it repeat the literal "TransactionTemplate/", so changing this value alone leaves them
        /// on the old controller name.
        /// </summary>
        public const string TransactionTemplate = "TransactionTemplate";
        public const string GetAllTransactionTemplateSearch = TransactionTemplate + "/GetAllSearch";
        public const string SecurityUserTemplatePrivilegeRead = "TransactionTemplate/SecurityUserTemplatePrivilegeRead";
        public const string GetSecurityUserListByTemplateCode = "TransactionTemplate/GetSecurityUserListByTemplateCode";
        public const string GetTemplateDetail = "TransactionTemplate/GetTemplateDetail";
        public const string SaveUserTemplatePrivilege = "TransactionTemplate/SaveUserTemplatePrivilege";
        public const string GetTransactionTemplateTypeByIDz = "TransactionTemplate/GetTransactionTemplateTypeByIDz";
        public const string GetTransactionTemplateList = "TransactionTemplate/GetTransactionTemplateList";
        #endregion

        #region TransactionCategory
        /// <summary>
        /// Both paths in this region derive from this segment, for example
        /// TransactionCategory/GetTransactionCategoriesList.
        /// </summary>
        public const string TransactionCategory = "TransactionCategory";

        public const string GetAllTransactionCategoriesSearch = TransactionCategory + "/GetAllSearch";
        public const string GetTransactionCategoriesList = TransactionCategory + "/GetTransactionCategoriesList";
        #endregion

        #region EmployeeTransaction
        /// <summary>
        /// Every path in this region starts with EmpTransaction. CloseEmpTransaction resolves to
        /// EmpTransaction/CloseTransaction, a separate endpoint from FeatureCloseTransaction, which
        /// targets TransactionFeature/CloseTransaction.
        /// </summary>
        public const string EmpTransaction = "EmpTransaction";
        public const string GetEmpTransactionAllSearch = EmpTransaction + "/GetAllSearch";
        public const string GetEmpTransactionHistories_Read = EmpTransaction + "/GetEmpTransactionHistories_Read";

        public const string CloseEmpTransaction = EmpTransaction + "/CloseTransaction";
        public const string GetEmpTransactionDetail = EmpTransaction + "/GetTransactionDetail";
        public const string GetEmpTransactionMinDetail = EmpTransaction + "/GetTransactionMinDetail";

        public const string EmpAcceptTransaction = EmpTransaction + "/AcceptTransaction";

        /// <summary>
        /// The prepare and update steps are two distinct actions on the same controller:
        /// EmpTransaction/PrepareUpdateTransaction and EmpTransaction/UpdateTransaction.
        /// </summary>
        public const string EmpTransPrepareUpdateTransaction = EmpTransaction + "/PrepareUpdateTransaction";
        public const string EmpTransUpdateTransaction = EmpTransaction + "/UpdateTransaction";

        public const string EmpTransRequestUpdate = EmpTransaction + "/RequestUpdate";

        public const string EmpTransUpdateTransactionHistoryReceiving = EmpTransaction + "/UpdateTransactionHistoryReceiving";
        #endregion

        #region Decision
        /// <summary>
        /// Prefix for the five Decision paths. GetDecisionDetailAndMarkAsRead resolves to
        /// Decision/GetDecisionDetailAndMarkAsRead.
        /// </summary>
        public const string Decision = "Decision";
        public const string GetDecisionAllSearch = Decision + "/GetAllSearch";
        public const string GetDecisionLocations = Decision + "/GetDecisionLocations";
        public const string GetDecisionAuthorities = Decision + "/GetDecisionAuthorities";
        public const string GetNextDecisionSerial = Decision + "/GetNext Serial";
        public const string GetDecisionDetailAndMarkAsRead = Decision + "/GetDecisionDetailAndMarkAsRead";
        #endregion

        #region TransactionArchive
        /// <summary>
        /// These two paths target different controllers, EmpTransactionArchive and
        /// TransactionArchive, and neither is built from a shared constant.
        /// </summary>
        public const string GetEmpTransactionArchiveSearch = "EmpTransactionArchive/GetEmpArchievedTransactions";
        public const string GetArchivedTransactionsSearch = "TransactionArchive/GetArchivedTransactions";
        #endregion

        #region TransactionNotes  
        /// <summary>
        /// GetAllNotesByTransactionCode resolves to TransactionNotes/GetAllByTransactionCode.
        /// </summary>
        public const string TransactionNotes = "TransactionNotes";
        public const string GetAllNotesByTransactionCode = TransactionNotes + "/GetAllByTransactionCode";
        #endregion

        #region TransactionEnquiryReply
        /// <summary>
        /// Unlike most regions, the search action here is GetAllTransactionEnquirySearch rather
        /// than GetAllSearch. The resulting path is
        /// TransactionEnquiryReply/GetAllTransactionEnquirySearch.
        /// </summary>
        public const string TransactionEnquiryReply = "TransactionEnquiryReply";
        public const string GetAllTransactionEnquirySearch = TransactionEnquiryReply + "/GetAllTransactionEnquirySearch";
        public const string GetTransEnquiryByAuthority = TransactionEnquiryReply + "/GetTransEnquiryByAuthority";

        public const string GetPrepareTransEnquiryReplyForSave = TransactionEnquiryReply + "/GetPrepareTransEnquiryReplyForSave";

        public const string TransactionReplyDetails = TransactionEnquiryReply + "/TransactionReplyDetails";

        public const string GetTransactionSerial = TransactionEnquiryReply + "/GetTransactionSerial";
        #endregion

        #region OutgoingTransaction
        /// <summary>
        /// The AC paths (GetPrepareToSaveAC, AddACOutgoingTransaction and
        /// EditACOutgoingTransaction) are separate actions from GetPrepareToSave on the same
        /// OutgoingTransaction controller.
        /// </summary>
        public const string OutgoingTransaction = "OutgoingTransaction";
        public const string GetAllOutgoingTransactionSearch = OutgoingTransaction + "/GetAllSearch";
        public const string GetOutgoingTransactionPrepareToSave = OutgoingTransaction + "/GetPrepareToSave";
        public const string GetOutgoingTransactionPrepareToSaveAC = OutgoingTransaction + "/GetPrepareToSaveAC";
        public const string AddACOutgoingTransaction = OutgoingTransaction + "/AddACOutgoingTransaction";
        public const string EditACOutgoingTransaction = OutgoingTransaction + "/EditACOutgoingTransaction";
        public const string GetAuthorityUsers = OutgoingTransaction + "/GetAuthorityUsers";
        #endregion

        #region TransactionFlow
        /// <summary>
        /// Prefix for the sixteen TransactionFlow paths. Here too the constant and action names
        /// often differ: TransactionFlowPrepareIndex resolves to TransactionFlow/PrepareOpenIndex.
        /// </summary>
        public const string TransactionFlow = "TransactionFlow";

        public const string TransactionFlowPrepareIndex = TransactionFlow + "/PrepareOpenIndex";
        public const string GetIncomingTransactionRelated = TransactionFlow + "/GetIncomingTransactionRelated";
        public const string GetTransactionFlowPagingTransactionReplies = TransactionFlow + "/GetPagingTransactionReplies";
        public const string GetTransactionFlowContentReplies = TransactionFlow + "/GetContentReplies";
        public const string GetTransactionHistories = TransactionFlow + "/GetTransactionHistories";
        public const string GetEmpTransactionComments = TransactionFlow + "/GetEmpTransactionComments";
        /// <summary>
        /// This path shares the action name GetTransactionAuthorities with
        /// GetFeatureTransAuthorities but targets TransactionFlow rather than TransactionFeature.
        /// Only the controller segment tells the two endpoints apart.
        /// </summary>
        public const string GetTransactionAuthorities = TransactionFlow + "/GetTransactionAuthorities";
        public const string GetTransactionAuthorityImageForTransactionFlow = TransactionFlow + "/GetTransactionAuthorityImageForTransactionFlow";
        public const string GetTransactionFlowPrepareToSave = TransactionFlow + "/GetPrepareToSave";
        public const string TransactionFlowCheckCanAddReply = TransactionFlow + "/CheckCanAddReply";
        public const string TransactionFlowPrepareReferralReply = TransactionFlow + "/GetPrepareReferralReply";
        public const string TransactionFlowSaveReferralReply = TransactionFlow + "/SaveReferralReply";
        /// <summary>
        /// GetTransactionFlowPrepareSaveAC, TransactionFlowAddAC and TransactionFlowEditAC resolve
        /// to TransactionFlow/GetPrepareToSaveAC, TransactionFlow/AddAC and TransactionFlow/EditAC.
        /// </summary>
        public const string GetTransactionFlowPrepareSaveAC = TransactionFlow + "/GetPrepareToSaveAC";
        public const string TransactionFlowAddAC = TransactionFlow + "/AddAC";
        public const string TransactionFlowEditAC = TransactionFlow + "/EditAC";
        public const string GetTransactionDetails = TransactionFlow + "/GetTransactionDetails";
        #endregion

        #region IncomingTransaction
        /// <summary>
        /// Prefix for the IncomingTransaction paths. SaveIncomingTransactionReferral resolves to
        /// IncomingTransaction/SaveReferralTransaction, not to an action named after the constant.
        /// </summary>
        public const string IncomingTransaction = "IncomingTransaction";

        public const string GetAllIncomingTransactionSearch = IncomingTransaction + "/GetAllSearch";
        public const string GetIncomingTransactionList = IncomingTransaction + "/GetIncomingTransactionList";

        public const string GetPrepareReferralTransaction = IncomingTransaction + "/GetPrepareReferralTransaction";
        public const string SaveIncomingTransactionReferral = IncomingTransaction + "/SaveReferralTransaction";

        public const string SaveTransactionRelated = IncomingTransaction + "/SaveTransactionRelated";

        public const string GetIncomingTransactionById = IncomingTransaction + "/GetTransactionById";
        public const string EditTransactionChangePriority = IncomingTransaction + "/EditTransactionChangePriority";

        /// <summary>
        /// Enquiry paths come in pairs: GetPrepareSendTransEnquiry goes with SaveTransEnquiry, and
        /// GetTransactionEnquiry goes with EditTransactionEnquiry.
        /// </summary>
        public const string GetIncomingPrepareSendTransEnquiry = IncomingTransaction + "/GetPrepareSendTransEnquiry";
        public const string SaveIncomingTransEnquiry = IncomingTransaction + "/SaveTransEnquiry";

        public const string GetIncomingTransactionEnquiry = IncomingTransaction + "/GetTransactionEnquiry";
        public const string EditIncomingTransactionEnquiry = IncomingTransaction + "/EditTransactionEnquiry";

        public const string GetIncomingStatistics = IncomingTransaction + "/GetStatistics";
        #endregion

        #region TransactionFeature
        /// <summary>
        /// Every TransactionFeature path is a full literal, so renaming that controller means
        /// editing all twelve. GetFeatureTransAuthorities resolves to
        /// TransactionFeature/GetTransactionAuthorities.
        /// </summary>
        public const string GetFeatureTransAuthorities = "TransactionFeature/GetTransactionAuthorities";

        public const string GetFeatureAuthoritiesForSendTransactionImage = "TransactionFeature/GetAuthoritiesForSendTransactionImage";
        /// <summary>
        /// The image step has two paths: GetAuthoritiesForSendTransactionImage lists the
        /// authorities, and SendTransactionImageToAuthorities sends to them.
        /// </summary>
        public const string SendTransactionImageToAuthorities = "TransactionFeature/SendTransactionImageToAuthorities";

        public const string FeatureSendToAuthoritiesSave = "TransactionFeature/SendToAuthoritiesSave";

        public const string FeatureCloseTransaction = "TransactionFeature/CloseTransaction";

        public const string FeatureClearTransactions = "TransactionFeature/ClearTransactions";

        public const string FeatureGetPrepareSendEmail = "TransactionFeature/GetPrepareSendEmail";
        public const string FeatureSaveSendEmail = "TransactionFeature/SaveSendEmail";

        public const string FeatureGetUserExportAuthorities = "TransactionFeature/GetUserExportAuthorities";
        public const string FeatureGetPrepareReferralToMainCompany = "TransactionFeature/GetPrepareReferralToMainCompany";
        public const string FeatureSaveReferralToMainCompany = "TransactionFeature/SaveReferralToMainCompany";
        public const string FeatureGetPendingAuthorities = "TransactionFeature/GetPendingAuthorities";
        public const string RevokeTransactionReferral = "TransactionFeature/RevokeTransactionReferral";
        public const string GetPendingTransactionLocation = "TransactionFeature/GetPendingTransactionLocation";
        #endregion

        #region Dashboard
        /// <summary>
        /// The controller segment here is AdminCommDashboard, not the region name Dashboard. For
        /// example, GetDashboardGetTransactionsPending resolves to
        /// AdminCommDashboard/GetTransactionsPending.
        /// </summary>
        public const string GetAdminCommDashboardPrepareIndex = "AdminCommDashboard/GetPrepareIndex";
        public const string GetTransactionsStatistics = "AdminCommDashboard/GetTransactionsStatistics";
        public const string GetDashboardGetTransactionsPending = "AdminCommDashboard/GetTransactionsPending";
        public const string GetTransactionAuthoritiesStatistics = "AdminCommDashboard/GetTransactionAuthoritiesStatistics";
        public const string GetTransactionsAuthoritiesPercentageDashboard = "AdminCommDashboard/GetTransactionsAuthoritiesPercentageDashboard";
        public const string GetTransactionAuthoritiesAllStatistics = "AdminCommDashboard/GetTransactionAuthoritiesAllStatistics";
        public const string GetTransactionAuthStatisticsPerMonth = "AdminCommDashboard/GetTransactionAuthStatisticsPerMonth";
        public const string GetTransactionsEnquiryStatistics = "AdminCommDashboard/GetTransactionsEnquiryStatistics";
        #endregion

        #region TransactionsPendingStatistics
        /// <summary>
        /// Joining two literals still gives a compile-time constant, here
        /// "TransactionsPendingStatistics/GetTransactionModelsPending".
        /// </summary>
        public const string GetTransactionsPendingStatistics = "TransactionsPendingStatistics" + "/GetTransactionModelsPending";
        #endregion

        #region EmpTransactionFeature
        public const string GetPrepareEmpTransactionReferral = "EmpTransactionFeature/GetPrepareEmpTransactionReferral";

        public const string GetEmpTransactionAttachments = "EmpTransactionFeature/GetEmpTransactionAttachments";

        /// <summary>
        /// Resolves to EmpTransactionFeature/GetEmpTransactionComments. This shares its action name
        /// with GetEmpTransactionComments on TransactionFlow, and only the controller segment
        /// distinguishes them.
        /// </summary>
        public const string GetEmpTransactionFeatureComments = "EmpTransactionFeature/GetEmpTransactionComments";

        public const string SaveEmpTransactionReferral = "EmpTransactionFeature/SaveEmpTransactionReferral";
        #endregion

        #region AdminCommCommon
        /// <summary>
        /// Lookup paths on the AdminCommCommon controller, each written as a full literal.
        /// GetSecurityUserFilterByLocation resolves to AdminCommCommon/GetSecurityUserByLocation.
        /// </summary>
        public const string GetACActionNotifications = "AdminCommCommon/GetACActionNotifications";
        public const string GetActiveInOutTransactions = "AdminCommCommon/GetActiveInOutTransactions";
        public const string GetAuthorityDelegation = "AdminCommCommon/GetAuthorityDelegation";
        public const string GetSecurityUserFilterByLocation = "AdminCommCommon/GetSecurityUserByLocation";
        public const string GetEmpTransactionStatuses = "AdminCommCommon/GetEmpTransactionStatuses";
        public const string GetUserTypeLevels = "AdminCommCommon/GetUserTypeLevels";
        /// <summary>
        /// ReceivingTransactionAuthorityImage is the only path in this region whose action does not
        /// start with Get.
        /// </summary>
        public const string ReceivingTransactionAuthorityImage = "AdminCommCommon/ReceivingTransactionAuthorityImage";
        public const string GetTransactionKinds = "AdminCommCommon/GetTransactionKinds";
        public const string GetExceededDurations = "AdminCommCommon/GetExceededDurations";
        public const string GetConfidentialityDegrees = "AdminCommCommon/GetConfidentialityDegrees";


        #endregion
    }
}
