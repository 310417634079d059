/*
 * Declares the asynchronous contract the web layer calls for administrative-communication data. It
 * covers authorities and user authority rights, lookup tables, tracks, delegations, templates,
 * employee transactions, decisions, incoming and outgoing transactions, their reply flow,
 * enquiries, notes, dashboards and referrals. Every member returns a Task wrapping a
 * WebApiResponse of its payload, so callers await the call and then read the result out of that
 * wrapper. Most lookup groups share one shape: a paged search, a fetch by id, an add, an edit
 * taking the model plus the id, and a delete by id. Several features pair a Prepare call returning
 * a model with a Save or Add call taking one, but the interface itself holds no state and enforces
 * no call order.
 */
using Models.AdminComm;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.AdminComm.IServices
{
    /// <summary>
    /// An implementing class must supply every member, including each pair of same-named overloads
    /// (GetPriorityDegrees, GetTransactionTypes, GetEmpTransactionComments), which the compiler
    /// tells apart only by their parameter lists.
    /// </summary>
    public interface IApiAdminCommService
    {
        /// <summary>
        /// The contract accepts null for locationCode because it is a byte?, and any concrete code
        /// must fit a byte's 0–255 range. Paging settings travel in the PagingRequest, and the page
        /// comes back as a PagingResult.
        /// </summary>
        Task<WebApiResponse<PagingResult<AuthorityModel>>> GetAuthoritiesSearch(byte? locationCode, PagingRequest paging);
        /// <summary>
        /// This is the only member that exposes IReadOnlyList rather than List&lt;T&gt;. Callers
        /// holding only this type cannot add or remove items through it.
        /// </summary>
        Task<WebApiResponse<IReadOnlyList<AuthorityModel>>> GetAuthoritiesList();
        /// <summary>
        /// Delete, add and edit in this group all report an int payload, while the fetch by id
        /// returns the single model.
        /// </summary>
        Task<WebApiResponse<int>> DeleteAuthority(int id);
        Task<WebApiResponse<int>> AddAuthority(AuthorityModel model);
        /// <summary>
        /// The id travels as a separate argument next to the model, so the caller supplies the
        /// record key explicitly rather than relying on a value carried inside the model.
        /// </summary>
        Task<WebApiResponse<int>> EditAuthority(AuthorityModel model, int id);
        Task<WebApiResponse<AuthorityModel>> GetAuthorityById(int id);
        /// <summary>
        /// Takes a plain byte, so a location must always be given here. This contrasts with
        /// GetAuthoritiesByLocationOther, whose byte? also admits null.
        /// </summary>
        Task<WebApiResponse<List<AuthorityModel>>> GetAuthorityByLoactionCode(byte locationCode);
        /// <summary>
        /// Location codes arrive here as a List&lt;int&gt; instead of the byte used by most
        /// members. Values above 255 therefore pass this signature even though they could not be
        /// handed to a byte parameter without an explicit cast.
        /// </summary>
        Task<WebApiResponse<List<AuthorityModel>>> GetAuthoritiesUserLocations(List<int> srchUserLocations);
        Task<WebApiResponse<List<AuthorityModel>>> GetAuthoritiesByLocationOther(byte? locationCode);
        /// <summary>
        /// Both arguments are required. userCode is an int and locationCode is a byte, so an int
        /// location held by the caller needs an explicit cast. In an unchecked context that cast
        /// wraps, for example 300 becomes 44.
        /// </summary>
        Task<WebApiResponse<List<AuthorityModel>>> GetUserAuthorities(int userCode, byte locationCode);

        /// <summary>
        /// Filtering and paging both come in one UserAuthoritySearch object rather than a separate
        /// PagingRequest.
        /// </summary>
        Task<WebApiResponse<PagingResult<SecurityUserAuthorityModel>>> GetUserAuthoritiesSearch(UserAuthoritySearch searchModel);
        Task<WebApiResponse<SecurityUserAuthorityModel>> GetUserAuthorityById(int id);
        Task<WebApiResponse<int>> EditUserAuthority(SecurityUserAuthorityModel model, int id);
        Task<WebApiResponse<int>> AddUserAuthority(SecurityUserAuthorityModel model);
        Task<WebApiResponse<int>> DeleteUserAuthority(int id);
        /// <summary>
        /// Returns a single SecurityUserModel for a location, whereas the ByFilter variant below
        /// returns a list narrowed additionally by securityUserCode.
        /// </summary>
        Task<WebApiResponse<Models.Common.SecurityUserModel>> GetSecurityUserByLocation(byte locationCode);
        Task<WebApiResponse<List<Models.Common.SecurityUserModel>>> GetSecurityUserByLocationByFilter(byte locationCode, int securityUserCode);
        /// <summary>
        /// groupId is required and userId is nullable; the same pair of parameters recurs in
        /// GetUserTransType, GetUserExportAuthority, GetUserTransactionContent and
        /// GetUserReplayContent.
        /// </summary>
        Task<WebApiResponse<List<SecurityUserLevelModel>>> GetUserTypeLevel(int groupId, int? userId);
        Task<WebApiResponse<List<SecurityUserTransTypeModel>>> GetUserTransType(int groupId, int? userId);
        /// <summary>
        /// Unlike its neighbours this member also takes a location, and it takes it as an int. A
        /// byte location converts to it implicitly.
        /// </summary>
        Task<WebApiResponse<List<SecurityUserExportAuthorityModel>>> GetUserExportAuthority(int groupId, int? userId, int locationCode);
        /// <summary>
        /// All privilege settings to save arrive in one UserAdminCommPrivilegeSearchModel, and the
        /// outcome is reported as an int payload.
        /// </summary>
        Task<WebApiResponse<int>> SaveUserAdminCommPrivilege(UserAdminCommPrivilegeSearchModel searchModel);
        /// <summary>
        /// Paged overload. The parameterless GetPriorityDegrees below shares the name, and a call
        /// with no arguments binds to that one instead.
        /// </summary>
        Task<WebApiResponse<PagingResult<PriorityDegreeModel>>> GetPriorityDegrees(PagingRequest paging);
        Task<WebApiResponse<List<PriorityDegreeModel>>> GetPriorityDegrees();
        Task<WebApiResponse<PriorityDegreeModel>> GetPriorityById(int id);
        Task<WebApiResponse<int>> EditPriorityDegree(PriorityDegreeModel model, int id);
        Task<WebApiResponse<int>> AddPriorityDegree(PriorityDegreeModel model);
        Task<WebApiResponse<int>> DeletePriorityDegree(int id);


        /// <summary>
        /// Paged overload of GetTransactionTypes. The parameterless overload further down and
        /// GetAllTransactionTypes both return a plain List&lt;TransactionTypeModel&gt;, so the
        /// three differ only by paging and by name.
        /// </summary>
        Task<WebApiResponse<PagingResult<TransactionTypeModel>>> GetTransactionTypes(PagingRequest paging);
        Task<WebApiResponse<List<TransactionTypeModel>>> GetAllTransactionTypes();
        Task<WebApiResponse<TransactionTypeModel>> GetTransactionTypeById(int id);
        Task<WebApiResponse<int>> EditTransactionType(TransactionTypeModel model, int id);
        Task<WebApiResponse<int>> AddTransactionType(TransactionTypeModel model);
        Task<WebApiResponse<int>> DeleteTransactionType(int id);
        Task<WebApiResponse<List<TransactionTypeModel>>> GetTransactionTypes();
        /// <summary>
        /// Narrows transaction types to one employee given by empCode.
        /// </summary>
        Task<WebApiResponse<List<TransactionTypeModel>>> GetTransactionTypesByEmployee(int empCode);

        Task<WebApiResponse<PagingResult<DecisionTypeModel>>> GetDecisionTypes(PagingRequest paging);
        Task<WebApiResponse<DecisionTypeModel>> GetDecisionTypeById(int id);
        Task<WebApiResponse<int>> EditDecisionType(DecisionTypeModel model, int id);
        Task<WebApiResponse<int>> AddDecisionType(DecisionTypeModel model);
        Task<WebApiResponse<int>> DeleteDecisionType(int id);
        /// <summary>
        /// Unpaged counterpart to GetDecisionTypes, returning the whole list.
        /// </summary>
        Task<WebApiResponse<List<DecisionTypeModel>>> GetDecisionTypeList();

        Task<WebApiResponse<PagingResult<TransactionStatusModel>>> GetTransactionStatus(PagingRequest paging);
        Task<WebApiResponse<TransactionStatusModel>> GetTransactionStatusById(int id);
        Task<WebApiResponse<int>> EditTransactionStatus(TransactionStatusModel model, int id);
        Task<WebApiResponse<int>> AddTransactionStatus(TransactionStatusModel model);
        Task<WebApiResponse<int>> DeleteTransactionStatus(int id);
        Task<WebApiResponse<List<TransactionStatusModel>>> GetTransactionStatusList();
        /// <summary>
        /// A second unpaged status list next to GetTransactionStatusList. The name is kept as it
        /// stands, so callers must spell it the same way.
        /// </summary>
        Task<WebApiResponse<List<TransactionStatusModel>>> GetTransactionStatusesFilterd();

        /// <summary>
        /// TransactionTypeCode is nullable, so the contract admits null for it. Because the
        /// parameter name is capitalised, a named argument must be written TransactionTypeCode:
        /// exactly.
        /// </summary>
        Task<WebApiResponse<PagingResult<TrackModel>>> GetAcTracks(PagingRequest paging, int? TransactionTypeCode);
        Task<WebApiResponse<List<TrackModel>>> GetAcTrackList();
        Task<WebApiResponse<TrackModel>> GetAcTrackById(int id);
        Task<WebApiResponse<int>> EditAcTrack(TrackModel model, int id);
        Task<WebApiResponse<int>> AddAcTrack(TrackModel model);
        Task<WebApiResponse<int>> DeleteAcTrack(int id);

        /// <summary>
        /// Paging and filters come together in AcEmployeeTrackSearchModel rather than in a
        /// PagingRequest.
        /// </summary>
        Task<WebApiResponse<PagingResult<EmployeeTrackModel>>> GetAcEmpTracks(AcEmployeeTrackSearchModel empTrackSearch);
        /// <summary>
        /// Looks up one employee track by the pair employeeCode and transactionTypeCode instead of
        /// a single id.
        /// </summary>
        Task<WebApiResponse<EmployeeTrackModel>> GetAcEmpTrack(int employeeCode, int transactionTypeCode);
        Task<WebApiResponse<List<EmployeeTrackModel>>> GetAcEmpTrackByEmpId(int employeeId);
        /// <summary>
        /// Returns a bool payload rather than a list, answering for all employees described in the
        /// search model at once.
        /// </summary>
        Task<WebApiResponse<bool>> CheckEmployeesHaveTrack(CheckEmployeesHaveTrackSearchModel searchModel);
        Task<WebApiResponse<int>> DeleteEmpTrack(int id);
        /// <summary>
        /// Add and edit both take the same AcEmployeeTrackSaveModel. Edit has no separate id
        /// argument, unlike most edit members here, so any key must travel inside that model.
        /// </summary>
        Task<WebApiResponse<int>> AddAcEmpTracks(AcEmployeeTrackSaveModel search);
        Task<WebApiResponse<int>> EditAcEmpTracks(AcEmployeeTrackSaveModel search);

        Task<WebApiResponse<PagingResult<ActionTypeModel>>> GetAllActionTypesSearch(PagingRequest paging);
        Task<WebApiResponse<List<ActionTypeModel>>> GetActionTypesList();
        Task<WebApiResponse<int>> DeleteActionType(int id);
        Task<WebApiResponse<ActionTypeModel>> GetActionTypeById(int id);
        Task<WebApiResponse<int>> AddActionType(ActionTypeModel model);
        Task<WebApiResponse<int>> EditActionType(ActionTypeModel model, int id);

        /// <summary>
        /// Filtering and paging arrive together in AuthorityDelegationSearchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<AuthorityDelegationModel>>> GetAuthorityDelegationSearch(AuthorityDelegationSearchModel searchModel);
        Task<WebApiResponse<int>> DeleteAuthorityDelegation(int id);
        Task<WebApiResponse<AuthorityDelegationModel>> GetAuthorityDelegationById(int id);
        Task<WebApiResponse<int>> AddAuthorityDelegation(AuthorityDelegationModel model);
        Task<WebApiResponse<int>> EditAuthorityDelegation(AuthorityDelegationModel model, int id);

        Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetUserTransactionContent(int groupId, int? userId);
        Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetUserReplayContent(int groupId, int? userId);
        /// <summary>
        /// emailTemplateTypeCode is nullable while userCode is required; the unfiltered sibling
        /// GetAllTransactionTemplateByType drops the user argument.
        /// </summary>
        Task<WebApiResponse<List<TransactionTemplateModel>>> GetEmailTemplateByTypeAndUserPrivilege(int? emailTemplateTypeCode, int userCode);
        Task<WebApiResponse<List<TransactionTemplateModel>>> GetAllTransactionTemplateByType(int? emailTemplateTypeCode);
        Task<WebApiResponse<int>> SaveUserAdminTemplatePrivilege(UserAdminTemplatePrivilegeSearchModel searchModel);
        Task<WebApiResponse<PagingResult<TransactionTemplateModel>>> GetAllTransactionTemplateSearch(TransactionTemplateSearchModel searchModel);
        Task<WebApiResponse<List<SecurityUserTemplateModel>>> SecurityUserTemplatePrivilegeRead(SecurityUserTemplatePrivilegeSearchModel searchModel);
        /// <summary>
        /// Both codes are required ints, so this member has no overload that omits the template
        /// type.
        /// </summary>
        Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetSecurityUserListByTemplateCode(
            int transactionTemplateCode, int emailTemplateTypeCode);
        Task<WebApiResponse<TransactionTemplateModel>> GetTemplateDetail(int id);
        Task<WebApiResponse<int>> DeleteTransactionTemplate(int id);
        Task<WebApiResponse<TransactionTemplateModel>> GetTransactionTemplateById(int id);
        /// <summary>
        /// Saves a whole list of template privileges in one call, returning an int payload.
        /// </summary>
        Task<WebApiResponse<int>> SaveUserTemplatePrivilege(List<SecurityUserTemplateModel> userTransactionTemplateLst);
        Task<WebApiResponse<int>> AddTransactionTemplate(TransactionTemplateModel model);
        Task<WebApiResponse<int>> EditTransactionTemplate(TransactionTemplateModel model, int id);
        /// <summary>
        /// Takes a List&lt;int&gt; of ids and returns EmailTemplateModel from the Models.Common
        /// namespace, fully qualified here as written.
        /// </summary>
        Task<WebApiResponse<List<Models.Common.EmailTemplateModel>>> GetTransactionTemplateTypeByIDz(List<int> idz);

        Task<WebApiResponse<PagingResult<TransactionCategoryModel>>> GetAllTransactionCategoriesSearch(PagingRequest pagingRequest);
        Task<WebApiResponse<TransactionCategoryModel>> GetTransactionCategoryById(int id);
        Task<WebApiResponse<int>> EditTransactionCategory(TransactionCategoryModel model, int id);
        Task<WebApiResponse<int>> AddTransactionCategory(TransactionCategoryModel model);
        Task<WebApiResponse<int>> DeleteTransactionCategory(int id);
        Task<WebApiResponse<List<TransactionCategoryModel>>> GetTransactionCategories();

        /// <summary>
        /// From this group on, add and edit report a bool payload while delete still reports an
        /// int.
        /// </summary>
        Task<WebApiResponse<PagingResult<EmpTransactionModel>>> GetEmpTransactionAllSearch(EmpTransactionSearch search);
        Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionHistories_Read(int transCode);
        Task<WebApiResponse<bool>> AddEmpTransaction(EmpTransactionModel model);
        Task<WebApiResponse<bool>> EditEmpTransaction(EmpTransactionModel model, int id);
        Task<WebApiResponse<int>> DeleteEmpTransaction(int id);
        Task<WebApiResponse<EmpTransactionModel>> GetEmpTransactionById(int id);
        /// <summary>
        /// Besides the id, closing carries a free-text comment string.
        /// </summary>
        Task<WebApiResponse<bool>> CloseEmpTransaction(int id, string comment);
        Task<WebApiResponse<bool>> UpdateTransactionHistoryReceiving(int id);
        /// <summary>
        /// isReferral defaults to false. C# binds an interface parameter's default at the call site
        /// from the declared type, so calls through this interface get false even if an
        /// implementing class declares another default.
        /// </summary>
        Task<WebApiResponse<EmpTransactionModel>> GetEmpTransactionDetails(int id, bool isReferral = false);
        Task<WebApiResponse<EmpTransactionModel>> GetTransactionMinDetail(int id);
        Task<WebApiResponse<bool>> EmpAcceptTransaction(AcceptTransactionModel model);
        /// <summary>
        /// Returns a dedicated UpdateTransactionCustomDataModel for one id, and
        /// UpdateEmpTransaction takes an AcceptTransactionModel rather than that type.
        /// </summary>
        Task<WebApiResponse<UpdateTransactionCustomDataModel>> PrepareUpdateTransaction(int id);
        Task<WebApiResponse<bool>> UpdateEmpTransaction(AcceptTransactionModel model);
        Task<WebApiResponse<bool>> EmpTransRequestUpdate(UpdateRequestTransactionModel model);
        Task<WebApiResponse<bool>> AddDecision(DecisionModel model);
        Task<WebApiResponse<bool>> EditDecision(DecisionModel model, int id);
        Task<WebApiResponse<int>> DeleteDecision(int id);
        Task<WebApiResponse<DecisionModel>> GetDecisionById(int id);
        /// <summary>
        /// Paging and filters come together in DecisionSearch.
        /// </summary>
        Task<WebApiResponse<PagingResult<DecisionModel>>> GetAllDecisionSearch(DecisionSearch paging);
        Task<WebApiResponse<List<DecisionLocationModel>>> GetDecisionLocations(DecisionCustomSearch search);
        Task<WebApiResponse<List<DecisionAuthorityModel>>> GetDecisionAuthorities(DecisionCustomSearch search);
        /// <summary>
        /// The serial is returned as a string. decisionYear is a byte, so only values 0–255 fit and
        /// a four-digit year cannot be passed. locationCode here is an int rather than a byte.
        /// </summary>
        Task<WebApiResponse<string>> GetNextDecisionSerial(int decisionTypeCode, byte decisionYear, int locationCode);
        Task<WebApiResponse<DecisionModel>> GetDecisionDetailAndMarkAsRead(int decisionCode);
        #region TransactionEnquiry

        Task<WebApiResponse<PagingResult<EmpTransactionModel>>> GetEmpTransactionArchiveSearch(EmpTransactionSearch search);
        Task<WebApiResponse<PagingResult<TransactionModel>>> GetArchivedTransactionsSearch(TransactionSearch search);

        Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetTransactionEnquirySearch(TransactionSearch search);
        Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetTransEnquiryByAuthority(TransactionSearch search);

        Task<WebApiResponse<TransEnquiryReplyPrepareSaveModel>> GetPrepareTransEnquiryReplyForSave(int? transactionEnquiryId);
        Task<WebApiResponse<bool>> SaveTransactionEnquiryReply(TransactionEnquiryReplyModel model);
        Task<WebApiResponse<List<Reply>>> TransactionReplyDetails(int? transactionEnquiryId);
        /// <summary>
        /// The payload is int?, so even a response that arrives can carry null. Callers must check
        /// HasValue before using the number.
        /// </summary>
        Task<WebApiResponse<int?>> GetTransactionSerialByNotificationCode(int notificationCode);
        #endregion


        #region TransactionNotes

        Task<WebApiResponse<List<TransactionNotesModel>>> GetAllByTransactionCode(int transactionCode);
        Task<WebApiResponse<TransactionNotesModel>> GetTransactionNotesById(int id);
        Task<WebApiResponse<bool>> EditTransactionNotes(TransactionNotesModel model, int id);
        Task<WebApiResponse<bool>> AddTransactionNotes(TransactionNotesModel model);

        #endregion


        #region Outgoing

        Task<WebApiResponse<PagingResult<TransactionModel>>> GetOutgoingTransactionSearch(TransactionSearch search);

        /// <summary>
        /// id is nullable while locationCode is required.
        /// </summary>
        Task<WebApiResponse<OutgoingTransactionPrepareSaveModel>> GetOutgoingTransactionPrepareForSave(int? id, byte locationCode);

        Task<WebApiResponse<bool>> AddOutgoingTransaction(TransactionModel model);
        Task<WebApiResponse<bool>> EditOutgoingTransaction(TransactionModel model, int id);
        /// <summary>
        /// Deletion needs an ACMode int besides the id. The capitalised name matters for named
        /// arguments.
        /// </summary>
        Task<WebApiResponse<bool>> DeleteOutgoingTransaction(int id, int ACMode);
        Task<WebApiResponse<List<Models.Common.SecurityUserModel>>> GetAuthorityUsers(int authorityCode);

        /// <summary>
        /// This variant adds isExternal and authorityCode to the arguments of
        /// GetOutgoingTransactionPrepareForSave.
        /// </summary>
        Task<WebApiResponse<OutgoingTransactionPrepareSaveModel>> GetOutgoingTransactionPrepareForSaveAC(int? id, byte locationCode, bool isExternal, int authorityCode);

        Task<WebApiResponse<bool>> AddACOutgoingTransaction(TransactionModel model);
        Task<WebApiResponse<bool>> EditACOutgoingTransaction(TransactionModel model, int id);

        #endregion

        #region TransactionFlow

        /// <summary>
        /// TransactionFlowSearch is shared by this and the next three members, so one search object
        /// can drive the index, related incoming transactions, paged replies and flow content.
        /// </summary>
        Task<WebApiResponse<TransactionFlowPrepareIndexModel>> TransactionFlowPrepareIndex(TransactionFlowSearch search);
        Task<WebApiResponse<List<TransactionModel>>> GetIncomingTransactionRelated(TransactionFlowSearch search);
        Task<WebApiResponse<PagingResult<TransactionReplyModel>>> GetPagingTransactionReplies(TransactionFlowSearch search);
        Task<WebApiResponse<TransactionModel>> GetFlowContentReplies(TransactionFlowSearch search);

        Task<WebApiResponse<List<TransactionHistoryModel>>> GetTransactionHistories(int transactionCode);
        Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionComments(int empTransactionCode);
        Task<WebApiResponse<List<TransactionAuthorityModel>>> GetTransactionAuthorities(int transactionCode);
        Task<WebApiResponse<List<TransactionAuthorityImageModel>>> GetTransactionAuthorityImageForTransactionFlow(int transactionCode);

        /// <summary>
        /// transactionCode is required and the reply id is nullable, alongside the location.
        /// </summary>
        Task<WebApiResponse<TransactionFlowPrepareSaveModel>> GetTransactionFlowPrepareForSave(int transactionCode, int? id, byte locationCode);
        Task<WebApiResponse<bool>> TransactionFlowCheckCanAddReply(TransactionFlowSearch model);

        Task<WebApiResponse<bool>> AddTransactionFlow(TransactionReplyModel model);
        Task<WebApiResponse<bool>> EditTransactionFlow(TransactionReplyModel model, int id);
        Task<WebApiResponse<bool>> DeleteTransactionFlow(int id);
        /// <summary>
        /// Takes a reply code rather than a transaction code, plus the location and an
        /// isMainLocation flag.
        /// </summary>
        Task<WebApiResponse<TransFlowPrepareReferralReplyModel>> GetTransactionFlowPrepareReferralReply(int transactionReplyCode, byte locationCode, bool isMainLocation);
        Task<WebApiResponse<bool>> SaveReferralReply(TransactionReplyModel model);
        // For AC 
        Task<WebApiResponse<TransactionFlowPrepareSaveModel>> GetTransactionFlowPrepareSaveAC(int transactionCode, int? id, byte locationCode, int userAuthorityCode);

        /// <summary>
        /// Unlike EditTransactionFlow, the edit variant below takes only the model, so any key must
        /// be carried inside TransactionReplyModel.
        /// </summary>
        Task<WebApiResponse<bool>> TransactionFlowAddAC(TransactionReplyModel model);
        Task<WebApiResponse<bool>> TransactionFlowEditAC(TransactionReplyModel model);

        #endregion

        #region Incoming 

        Task<WebApiResponse<TransactionModel>> GetTransactionDetails(int transactionCode);
        Task<WebApiResponse<PagingResult<TransactionModel>>> GetIncomingTransactionSearch(TransactionSearch search);
        Task<WebApiResponse<List<TransactionModel>>> GetIncomingTransactionList(TransactionSearch search);
        Task<WebApiResponse<IncomingTransactionReferralPrepareModel>> GetPrepareIncomingTransactionReferral(int transactionCode, bool isExternal);
        Task<WebApiResponse<bool>> SaveIncomingTransactionReferral(TransactionModel model);
        Task<WebApiResponse<TransactionModel>> GetIncomingTransactionById(int transactionCode);

        /// <summary>
        /// Three required ints. CurrentUserAuthorityCode is capitalised, which matters only when it
        /// is passed as a named argument.
        /// </summary>
        Task<WebApiResponse<bool>> EditTransactionChangePriority(int transactionCode, int priorityDegreeCode, int CurrentUserAuthorityCode);
        /// <summary>
        /// Saves a list of relations in one call and reports a bool payload.
        /// </summary>
        Task<WebApiResponse<bool>> SaveTransactionRelated(List<TransactionRelatedModel> transactionRelated);

        Task<WebApiResponse<IncomingPrepareSendTransEnquiryModel>> GetPrepareSendTransEnquiry(int transactionCode);
        Task<WebApiResponse<bool>> SaveIncomingTransEnquiry(TransactionEnquiryModel model);
        /// <summary>
        /// Enquiries are paged with a plain PagingRequest alongside the transaction code.
        /// </summary>
        Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetIncomingTransactionEnquiry(int transactionCode, PagingRequest pagingRequest);
        /// <summary>
        /// Takes an enquiry id and an isEdit flag and returns the enquiry model itself rather than
        /// a status value.
        /// </summary>
        Task<WebApiResponse<TransactionEnquiryModel>> EditTransactionEnquiry(int transactionEnquiryId, bool isEdit);

        Task<WebApiResponse<IncomingTransPrepareStatisticsModel>> GetIncomingStatistics(TransactionSearch search);
        #endregion


        #region TransactionFeatures


        Task<WebApiResponse<List<TransactionAuthorityModel>>> GetFeatureTransAuthorities(TransFeatureAuthoritySearchModel searchDto);
        Task<WebApiResponse<List<TransactionAuthorityImageModel>>> GetAuthoritiesForSendTransactionImage(TransFeatureTransImageSearchModel searchDto);
        /// <summary>
        /// Sends a list of authority images in one call. The current location travels separately as
        /// a byte.
        /// </summary>
        Task<WebApiResponse<bool>> SendTransactionImageToAuthorities(List<TransactionAuthorityImageModel> transactionAuthorities, byte currentLocationCode);
        Task<WebApiResponse<bool>> SendToAuthoritiesSave(TransFeatureSendToAuthoritiesSaveModel model);
        Task<WebApiResponse<bool>> CloseTransaction(TransFeatureCloseTransactionSaveModel model);
        Task<WebApiResponse<bool>> ClearTransactions(int id);
        Task<WebApiResponse<TransFeaturePrepareSendEmailModel>> GetFeaturePrepareSendEmail(TransFeatureSendEmailSearch searchDto);
        Task<WebApiResponse<bool>> SaveFeatureSendEmail(TransFeatureSendEmailSaveModel dto);
        /// <summary>
        /// locationCode is an int here while the two codes are nullable; isDelegate is a required
        /// flag.
        /// </summary>
        Task<WebApiResponse<List<TransactionAuthorityModel>>> GetUserExportAuthorities(int locationCode, int? transAuthorityCode, int? transactionCode, bool isDelegate);
        /// <summary>
        /// Two locations are passed, both as bytes, so each must lie within 0–255.
        /// </summary>
        Task<WebApiResponse<FeaturePrepareReferralMainCompanyModel>> GetPrepareReferralToMainCompany(int id, byte mainLocationCode, byte locationCode);
        Task<WebApiResponse<bool>> SaveReferralToMainCompany(FeatureReferralMainCompanySaveModel dto);
        #endregion

        #region Transaction Dashboard
        Task<WebApiResponse<List<AuthorityModel>>> GetPendingAuthorities(int transactionCode);
        /// <summary>
        /// Revoking takes the record id, a transSource int and two authority codes, all required.
        /// </summary>
        Task<WebApiResponse<bool>> RevokeTransactionReferral(int id, int transSource, int aCAuthorityCode, int userAuthorityCode);

        Task<WebApiResponse<List<PendingTransactionLocationModel>>> GetPendingTransactionLocation(TransactionSearch search);

        Task<WebApiResponse<AdminCommDashboardPrepareIndexModel>> GetAdminCommDashboardPrepareIndex(TransactionSearch search);
        /// <summary>
        /// authorityCode is nullable while acMode and locationCode are required. The pending
        /// variant below adds the acAuthorityCode and ceoAuthorityCode arguments.
        /// </summary>
        Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionsStatistics(int? authorityCode, int acMode, byte locationCode);
        Task<WebApiResponse<List<TransactionStatistic>>> GetDashboardTransactionsPending(int? authorityCode, int acAuthorityCode, int ceoAuthorityCode, int acMode, byte locationCode);

        /// <summary>
        /// Statistics and all-statistics share TransactionAuthoritiesStatisticsSearch, while the
        /// percentage member takes its own search type.
        /// </summary>
        Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesStatistics(TransactionAuthoritiesStatisticsSearch search);
        Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesPercentage(TransactionAuthoritiesPercentageSearch search);
        Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesAllStatistics(TransactionAuthoritiesStatisticsSearch search);
        /// <summary>
        /// The year comes as an int and locations as a List&lt;int&gt;. The payload is ChartModel
        /// from Models.Dashboard rather than TransactionStatistic.
        /// </summary>
        Task<WebApiResponse<List<Models.Dashboard.ChartModel>>> GetTransactionAuthStatisticsPerMonth(int srchPYear, List<int> srchUserLocations);
        /// <summary>
        /// Both filters are nullable: an int authority code and a byte location.
        /// </summary>
        Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionsEnquiryStatistics(int? srcAuthorityCode, byte? currentUserLocationCode);
        /// <summary>
        /// Takes the same arguments as GetDashboardTransactionsPending plus a type int, and returns
        /// transaction models instead of statistics.
        /// </summary>
        Task<WebApiResponse<List<TransactionModel>>> GetTransactionModelsPending(int? authorityCode, int acAuthorityCode, int ceoAuthorityCode, int acMode, int type, byte locationCode);
        #endregion

        #region EmpTrans Referral
        /// <summary>
        /// Prepares a referral from one employee transaction id and a byte location.
        /// </summary>
        Task<WebApiResponse<PrepareEmpTransactionReferralModel>> GetPrepareEmpTransactionReferral(int id, byte locationCode);
        Task<WebApiResponse<List<EmpTransactionFileModel>>> GetEmpTransactionOldAttachments(int empTransactionCode);
        /// <summary>
        /// Overload of GetEmpTransactionComments. isVisible is a bool? with no default, so a call
        /// with a single int binds to the one-parameter overload declared earlier.
        /// </summary>
        Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionComments(int id, bool? isVisible);
        Task<WebApiResponse<bool>> SaveEmpTransactionReferral(TransactionModel dto);
        #endregion

        #region Other Methods

        /// <summary>
        /// Takes no arguments, so anything that narrows the notifications cannot come from the
        /// caller through this signature.
        /// </summary>
        Task<WebApiResponse<List<Models.Common.NotificationModel>>> GetACActionNotifications();

        /// <summary>
        /// Authority ids come in as a List&lt;int&gt;.
        /// </summary>
        Task<WebApiResponse<List<TransactionModel>>> GetActiveInOutTransactions(List<int> myAuthoritiesIdz);
        Task<WebApiResponse<List<AuthorityDelegationModel>>> GetAuthorityDelegation();
        /// <summary>
        /// Narrows users at a location by a free-text filter string.
        /// </summary>
        Task<WebApiResponse<List<Models.Common.SecurityUserModel>>> GetSecurityUserFilterByLocation(byte locationCode, string filter);
        Task<WebApiResponse<List<TransactionStatusModel>>> GetEmpTransactionStatuses();
        Task<WebApiResponse<List<SecurityUserLevelModel>>> GetUserTypeLevels();
        /// <summary>
        /// Marks receipt for one notificationCode across a list of authority codes in a single
        /// call.
        /// </summary>
        Task<WebApiResponse<bool>> ReceivingTransactionAuthorityImage(int notificationCode, List<int> authorityCodes);
        /// <summary>
        /// This and the next two members take no arguments and return generic LookupModel lists
        /// from Models.Base.
        /// </summary>
        Task<WebApiResponse<List<Models.Base.LookupModel>>> GetTransactionKinds();
        Task<WebApiResponse<List<Models.Base.LookupModel>>> GetExceededDurations();
        Task<WebApiResponse<List<Models.Base.LookupModel>>> GetConfidentialityDegrees();
        #endregion
    }
}
