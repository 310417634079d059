/*
 * Holds the path strings that the workflow code names instead of repeating literals, one per
 * remote operation. Each value is either a bare segment such as "LoanRequest" or a segment and an
 * action part joined by one slash, as in "LoanRequest/GetDetails". Many values are built by
 * concatenating a bare-segment constant, which the compiler folds into a single literal, so
 * editing that base moves every value built from it; values written out in full stay as they are.
 * Apart from the property for positions by section, the members are compile-time constants that
 * are copied into each caller's compiled code, so a caller in another assembly sees a new value
 * only after it is rebuilt. Some distinct names resolve to identical strings, and some entries sit
 * in a region whose segment differs from their own.
 */
namespace ERPWeb.Areas.WorkFlow
{
	/// <summary>
	/// Static, so it cannot be created or inherited; members are read through the type name, as in
	/// ApiEndPoints.LoanRequest. Const members are implicitly static and read-only, so the class
	/// holds no mutable state and needs no constructor or initialization order. The #region blocks
	/// only group lines in the editor: they do not change scope or values, which is why a member
	/// placed between or outside regions behaves the same as any other.
	/// </summary>
	public static class ApiEndPoints
	{
		#region DALTATOServicesCall

		/// <summary>
		/// This is the base segment for the entry below. DALTATOServicesExec resolves at compile
		/// time to "DALTATOServicesCall/DALTATOServicesExec", so a new value here moves both.
		/// </summary>
		public const string DALTATOServicesCall = "DALTATOServicesCall";
		public const string DALTATOServicesExec = DALTATOServicesCall + "/DALTATOServicesExec";

		#endregion

		#region ItemCard

		/// <summary>
		/// Used both as a value on its own and as the prefix for GetItemUnitByCard and
		/// GetItemCarForRequest in the second ItemCard region, which resolve to
		/// "ItemCard/GetItemUnitByCard" and "ItemCard/GetItemCarForRequest". A constant may refer
		/// to another constant declared earlier or later in the same class, so splitting these
		/// across two regions does not change the folded values, as long as no two constants refer
		/// to each other in a cycle.
		/// </summary>
		public const string ItemCard = "ItemCard";

		#endregion ItemCard

		#region ItemUnit

		public const string ItemUnit = "ItemUnit";

		#endregion ItemUnit

		#region ItemCard

		public const string GetItemUnitByCard = ItemCard + "/GetItemUnitByCard";
		public const string GetItemCarForRequest = ItemCard + "/GetItemCarForRequest";
		/// <summary>
		/// Written as a full literal under the CombinedVacationsRequest segment, the same text that
		/// VacationsRequest holds further down, but it is not built from that constant. Editing
		/// VacationsRequest therefore leaves this value at
		/// "CombinedVacationsRequest/CheckEmpHaveFingerprint", and the two must be changed together
		/// to stay on the same segment.
		/// </summary>
		public const string CheckEmpHaveFingerprint = "CombinedVacationsRequest/CheckEmpHaveFingerprint";

		#endregion ItemCard

		#region StoreUserPrivilege

		/// <summary>
		/// No StoreUserPrivilege constant exists, so this value and GetStoreUserIdz each spell the
		/// segment out in full. The member name and the action part differ here: the member says
		/// GetUserPrivilegeStoreIdz while the string ends in "GetStoreIdz", so a text search for
		/// the action part will not find the member name.
		/// </summary>
		public const string GetUserPrivilegeStoreIdz = "StoreUserPrivilege/GetStoreIdz";

		#endregion StoreUserPrivilege

		#region Store

		/// <summary>
		/// A bare segment that no other member in this class is built from. The StoreTransaction
		/// and StoreTransactionRequest values begin with the same letters but are separate
		/// literals, so editing this value does not change them.
		/// </summary>
		public const string Store = "Store";

		#endregion Store

		#region StoreUserPrivilege

		/// <summary>
		/// Shares the StoreUserPrivilege segment with GetUserPrivilegeStoreIdz above; both are
		/// literals, so a new segment has to be typed into both strings.
		/// </summary>
		public const string GetStoreUserIdz = "StoreUserPrivilege/GetStoreUserIdz";

		#endregion StoreUserPrivilege

		#region TransactionType

		public const string TransactionType = "TransactionType";

		#endregion TransactionType

		#region TransactionTypeUserPrivilege

		/// <summary>
		/// The segment and the action part carry the same words, giving
		/// "TransactionTypeUserPrivilege/GetTransactionTypeUserPrivilege". It is not built from
		/// TransactionType, whose text is only the start of this segment.
		/// </summary>
		public const string GetTransactionTypeUserPrivilege = "TransactionTypeUserPrivilege/GetTransactionTypeUserPrivilege";

		#endregion TransactionTypeUserPrivilege

		#region StoreTransaction

		/// <summary>
		/// The StoreTransaction constant on the next line is not used as a prefix here: the five
		/// StoreTransaction values are full literals, so the segment text is repeated in each. The
		/// action part is shorter than the member name, and the value resolves to
		/// "StoreTransaction/GetSerialNo".
		/// </summary>
		public const string GetStoreTransactionSerialNo = "StoreTransaction/GetSerialNo";
		/// <summary>
		/// A bare segment with no action part. Its text matches the start of the four literals
		/// around it, but none of them depends on it.
		/// </summary>
		public const string StoreTransaction = "StoreTransaction";
		public const string SearchStoreTransaction = "StoreTransaction/SearchStoreTransaction";
		public const string SearchStoreTransactionList = "StoreTransaction/SearchStoreTransactionList";
		public const string SaveStoreTransactionSignature = "StoreTransaction/SaveStoreTransactionSignature";

		#endregion StoreTransaction

		#region PrintBusinessCardRequest

		/// <summary>
		/// This group shows the shape that many request types below repeat: a bare segment, a
		/// search action, "GetDetails" and "GetWithOutSigById". The member names vary from group to
		/// group (PrintBusinessCardRequestGetDetails but GetPrintBusinessCardWithOutSigById), while
		/// the action parts are the same, so matching values from different groups differ only in
		/// their segment.
		/// </summary>
		public const string PrintBusinessCardRequest = "PrintBusinessCardRequest";
		public const string SearchPrintBusinessCardRequest = "PrintBusinessCardRequest/SearchPrintBusinessCardRequest";
		public const string PrintBusinessCardRequestGetDetails = "PrintBusinessCardRequest/GetDetails";
		public const string GetPrintBusinessCardWithOutSigById = "PrintBusinessCardRequest/GetWithOutSigById";
		/// <summary>
		/// The member name does not mention its segment; the value is
		/// "PrintBusinessCardRequest/GetAllCardNo".
		/// </summary>
		public const string GetAllCardNo = "PrintBusinessCardRequest/GetAllCardNo";

		#endregion PrintBusinessCardRequest

		#region ScholarshipRequest

		/// <summary>
		/// Follows the same four-part request shape as PrintBusinessCardRequest: bare segment,
		/// SearchScholarshipRequest, GetDetails and GetWithOutSigById, all written as literals.
		/// </summary>
		public const string ScholarshipRequest = "ScholarshipRequest";
		public const string SearchScholarshipRequest = "ScholarshipRequest/SearchScholarshipRequest";
		public const string ScholarshipRequestGetDetails = "ScholarshipRequest/GetDetails";
		public const string GetScholarshipWithOutSigById = "ScholarshipRequest/GetWithOutSigById";
		#endregion ScholarshipRequest

		#region TargetRequest

		/// <summary>
		/// Declared before the bare TargetRequest segment. Declaration order has no effect on
		/// constants in C#, and this value is a literal in any case, resolving to
		/// "TargetRequest/UpdateTargetRequest".
		/// </summary>
		public const string UpdateTargetRequest = "TargetRequest/UpdateTargetRequest";
		public const string TargetRequest = "TargetRequest";
		public const string SearchTargetRequest = "TargetRequest/SearchTargetRequest";
		public const string TargetRequestGetDetails = "TargetRequest/GetDetails";
		public const string GetTargetWithOutSigById = "TargetRequest/GetWithOutSigById";
		/// <summary>
		/// These two TargetRequest actions are written as literals, so they do not follow a change
		/// to the TargetRequest constant two lines up.
		/// </summary>
		public const string GetMeasureCategoryCodesByEmployee = "TargetRequest/GetMeasureCategoryCodesByEmployee";
		public const string GetAchievementStatus = "TargetRequest/GetAchievementStatus";

		#endregion TargetRequest

		#region FingerArea

		/// <summary>
		/// The prefix for most members in this region: GetAllFingerArea resolves to
		/// "FingerArea/GetAll" and GetFingerAreaById to "FingerArea/GetById". AddFingerAreaList,
		/// GetEmployeeFingerPrintOutSideArea and SyncFingerAreaLogsToTimeAttendance spell the same
		/// segment as literals, so they keep "FingerArea/" even if this constant is changed.
		/// </summary>
		public const string FingerArea = "FingerArea";
		public const string GetAllFingerArea = FingerArea + "/GetAll";
		public const string GetFingerAreaById = FingerArea + "/GetById";
		public const string GetEmployeesIdZInAreaByFingerAreaId = FingerArea + "/GetEmployeesIdZInAreaByFingerAreaId";
		public const string AddFingerArea = FingerArea + "/AddFingerArea";
		public const string EditFingerArea = FingerArea + "/EditFingerArea";
		public const string DeleteFingerArea = FingerArea + "/DeleteFingerArea";
		public const string GetAllActiveAreaWithCode = FingerArea + "/GetAllActiveAreaWithCode";
		public const string GetAllActiveAreaForLists = FingerArea + "/GetAllActiveAreaForLists";
		/// <summary>
		/// The "Filteres" spelling is part of both the member name and the value,
		/// "FingerArea/GetEmployeesFilteres"; the ForEdit member on the next line extends that same
		/// action text.
		/// </summary>
		public const string GetEmployeesFilteres = FingerArea + "/GetEmployeesFilteres";
		public const string GetEmployeesFilteresForEdit = FingerArea + "/GetEmployeesFilteresForEdit";
		public const string SaveFingerAreaForEmployeeLst = FingerArea + "/SaveFingerAreaForEmployeeLst";
		public const string GetEmployeeFingerAreaPoint = FingerArea + "/GetEmployeeFingerAreaPoint";
		public const string EditFingerAreaForEmployeeLst = FingerArea + "/EditFingerAreaForEmployeeLst";
		/// <summary>
		/// Three members here use the FingerAreaProject segment, for which no bare constant exists.
		/// GetFingerAreaProject, despite its Get prefix, holds just the bare segment
		/// "FingerAreaProject" with no action part.
		/// </summary>
		public const string GetAllFingerAreaProject = "FingerAreaProject/GetAll";
		public const string GetFingerAreaProject = "FingerAreaProject";
		public const string IsFingerAreaUnitsCodeExist = "FingerAreaProject/IsFingerAreaUnitsCodeExist";
		/// <summary>
		/// A literal on the FingerArea segment placed among built members; it resolves to the same
		/// text as FingerArea + "/AddFingerAreaList" would, but it does not follow edits to
		/// FingerArea.
		/// </summary>
		public const string AddFingerAreaList = "FingerArea/AddFingerAreaList";
		/// <summary>
		/// Built from FingerArea, giving "FingerArea/GetLastSerialNo"; compare
		/// GetStoreTransactionSerialNo, whose action part is "GetSerialNo" under another segment.
		/// </summary>
		public const string GetLastSerialNo = FingerArea + "/GetLastSerialNo";
		public const string GetEmployeeFingerPrintOutSideArea = "FingerArea/GetEmployeeFingerPrintOutSideArea";
		public const string SyncFingerAreaLogsToTimeAttendance = "FingerArea/SyncFingerAreaLogsToTimeAttendance";
		#endregion FingerArea

		#region FingerPrintProject
		/// <summary>
		/// Every value in this region uses the FingerPrintInOutProject segment and is written in
		/// full; the bare FingerPrintInOutProject constant, declared after them, is not used as
		/// their prefix.
		/// </summary>
		public const string GetFingerPrintInOutProject = "FingerPrintInOutProject/GetFingerPrintInOutProject";
		public const string SaveFingerPrintInProject = "FingerPrintInOutProject/SaveFingerPrintInProject";
		public const string SaveFingerPrintOutProject = "FingerPrintInOutProject/SaveFingerPrintOutProject";
		public const string ValidateFingerPrintInOut = "FingerPrintInOutProject/ValidateFingerPrintInOut";
		public const string FingerPrintInOutProject = "FingerPrintInOutProject";
		/// <summary>
		/// Shares its segment with the in/out entries above; the payroll sync under WfCommon
		/// (SyncWithPayroll) is a different value.
		/// </summary>
		public const string SyncTimeCheckInOutToPayroll = "FingerPrintInOutProject/SyncTimeCheckInOutToPayroll";
		#endregion FingerPrintProject



		#region TimeSheetRequest

		/// <summary>
		/// The standard request shape plus GetTimeSheetReqRelatedDataForSave, whose action part is
		/// the shorter "GetRelatedDataForSave".
		/// </summary>
		public const string TimeSheetRequest = "TimeSheetRequest";
		public const string SearchTimeSheetRequest = "TimeSheetRequest/SearchTimeSheetRequest";
		public const string TimeSheetRequestGetDetails = "TimeSheetRequest/GetDetails";
		public const string GetTimeSheetWithOutSigById = "TimeSheetRequest/GetWithOutSigById";
		public const string GetTimeSheetReqRelatedDataForSave = "TimeSheetRequest/GetRelatedDataForSave";
		#endregion TimeSheetRequest

		#region AssignmentRequest
		/// <summary>
		/// Standard request shape plus a contracts lookup; all values are literals on the
		/// AssignmentRequest segment.
		/// </summary>
		public const string AssignmentRequest = "AssignmentRequest";
		public const string SearchAssignmentRequest = "AssignmentRequest/SearchAssignmentRequest";
		public const string AssignmentRequestGetDetails = "AssignmentRequest/GetDetails";
		public const string GetAssignmentWithOutSigById = "AssignmentRequest/GetWithOutSigById";
		public const string GetAssignmentRequestContracts = "AssignmentRequest/GetAssignmentRequestContracts";
		#endregion AssignmentRequest

		#region RenewContractRequest

		public const string RenewContractRequest = "RenewContractRequest";
		/// <summary>
		/// Resolves to "RenewContractRequest/DocumentContract", a member name that does not mention
		/// its segment.
		/// </summary>
		public const string DocumentContract = "RenewContractRequest/DocumentContract";
		/// <summary>
		/// Sits in the renew-contract region but its value belongs to the MasterRequestsSignatures
		/// segment, "MasterRequestsSignatures/RemoveAndAddSignatureByRequestCode", and the action
		/// part is longer than the member name.
		/// </summary>
		public const string RemoveAndAddSignature = "MasterRequestsSignatures/RemoveAndAddSignatureByRequestCode";
		public const string SearchRenewContractRequest = "RenewContractRequest/SearchRenewContractRequest";
		public const string RenewContractRequestGetDetails = "RenewContractRequest/GetDetails";
		public const string GetRenewContractWithOutSigById = "RenewContractRequest/GetWithOutSigById";
		/// <summary>
		/// A RenewContractRequest action; GetRecommendationType in the first WfCommon region also
		/// resolves under this segment.
		/// </summary>
		public const string GetEmployeesRenewContract = "RenewContractRequest/GetEmployeesRenewContract";

		#endregion RenewContractRequest

		#region NewSectionDepartRequest

		/// <summary>
		/// Standard request shape with NewSectionDepartRequest as segment; compare
		/// ChangeSectionDepartRequest, which follows the same four-part pattern under its own
		/// segment.
		/// </summary>
		public const string NewSectionDepartRequest = "NewSectionDepartRequest";
		public const string SearchNewSectionDepartRequest = "NewSectionDepartRequest/SearchNewSectionDepartRequest";
		public const string NewSectionDepartRequestGetDetails = "NewSectionDepartRequest/GetDetails";
		public const string GetNewSectionDepartWithOutSigById = "NewSectionDepartRequest/GetWithOutSigById";

		#endregion NewSectionDepartRequest

		#region MasterRequestsSignature

		/// <summary>
		/// Three segments are mixed in this region: MasterRequestsSignatures,
		/// BranchMasterRequestsSignatures and WfCommon. CheckHaveAnySignatureDone resolves to
		/// "MasterRequestsSignatures/CheckHaveAnySignatureDone"; the Housing and Client variants
		/// with similar names resolve under their own segments.
		/// </summary>
		public const string CheckHaveAnySignatureDone = "MasterRequestsSignatures/CheckHaveAnySignatureDone";
		public const string CancelRequest = "MasterRequestsSignatures/CancelRequest";
		/// <summary>
		/// SaveSignature and BranchSaveSignature share the action part and differ only in segment:
		/// "MasterRequestsSignatures/SaveSignature" against
		/// "BranchMasterRequestsSignatures/SaveSignature".
		/// </summary>
		public const string SaveSignature = "MasterRequestsSignatures/SaveSignature";
		public const string GetRequestSignaturesByUser = "MasterRequestsSignatures/GetRequestSignaturesByUser";
		public const string GetMasterRequestsSignatures = "MasterRequestsSignatures/GetMasterRequestsSignatures";
		/// <summary>
		/// The member name speaks of a master request signature, but the action part is the generic
		/// "GetSignatureById", the same text used under several signature segments.
		/// </summary>
		public const string GetMasterRequestSignatureById = "MasterRequestsSignatures/GetSignatureById";
		public const string BranchSaveSignature = "BranchMasterRequestsSignatures/SaveSignature";
		public const string GetBranchRequestSignaturesByUser = "BranchMasterRequestsSignatures/GetRequestSignaturesByUser";
		public const string GetBranchMasterRequestsSignatures = "BranchMasterRequestsSignatures/GetMasterRequestsSignatures";
		public const string GetRequestWithBusiness = "BranchMasterRequestsSignatures/GetRequestWithBusiness";
		/// <summary>
		/// Two WfCommon lookups placed in this region; they do not depend on the
		/// MasterRequestsSignatures segment.
		/// </summary>
		public const string GetMasterRequestNumbersByIdz = "WfCommon/GetMasterRequestNumbersByIdz";
		public const string GetEmployeeByUserType = "WfCommon/GetEmployeeByUserType";
		/// <summary>
		/// The action part is "GetPreviousSignatureDone", not the member name's
		/// "PrevSignaturesById", so a search for the string needs that text.
		/// </summary>
		public const string GetMasterRequestsPrevSignaturesById = "MasterRequestsSignatures/GetPreviousSignatureDone";
		#endregion MasterRequestsSignature

		#region ChangeSectionDepartRequest

		/// <summary>
		/// Standard request shape under the ChangeSectionDepartRequest segment, all literals.
		/// </summary>
		public const string ChangeSectionDepartRequest = "ChangeSectionDepartRequest";
		public const string SearchChangeSectionDepartRequest = "ChangeSectionDepartRequest/SearchChangeSectionDepartRequest";
		public const string ChangeSectionDepartRequestGetDetails = "ChangeSectionDepartRequest/GetDetails";
		public const string GetChangeSectionDepartWithOutSigById = "ChangeSectionDepartRequest/GetWithOutSigById";

		#endregion ChangeSectionDepartRequest

		#region MedicalInsuranceRegisterRequest

		/// <summary>
		/// The member names in this region include "Register" while the values do not: this one
		/// resolves to "MedicalInsuranceRequest", and the search member to
		/// "MedicalInsuranceRequest/SearchMedicalInsuranceRequest".
		/// </summary>
		public const string MedicalInsuranceRegisterRequest = "MedicalInsuranceRequest";
		public const string SearchMedicalInsuranceRegisterRequest = "MedicalInsuranceRequest/SearchMedicalInsuranceRequest";
		public const string MedicalInsuranceRegisterRequestGetDetails = "MedicalInsuranceRequest/GetDetails";
		public const string GetMedicalInsuranceRegisterWithOutSigById = "MedicalInsuranceRequest/GetWithOutSigById";
		public const string GetMedicalInsuranceRequestStatus = "MedicalInsuranceRequest/GetMedicalInsuranceRequestStatus";

		#endregion MedicalInsuranceRegisterRequest

		#region ScholarshipType

		/// <summary>
		/// A bare segment with no action members in this class; TestType and
		/// GeneralRequestTypeCategory below are the same kind of single-segment value.
		/// </summary>
		public const string ScholarshipType = "ScholarshipType";

		#endregion ScholarshipType

		#region TestType
		public const string TestType = "TestType";
		#endregion TestType

		#region GeneralRequestTypeCategory
		public const string GeneralRequestTypeCategory = "GeneralRequestTypeCategory";
		#endregion GeneralRequestTypeCategory

		#region BackToWorkRequest

		/// <summary>
		/// Standard request shape under the BackToWorkRequest segment, all literals.
		/// </summary>
		public const string BackToWorkRequest = "BackToWorkRequest";
		public const string SearchBackToWorkRequest = "BackToWorkRequest/SearchBackToWorkRequest";
		public const string BackToWorkRequestGetDetails = "BackToWorkRequest/GetDetails";
		public const string GetBackToWorkWithOutSigById = "BackToWorkRequest/GetWithOutSigById";
		#endregion BackToWorkRequest

		#region JobOfferRequest

		/// <summary>
		/// The bare segment for a large group; every JobOfferRequest action here is a literal and
		/// would not follow a change to this constant.
		/// </summary>
		public const string JobOfferRequest = "JobOfferRequest";
		/// <summary>
		/// The action part here differs from the member name in letter case
		/// ("GetJobofferRequestId"); string comparison in .NET defaults to case-sensitive, so a
		/// value lookup must use the string exactly as written.
		/// </summary>
		public const string GetJobOfferRequestId = "JobOfferRequest/GetJobofferRequestId";
		public const string GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode = "JobOfferRequest/GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode";
		public const string CheckValidToCancel = "JobOfferRequest/CheckValidToCancel";
		public const string CheckDepartmentApproval = "JobOfferRequest/CheckDepartmentApproval";
		public const string UpdateDepartmentApproval = "JobOfferRequest/UpdateDepartmentApproval";
		public const string GetJobOfferByMasterCode = "JobOfferRequest/GetByMasterCode";
		public const string GetRequestByJobOfferCode = "JobOfferRequest/GetRequestByJobOfferCode";
		public const string EditJobOfferRequestTrackAndSection = "JobOfferRequest/EditJobOfferRequestTrackAndSection";
		public const string HasPendingJobOfferRequest = "JobOfferRequest/HasPendingJobOfferRequest";
		/// <summary>
		/// These two values use the "JobOffer" segment, not "JobOfferRequest", so they resolve to
		/// "JobOffer/SaveJobOfferFromWF" and "JobOffer/GetJobOfferCustomForWFRequest".
		/// </summary>
		public const string SaveJobOfferFromWF = "JobOffer/SaveJobOfferFromWF";
		public const string GetJobOfferCustomForWFRequest = "JobOffer/GetJobOfferCustomForWFRequest";
		public const string RemoveJobOfferRequest = "JobOfferRequest/RemoveJobOfferRequest";
		public const string GetJobOfferReqWithOutSigById = "JobOfferRequest/GetWithOutSigById";
		public const string GetForeignerUsersByApprovedJobOffers = "JobOfferRequest/GetForeignerUsersByApprovedJobOffers";
		/// <summary>
		/// The member name ends in "Request", but the action part is "SearchJobOffer", and the next
		/// value is "JobOfferRequest/RefuseRequest".
		/// </summary>
		public const string SearchJobOfferRequest = "JobOfferRequest/SearchJobOffer";
		public const string JobOfferRequestRefuse = "JobOfferRequest/RefuseRequest";

		#endregion JobOfferRequest

		#region IntroductionLetterRequest

		/// <summary>
		/// Standard request shape plus letter lookups and an e-mail action, all under
		/// IntroductionLetterRequest.
		/// </summary>
		public const string IntroductionLetterRequest = "IntroductionLetterRequest";
		public const string SearchIntroductionLetterRequest = "IntroductionLetterRequest/SearchIntroductionLetterRequest";
		public const string IntroductionLetterRequestGetDetails = "IntroductionLetterRequest/GetDetails";
		public const string GetIntroductionLetterWithOutSigById = "IntroductionLetterRequest/GetWithOutSigById";
		public const string GetLetterTypes = "IntroductionLetterRequest/GetletterTypes";
		public const string GetLetterAuthorities = "IntroductionLetterRequest/GetLetterAuthorities";
		public const string GetLetterAuthentications = "IntroductionLetterRequest/GetLetterAuthentications";
		public const string SendEmailAfterApprovingRequest = "IntroductionLetterRequest/SendEmailAfterApprovingRequest";
		#endregion IntroductionLetterRequest

		#region MedicalInquiryRequest

		/// <summary>
		/// Standard request shape under the MedicalInquiryRequest segment.
		/// </summary>
		public const string MedicalInquiryRequest = "MedicalInquiryRequest";
		public const string SearchMedicalInquiryRequest = "MedicalInquiryRequest/SearchMedicalInquiryRequest";
		public const string MedicalInquiryRequestGetDetails = "MedicalInquiryRequest/GetDetails";
		public const string GetMedicalInquiryWithOutSigById = "MedicalInquiryRequest/GetWithOutSigById";

		#endregion MedicalInquiryRequest

		#region ReimbursementRequest

		public const string ReimbursementRequest = "ReimbursementRequest";
		public const string SearchReimbursementRequest = "ReimbursementRequest/SearchReimbursementRequest";
		public const string ReimbursementRequestGetDetails = "ReimbursementRequest/GetDetails";
		public const string GetReimbursementWithOutSigById = "ReimbursementRequest/GetWithOutSigById";
		/// <summary>
		/// The action part is "GetDetailCustomForSave", which the member name does not reflect.
		/// </summary>
		public const string GetReimbursementReqtCustomDetailsById = "ReimbursementRequest/GetDetailCustomForSave";
		#endregion ReimbursementRequest

		#region PurchasesRequest

		public const string PurchasesRequest = "PurchasesRequest";
		public const string SearchPurchasesRequest = "PurchasesRequest/SearchPurchasesRequest";
		public const string PurchasesRequestGetDetails = "PurchasesRequest/GetDetails";
		public const string GetPurchasesRequestWithOutSigById = "PurchasesRequest/GetWithOutSigById";
		/// <summary>
		/// "Conslidated" is spelled the same way in these member names and values and in the
		/// ConslidatedPurchasesRequest segment below, so searches need that spelling.
		/// </summary>
		public const string GetNotConslidatedPurchasesRequests = "PurchasesRequest/GetNotConslidatedPurchasesRequests";
		public const string GetSummaryDetailsOfPurchasesRequests = "PurchasesRequest/GetSummaryDetailsOfPurchasesRequests";

		#endregion PurchasesRequest

		#region ConslidatedPurchasesRequest

		/// <summary>
		/// Standard request shape plus two consolidation lookups; the segment text is repeated in
		/// full in each value.
		/// </summary>
		public const string ConslidatedPurchasesRequest = "ConslidatedPurchasesRequest";
		public const string SearchConslidatedPurchasesRequest = "ConslidatedPurchasesRequest/SearchConslidatedPurchasesRequest";
		public const string ConslidatedPurchasesRequestGetDetails = "ConslidatedPurchasesRequest/GetDetails";
		public const string GetConslidatedPurchasesRequestWithOutSigById = "ConslidatedPurchasesRequest/GetWithOutSigById";
		public const string GetConslidatedPurchasesRequests = "ConslidatedPurchasesRequest/GetConslidatedPurchasesRequests";
		public const string GetHasPurchasesOrderForConslidatedPurchasesRequest = "ConslidatedPurchasesRequest/GetHasPurchasesOrderForConslidatedPurchasesRequest";

		#endregion ConslidatedPurchasesRequest

		#region VehicleRequest

		/// <summary>
		/// VehicleRequest and MaintenanceRequest each follow the standard request shape under their
		/// own segment.
		/// </summary>
		public const string VehicleRequest = "VehicleRequest";
		public const string SearchVehicleRequest = "VehicleRequest/SearchVehicleRequest";
		public const string VehicleRequestGetDetails = "VehicleRequest/GetDetails";
		public const string GetVehicleWithOutSigById = "VehicleRequest/GetWithOutSigById";

		#endregion VehicleRequest

		#region MaintenanceRequest

		public const string MaintenanceRequest = "MaintenanceRequest";
		public const string SearchMaintenanceRequest = "MaintenanceRequest/SearchMaintenanceRequest";
		public const string MaintenanceRequestGetDetails = "MaintenanceRequest/GetDetails";
		public const string GetMaintenanceRequestWithOutSigById = "MaintenanceRequest/GetWithOutSigById";

		#endregion MaintenanceRequest

		#region GeneralRequest

		/// <summary>
		/// Standard request shape under the GeneralRequest segment; the types that feed it live
		/// under GeneralRequestType further down.
		/// </summary>
		public const string GeneralRequest = "GeneralRequest";
		public const string SearchGeneralRequest = "GeneralRequest/SearchGeneralRequest";
		public const string GeneralRequestGetDetails = "GeneralRequest/GetDetails";
		public const string GetGeneralWithOutSigById = "GeneralRequest/GetWithOutSigById";

		#endregion General Request

		#region NewJobRequest

		public const string NewJobRequest = "NewJobRequest";
		public const string SearchNewJobRequest = "NewJobRequest/SearchNewJobRequest";
		public const string NewJobRequestGetDetails = "NewJobRequest/GetDetails";
		/// <summary>
		/// The member name is generic, but the value is bound to one segment,
		/// "NewJobRequest/GetById". Other by-id values include GetTrackById ("WfTrack/GetById"),
		/// GetFingerAreaById ("FingerArea/GetById") and GetFingerAreaLogById
		/// ("FingerprintsOutsideProject/GetById").
		/// </summary>
		public const string GetById = "NewJobRequest/GetById";
		public const string GetNewJobCondition = "NewJobRequest/GetNewJobCondition";
		#endregion

		#region ChangeEmployeeDataRequest

		public const string ChangeEmployeeDataRequest = "ChangeEmployeeDataRequest";
		public const string SearchChangeEmployeeDataRequest = "ChangeEmployeeDataRequest/SearchChangeEmployeeDataRequest";

		/// <summary>
		/// The member name leaves out "Get"; the value is "ChangeEmployeeDataRequest/GetDetails".
		/// </summary>
		public const string ChangeEmployeeDataRequestDetails = "ChangeEmployeeDataRequest/GetDetails";
		public const string GetEmployeeDataType = "ChangeEmployeeDataRequest/GetEmployeeDataType";

		public const string GetEmployeeOldData = "ChangeEmployeeDataRequest/GetEmployeeOldData";
		/// <summary>
		/// Completes the standard request shape for ChangeEmployeeDataRequest; the bare segment and
		/// the other values here are separate literals.
		/// </summary>
		public const string GetChangeEmployeeDataRequestWithOutSigById = "ChangeEmployeeDataRequest/GetWithOutSigById";



		#endregion ChangeEmployeeDataRequest

		#region NewEmployeesRequest

		/// <summary>
		/// The bare segment for the NewEmployeesRequest group; the members below spell it out in
		/// full.
		/// </summary>
		public const string NewEmployeesRequest = "NewEmployeesRequest";
		public const string SearchNewEmployeesRequest = "NewEmployeesRequest/SearchNewEmployeesRequest";

		public const string GetNewEmployeeRequestDetails = "NewEmployeesRequest/GetDetails";

		/// <summary>
		/// Identifiers are case-sensitive in C#, so this member must be written with a lower-case
		/// c, ApiEndPoints.cancelNewEmployeeRequest; its value is
		/// "NewEmployeesRequest/CancelRequest".
		/// </summary>
		public const string cancelNewEmployeeRequest = "NewEmployeesRequest/CancelRequest";

		public const string FindUsersByGroup = "NewEmployeesRequest/FindUsersByGroup";


		public const string GetBranchStaffReplacementData = "NewEmployeesRequest/GetBranchStaffReplacementData";
		
		/// <summary>
		/// The spelling "Employemnt" appears in both the member name and the value,
		/// "NewEmployeesRequest/ChangeEmployemntStatus".
		/// </summary>
		public const string ChangeEmployemntStatus = "NewEmployeesRequest/ChangeEmployemntStatus";

		public const string GetNewEmployeesRequestEmploymentStatusHistory = "NewEmployeesRequest/GetNewEmployeesRequestEmploymentStatusHistory";

		public const string GetNewEmployeesRequestStatus = "NewEmployeesRequest/GetNewEmployeesRequestStatus";



		/// <summary>
		/// Two WfCommon lookups kept with the new-employee group; the branch variant differs only
		/// by its "Branch" prefix.
		/// </summary>
		public const string GetPostionBudgetDetails = "WfCommon/GetPostionBudgetDetails";
		public const string GetBranchPostionBudgetDetails = "WfCommon/GetBranchPostionBudgetDetails";

		#endregion NewEmployeesRequest

		#region NewEmployeesRequestSignature

		/// <summary>
		/// The segment text is "NewEmplyeesRequestSignature", and the members below that are named
		/// with "Employees" still resolve under it, e.g. SaveNewEmployeesRequestSignature is
		/// "NewEmplyeesRequestSignature/SaveSignature".
		/// </summary>
		public const string NewEmplyeesRequestSignature = "NewEmplyeesRequestSignature";

		public const string SaveNewEmployeesRequestSignature = "NewEmplyeesRequestSignature/SaveSignature";

		public const string GetNewEmployeesRequestSignaturesSignaturesByUser = "NewEmplyeesRequestSignature/GetRequestSignaturesByUser";

		public const string GetNewEmployeesRequestsSignaturesById = "NewEmplyeesRequestSignature/GetSignatureById";

		/// <summary>
		/// The action part repeats the full group name, "GetNewEmployeesRequestSignatures", unlike
		/// the shorter by-user and by-id actions above.
		/// </summary>
		public const string GetNewEmployeesRequestSignatures = "NewEmplyeesRequestSignature/GetNewEmployeesRequestSignatures";

		#endregion NewEmployeesRequestSignature

		#region ChangeDayOffRequest

		/// <summary>
		/// The member names drop "Get" and "Search"; the values are the usual "GetDetails" and
		/// "CancelRequest" under the ChangeDayOffRequest segment.
		/// </summary>
		public const string ChangeDayOffRequest = "ChangeDayOffRequest";
		public const string SearchChangeDayOffRequest = "ChangeDayOffRequest/SearchChangeDayOffRequest";
		public const string ChangeDayOffRequestDetails = "ChangeDayOffRequest/GetDetails";
		public const string CancelChangeDayOffRequest = "ChangeDayOffRequest/CancelRequest";
		#endregion ChangeDayOffRequest

		#region ChangeDayOffRequestSignature

		/// <summary>
		/// The bare segment for the day-off signature group; its members are literals, not built
		/// from it.
		/// </summary>
		public const string ChangeDayOffRequestSignature = "ChangeDayOffRequestSignature";

		public const string SaveChangeDayOffRequestSignature = "ChangeDayOffRequestSignature/SaveSignature";

		public const string GetChangeDayOffRequestSignaturesByUser = "ChangeDayOffRequestSignature/GetRequestSignaturesByUser";

		public const string GetChangeDayOffRequestsSignaturesById = "ChangeDayOffRequestSignature/GetSignatureById";

		/// <summary>
		/// The action part is singular, "GetChangeDayOffRequestSignature", while the member name is
		/// plural.
		/// </summary>
		public const string GetChangeDayOffRequestSignatures = "ChangeDayOffRequestSignature/GetChangeDayOffRequestSignature";

		public const string GetChangeDayOffRequestHistory = "ChangeDayOffRequestSignature/GetRequestHistory";

		/// <summary>
		/// Although it sits in the signature region, this value uses the ChangeDayOffRequest
		/// segment: "ChangeDayOffRequest/GetWithOutSigById".
		/// </summary>
		public const string GetChangeDayOffRequestWithOutSigById = "ChangeDayOffRequest/GetWithOutSigById";

		#endregion ChangeDayOffRequestSignature

		#region EmployeeDelegationRequest
		/// <summary>
		/// Every delegation value is keyed by delegation id and written as a literal on the
		/// EmployeeDelegationRequest segment.
		/// </summary>
		public const string EmployeeDelegationRequest = "EmployeeDelegationRequest";

		public const string GetMasterRequestByDelegationId = "EmployeeDelegationRequest/GetMasterRequestByDelegationId";

		public const string GetMasterRequestsSigsByDelegationId = "EmployeeDelegationRequest/GetMasterRequestsSigsByDelegationId";
		public const string DeleteRequestByDelegationId = "EmployeeDelegationRequest/DeleteRequestByDelegationId";
		#endregion EmployeeDelegationRequest

		#region HousingEmployeeRequest

		/// <summary>
		/// The search member begins with "Get" here, but the action part is
		/// "SearchHousingEmployeeRequest", the same form as the other request groups.
		/// </summary>
		public const string HousingEmployeeRequest= "HousingEmployeeRequest";
		public const string GetSearchHousingEmployeeRequest = "HousingEmployeeRequest/SearchHousingEmployeeRequest";
		public const string HousingEmployeeRequestDetails = "HousingEmployeeRequest/GetDetails";
		public const string GetHousingEmployeeRequestWithOutSigById = "HousingEmployeeRequest/GetWithOutSigById";
		/// <summary>
		/// A Housing-specific check; the shorter CheckHaveAnySignatureDone resolves under
		/// MasterRequestsSignatures, and the client one under ClientMasterRequestsSignatures.
		/// </summary>
		public const string CheckHaveAnySignatureDoneAndNotCanceled = "HousingEmployeeRequest/CheckHaveAnySignatureDoneAndNotCanceled";
		

		#endregion HousingEmployeeRequest

		#region ClientTransferRequest

		/// <summary>
		/// ClientTransferRequest and ClientTaskForceRequest follow the standard request shape, each
		/// under its own segment.
		/// </summary>
		public const string ClientTransferRequest = "ClientTransferRequest";
		public const string SearchClientTransferRequest = "ClientTransferRequest/SearchClientTransferRequest";
		public const string ClientTransferRequestGetDetails = "ClientTransferRequest/GetDetails";
		public const string GetClientTransferRequestWithOutSigById = "ClientTransferRequest/GetWithOutSigById";

		#endregion ClientTransferRequest

		#region ClientTaskForceRequest
		public const string ClientTaskForceRequest = "ClientTaskForceRequest";
		public const string SearchClientTaskForceRequest = "ClientTaskForceRequest/SearchClientTaskForceRequest";
		public const string ClientTaskForceRequestGetDetails = "ClientTaskForceRequest/GetDetails";
		public const string GetClientTaskForceRequestWithOutSigById = "ClientTaskForceRequest/GetWithOutSigById";
		#endregion ClientTaskForceRequest

		#region TransferRequestFromDepartment

		/// <summary>
		/// The GetWithOutSigById value of this group repeats the full name in its action part,
		/// "TransferRequestFromDepartment/GetTransferRequestFromDepartmentWithOutSigById", unlike
		/// the short "GetWithOutSigById" used by most other groups.
		/// </summary>
		public const string TransferRequestFromDepartment= "TransferRequestFromDepartment";
		public const string SearchTransferRequestFromDepartment = "TransferRequestFromDepartment/SearchTransferRequestFromDepartment";
		public const string TransferRequestFromDepartmentGetDetails = "TransferRequestFromDepartment/GetDetails";
		public const string GetTransferRequestFromDepartmentWithOutSigById = "TransferRequestFromDepartment/GetTransferRequestFromDepartmentWithOutSigById";
		public const string GetRequestsConditionById = "TransferRequestFromDepartment/GetRequestsConditionById";
		public const string GetPositionConditionRead = "TransferRequestFromDepartment/GetPositionConditionRead";
		public const string GetRequestDataEmpInfoAndTrack = "TransferRequestFromDepartment/GetRequestDataEmpInfoAndTrack";
		/// <summary>
		/// The last of four lookups on the TransferRequestFromDepartment segment; all are literals.
		/// </summary>
		public const string GetTransferReasons = "TransferRequestFromDepartment/GetTransferReasons";
		

		#endregion TransferRequestFromDepartment


		#region ClientMasterRequestsSignature

		/// <summary>
		/// The client signature group uses the ClientMasterRequestsSignatures segment with the same
		/// action parts as MasterRequestsSignatures, so
		/// "ClientMasterRequestsSignatures/SaveSignature" and
		/// "MasterRequestsSignatures/SaveSignature" differ only before the slash.
		/// </summary>
		public const string CheckClientMasterRequestHaveAnySignatureDone = "ClientMasterRequestsSignatures/CheckHaveAnySignatureDone";
		public const string CancelClientMasterRequest = "ClientMasterRequestsSignatures/CancelRequest";
		public const string SaveClientMasterSignature = "ClientMasterRequestsSignatures/SaveSignature";
		public const string GetClientMasterRequestSignaturesByUser = "ClientMasterRequestsSignatures/GetRequestSignaturesByUser";
		public const string GetClientRequestSignatureById = "ClientMasterRequestsSignatures/GetSignatureById";
		public const string GetClientMasterRequestsSignatures = "ClientMasterRequestsSignatures/GetMasterRequestsSignatures";
		public const string GetClientMasterRequestById = "ClientMasterRequestsSignatures/GetRequestById";
		/// <summary>
		/// The member name is generic but resolves to
		/// "ClientMasterRequestsSignatures/GetRequestHistory"; GetMatserRequestHistory holds the
		/// MasterRequestsSignatures counterpart.
		/// </summary>
		public const string GetRequestHistory = "ClientMasterRequestsSignatures/GetRequestHistory";

		#endregion ClientMasterRequestsSignature

		#region WfCommon
		/// <summary>
		/// WfCommon entries are spread across three regions with this name and several others, all
		/// written as literals with no WfCommon constant, so renaming the segment means editing
		/// each string.
		/// </summary>
		public const string GetEmployeeTrack = "WfCommon/GetEmployeeTrack";
		public const string GetEmployeeTrackAndCostCenter = "WfCommon/GetEmployeeTrackAndCostCenter";
		public const string GetRequestType = "WfCommon/GetRequestType";
		public const string GetRequestTypePrint = "WfCommon/GetRequestTypePrint";
		public const string GetEmployeeAttendanceFromDate = "WfCommon/GetEmployeeAttendanceFromDate";
		public const string GetAllSalaryBand = "WfCommon/GetAllSalaryBand";
		/// <summary>
		/// Two values here use the WfTrack segment, not WfCommon, even though they sit in this
		/// region.
		/// </summary>
		public const string GetBranchTrack = "WfTrack/GetBranchTrack";
		public const string GetTracksFollowRequests = "WfTrack/GetTracksFollowRequests";
		/// <summary>
		/// The one member declared as an expression-bodied static property, not a const. Each read
		/// returns the same literal, but it is not a compile-time constant, so it cannot appear in
		/// an attribute argument, a switch case label or another const initializer. Callers read it
		/// at run time, so they pick up a changed value without being rebuilt, unlike the const
		/// members.
		/// </summary>
		public static string GetPositionsBySection => "WfCommon/GetPositionsBySection";
		public const string GetDetailsEmployee = "WfCommon/GetDetailsEmployee";
		/// <summary>
		/// Three different members end in employee info: this one ("WfCommon/GetEmployeeInfo"),
		/// GetEmployeeInfoWithFoundation ("FinancialPaymentRequest/GetEmployeeInfo") and
		/// GetEmployeeInfoForOverTimeRequest ("OverTimeRequest/GetEmployeeInfo").
		/// </summary>
		public const string GetEmployeeInfo = "WfCommon/GetEmployeeInfo";
		public const string GetEmployeeProfile = "WfCommon/GetEmployeeProfile";
		public const string GetEmployeeInfoOther = "WfCommon/GetEmployeeInfoOther";
		public const string GetDepartmentsByBranch = "WfCommon/GetDepartmentsByBranch";
		public const string GetAppModulesLicensed = "WfCommon/GetAppModulesLicensed";
		/// <summary>
		/// The action part is shorter than the member name: the value is
		/// "WfCommon/GetSectionsByBranch", without the department part.
		/// </summary>
		public const string GetSectionsByBranchandDepartmentCode = "WfCommon/GetSectionsByBranch";
		public const string GetPositionsByBranch = "WfCommon/GetPositionsByBranch";
		/// <summary>
		/// Placed among WfCommon lookups but resolves to
		/// "RenewContractRequest/GetRecommendationType".
		/// </summary>
		public const string GetRecommendationType = "RenewContractRequest/GetRecommendationType";
		public const string GetLeveles = "WfCommon/GetLeveles";
		public const string GetCurrentLevelForPosition = "WfCommon/GetCurrentLevelForPosition";
		public const string GetAllConditionCategory = "WfCommon/GetAllConditionCategory";
		public const string GetLoanDependOnType = "WfCommon/GetLoanDependOnType";
		public const string LoanCategoryType = "WfCommon/LoanCategoryType";
		public const string GetRepeatLoan = "WfCommon/GetRepeatLoan";
		public const string GetAllDeductionsBandSalary = "WfCommon/GetAllDeductionsBandSalary";
		public const string GetLoanPercentFromSalaryType = "WfCommon/GetLoanPercentFromSalaryType";
		public const string GetMonths = "WfCommon/GetMonths";
		public const string GetUserTypesNotification = "WfCommon/GetUserTypesNotification";
		public const string GetHoursDay = "WfCommon/GetHoursDay";
		public const string GetBandSystemEffect = "WfCommon/GetBandSystemEffect";
		public const string GetYears = "WfCommon/GetYears";
		public const string GetSection = "WfCommon/GetSection";
		public const string GetPositions = "WfCommon/GetPositions";
		public const string GetFinancialPaymentTypeRelatedLookup = "WfCommon/GetFinancialPaymentTypeRelatedLookup";
		public const string GetCostCenterRelated = "WfCommon/GetCostCenterRelated";
		public const string GetSectionByCode = "WfCommon/GetSectionByCode";
		public const string GetFilterAllSections = "WfCommon/GetFilterAllSections";
		public const string GetFilterAllSectionsByDepartmentCode = "WfCommon/GetFilterAllSectionsByDepartmentCode";
		public const string GetDepartmentByCode = "WfCommon/GetDepartmentByCode";
		public const string GetLocations = "WfCommon/GetLocations";
		public const string GetMaritalStatus = "WfCommon/GetMaritalStatus";
		public const string GetNationality = "WfCommon/GetNationality";
		public const string GetGeneralType = "WfCommon/GetGeneralType";
		public const string GetFilterAllDepartments = "WfCommon/GetFilterAllDepartments";
		public const string GetFilterAllDepartmentsByDivisionCode = "WfCommon/GetFilterAllDepartmentsByDivisionCode";
		public const string GetDivisionByCode = "WfCommon/GetDivisionByCode";
		public const string GetFilterAllDivisions = "WfCommon/GetFilterAllDivisions";
		public const string GetRelativeTypes = "WfCommon/GetRelativeTypes";
		public const string GetCurrenciesRate = "WfCommon/GetCurrenciesRate";
		public const string GetCardLanguage = "WfCommon/GetCardLanguage";
		/// <summary>
		/// The last entry of the first WfCommon region; the next WfCommon block starts with
		/// GetFactorTypeList after the type regions.
		/// </summary>
		public const string CheckIsUserAttendanceByProject = "WfCommon/CheckIsUserAttendanceByProject";
		#endregion WfCommon

		#region FinancialPaymentRequest

		/// <summary>
		/// The FinancialPaymentHrRequest region is nested inside this one; nesting regions has no
		/// effect on the values.
		/// </summary>
		public const string FinancialPaymentRequest = "FinancialPaymentRequest";
		public const string SearchFinancialPaymentRequest = "FinancialPaymentRequest/SearchFinancialPaymentRequest";
		public const string FinancialPaymentRequestGetDetails = "FinancialPaymentRequest/GetDetails";
		public const string GetFinancialPaymentRequestWithOutSigById = "FinancialPaymentRequest/GetWithOutSigById";
		public const string FinancialPaymentRequestDetailsForSign = "FinancialPaymentRequest/FinancialPaymentRequestDetailsForSign";
		/// <summary>
		/// The same action part, "FinancialPaymentRequestDetailsForSignByReqId", also appears under
		/// the ResidenceRequest segment in ResidenceRequestDetailsForSignByReqId.
		/// </summary>
		public const string FinancialPaymentRequestDetailsForSignByReqId = "FinancialPaymentRequest/FinancialPaymentRequestDetailsForSignByReqId";
		/// <summary>
		/// The member name says "WithFoundation", but the value is
		/// "FinancialPaymentRequest/GetEmployeeInfo".
		/// </summary>
		public const string GetEmployeeInfoWithFoundation = "FinancialPaymentRequest/GetEmployeeInfo";

		#region FinancialPaymentHrRequest

		/// <summary>
		/// A separate segment from FinancialPaymentRequest, whose action parts follow the same
		/// pattern.
		/// </summary>
		public const string FinancialPaymentHrRequest = "FinancialPaymentHrRequest";
		public const string SearchFinancialPaymentHrRequest = "FinancialPaymentHrRequest/SearchFinancialPaymentHrRequest";
		public const string FinancialPaymentHrRequestGetDetails = "FinancialPaymentHrRequest/GetDetails";
		public const string GetFinancialPaymentHrRequestWithOutSigById = "FinancialPaymentHrRequest/GetWithOutSigById";
		/// <summary>
		/// The action part writes "HR" in capitals while the segment writes "Hr", giving
		/// "FinancialPaymentHrRequest/FinancialPaymentHRRequestDetailsForSign".
		/// </summary>
		public const string FinancialPaymentHRRequestDetailsForSign = "FinancialPaymentHrRequest/FinancialPaymentHRRequestDetailsForSign";
		public const string GetFinancialPaymentTypeRelatedForHr = "FinancialPaymentHrRequest/GetFinancialPaymentTypeRelatedForHr";
		public const string GetFinancialPaymentType = "FinancialPaymentHrRequest/GetFinancialPaymentType";

		#endregion FinancialPaymentHrRequest
		#endregion FinancialPaymentRequest
		#region BonusRequest	
		/// <summary>
		/// The prefix for the three values after it: SearchBonusesRequest resolves to
		/// "BonusRequest/SearchBonusesRequest".
		/// </summary>
		public const string BonusRequest = "BonusRequest";
		public const string SearchBonusesRequest = BonusRequest + "/SearchBonusesRequest";
		public const string GetBonusesRequestDetails = BonusRequest + "/GetDetails";
		public const string BonusRequestDetailsForSign = BonusRequest + "/BonusRequestDetailsForSign";
		/// <summary>
		/// These three values start with "wfCommon" with a lower-case w, while the other WfCommon
		/// values start with an upper-case W; an ordinal, case-sensitive search for "WfCommon" will
		/// not find them.
		/// </summary>
		public const string GetBonusTypeByCode = "wfCommon/GetBonusTypeByCode";
		public const string GetBonusTypes = "wfCommon/GetBonusTypes";
		public const string GetBonusTypesRelatedToAppraisal = "wfCommon/GetBonusTypesRelatedToAppraisal";

		#endregion BonusRequest

		#region SocialCareType

		public const string SocialCareType = "SocialCareType";
		/// <summary>
		/// Built from SocialCareType, giving "SocialCareType/GetSocialCareTypeSearch", the search
		/// shape repeated by the type regions further down.
		/// </summary>
		public const string GetSocialCareTypeSearch = SocialCareType + "/GetSocialCareTypeSearch";
		#endregion SocialCareType

		#region MasterRequestsSignaturesHistory
		/// <summary>
		/// Resolves to "MasterRequestsSignatures/GetRequestHistory"; the "Matser" spelling is only
		/// in the member name.
		/// </summary>
		public const string GetMatserRequestHistory = "MasterRequestsSignatures/GetRequestHistory";

		#endregion MasterRequestsSignaturesHistory


		#region SocialCareRequest
		/// <summary>
		/// Standard request shape plus two lookups, all literals on the SocialCareRequest segment.
		/// </summary>
		public const string SocialCareRequest = "SocialCareRequest";
		public const string SearchSocialCareRequest = "SocialCareRequest/SearchSocialCareRequest";
		public const string SocialCareRequestGetDetails = "SocialCareRequest/GetDetails";
		public const string GetSocialCareWithOutSigById = "SocialCareRequest/GetWithOutSigById";
		public const string GetEmpDataBySocialCareTypeCode = "SocialCareRequest/GetEmpDataBySocialCareTypeCode";
		public const string  SocialCareRequestDetailsForSign= "SocialCareRequest/SocialCareRequestDetailsForSign";

		#endregion SocialCareRequest

		#region AirTicketRequest

		/// <summary>
		/// The AirTicketRequest group: the first entries use this segment, and the offer entries
		/// below move to AirTicketRequestSignature.
		/// </summary>
		public const string AirTicketRequest = "AirTicketRequest";
		public const string SearchAirTicketRequest = "AirTicketRequest/SearchAirTicketRequest";
		public const string GetConsumedAirTicketRequest = "AirTicketRequest/GetConsumedAirTicketRequest";
		public const string GetVacationsAndAirlineEmplyee = "AirTicketRequest/GetVacationsAndAirlineEmplyee";
		public const string GetAirlineEmployee = "AirTicketRequest/GetAirlineEmployee";
		public const string AirTicketRequestGetDetails = "AirTicketRequest/GetDetails";
		public const string GetAirTicketRequestWithOutSigById = "AirTicketRequest/GetWithOutSigById";
		public const string CancelAirTicketRequest = "AirTicketRequest/CancelRequest";
		public const string  AirTicketRequestDetailsForSign= "AirTicketRequest/AirTicketRequestDetailsForSign";

		/// <summary>
		/// These six offer values spell "AirTicketRequestSignature/" in full instead of building on
		/// the AirTicketRequestSignature constant, so they would not follow an edit to it.
		/// AddAirTicketOffer resolves to "AirTicketRequestSignature/SaveAirTicketOffer", and
		/// GetAirTicketOfferById to ".../GetAirTicketOffer".
		/// </summary>
		public const string GetAirTicketOfferById = "AirTicketRequestSignature/GetAirTicketOffer";
		public const string AirTicketOfferGetDetails = "AirTicketRequestSignature/AirTicketOfferGetDetails";
		public const string AddAirTicketOffer = "AirTicketRequestSignature/SaveAirTicketOffer";
		public const string EditAirTicketOffer = "AirTicketRequestSignature/EditAirTicketOffer";
		public const string DeleteAirTicketOffer = "AirTicketRequestSignature/DeleteAirTicketOffer";
		public const string GetAirTicketOfferByAirTicketRequestCode = "AirTicketRequestSignature/GetAirTicketOfferByAirTicketRequestCode";

		#endregion AirTicketRequest

		#region AirTicketRequestSignature

		/// <summary>
		/// Built with no slash: AirTicketRequest + "Signature" gives the single segment
		/// "AirTicketRequestSignature", which the members below extend, e.g.
		/// AirTicketOfferRecommend resolves to "AirTicketRequestSignature/AirTicketOfferRecommend".
		/// Editing AirTicketRequest therefore moves every value built here, but not the literal
		/// offer values above.
		/// </summary>
		public const string AirTicketRequestSignature = AirTicketRequest + "Signature";
		public const string AirTicketOfferRecommend = AirTicketRequestSignature + "/AirTicketOfferRecommend";
		public const string AirTicketOfferSelect = AirTicketRequestSignature + "/AirTicketOfferSelect";
		public const string SaveAirTicketRequestSignature = AirTicketRequestSignature + "/SaveSignature";
		public const string GetAirTicketRequestSignaturesByUser = AirTicketRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetAirTicketRequestsSignaturesById = AirTicketRequestSignature + "/GetSignatureById";
		public const string GetAirTicketRequestSignatures = AirTicketRequestSignature + "/GetAirTicketRequestSignature";
		public const string GetAirTicketRequestCustomDetails = AirTicketRequestSignature + "/GetAirTicketRequestCustomDetails";
		public const string GetAirTicketRequestHistory = AirTicketRequestSignature + "/GetRequestHistory";
		/// <summary>
		/// A WfCommon value placed in the air-ticket signature region:
		/// "WfCommon/GetRequestSigAutoApproved".
		/// </summary>
		public const string GetRequestSigAutoApproved = "WfCommon/GetRequestSigAutoApproved";

		#endregion AirTicketRequestSignature

		#region ResidenceRequest

		/// <summary>
		/// Declared before the ResidenceRequest constant and written as a literal, so it stays
		/// "ResidenceRequest/ChangeResidenceRequestPaymentNo" whatever that constant holds.
		/// </summary>
		public const string ChangeResidenceRequestPaymentNo = "ResidenceRequest/ChangeResidenceRequestPaymentNo";
		public const string ResidenceRequest = "ResidenceRequest";
		public const string SearchResidenceRequest = ResidenceRequest + "/SearchResidenceRequest";
		/// <summary>
		/// The member name says search, but the value is
		/// "ResidenceRequest/GetEmployeeByDivisionAndResidenceType".
		/// </summary>
		public const string SearchEmployeeResidence = ResidenceRequest + "/GetEmployeeByDivisionAndResidenceType";
		public const string ResidenceRequestGetDetails = ResidenceRequest + "/GetDetails";
		public const string GetResidenceRequestWithOutSigById = ResidenceRequest + "/GetWithOutSigById";
		public const string GetResidenceTypeAndRequestPrints = ResidenceRequest + "/GetResidenceTypeAndRequestPrints";

		/// <summary>
		/// The member name ends in "Model", but the value does not:
		/// "ResidenceRequest/ResidencyFeesNationalitiesEstablishment".
		/// </summary>
		public const string GetResidencyFeesNationalitiesEstablishmentModel = ResidenceRequest + "/ResidencyFeesNationalitiesEstablishment";
		public const string GetTypeResidencyFees = ResidenceRequest+"/GetTypeResidencyFees";
		public const string ResidenceRequestDetailsForSign= ResidenceRequest+"/ResidenceRequestDetailsForSign";
		/// <summary>
		/// Built from ResidenceRequest with an action part taken from the financial payment group,
		/// so it resolves to "ResidenceRequest/FinancialPaymentRequestDetailsForSignByReqId".
		/// </summary>
		public const string ResidenceRequestDetailsForSignByReqId= ResidenceRequest+"/FinancialPaymentRequestDetailsForSignByReqId";

		

		#endregion ResidenceRequest

		#region TaskForceRequest

		/// <summary>
		/// Standard request shape plus a directions lookup on the TaskForceRequest segment.
		/// </summary>
		public const string TaskForceRequest = "TaskForceRequest";
		public const string SearchTaskForceRequest = "TaskForceRequest/SearchTaskForceRequest";
		public const string TaskForceRequestGetDetails = "TaskForceRequest/GetDetails";
		public const string GetTaskForceWithOutSigById = "TaskForceRequest/GetWithOutSigById";
		public const string GetTaskForceDirections = "TaskForceRequest/GetTaskForceDirections";

		#endregion TaskForceRequest

		#region PositionTasks

		public const string PositionTasks = "PositionTasks";
		public const string SearchPositionTasks = "PositionTasks/SearchPositionTasks";
		/// <summary>
		/// The member name drops the Get; the value is "PositionTasks/GetPositionTasksList".
		/// </summary>
		public const string PositionTasksList = "PositionTasks/GetPositionTasksList";
		public const string PositionTasksGetDetails = "PositionTasks/GetDetails";
		/// <summary>
		/// Named as a by-id read, but it resolves to "PositionTasks/GetWithOutSigById", the same
		/// action part the request groups use.
		/// </summary>
		public const string GetPositionTasksById = "PositionTasks/GetWithOutSigById";
		public const string GetAllByPosition = "PositionTasks/GetAllByPosition";
		public const string SaveListDataFromUploadFile = "PositionTasks/SaveListDataFromUploadFile";


		#endregion PositionTasks

		#region CasualRequest
		/// <summary>
		/// The segment for casual requests. Only CancelCasualRequest below is built from it
		/// ("CasualRequest/CancelRequest"); the others are literals.
		/// </summary>
		public const string CasualRequest = "CasualRequest";
		public const string GetSectionandPositionsAndBudget = "CasualRequest/GetSectionandPositionsAndBudget";
		public const string GetCasualRequestAndSectionPositionSecurityUsers = "CasualRequest/GetCasualRequestAndSectionPositionSecurityUsers";		
		public const string SearchCasualRequest = "CasualRequest/SearchCasualRequest";
		public const string CasualRequestDetails = "CasualRequest/GetDetails";			
		public const string CancelCasualRequest = CasualRequest + "/CancelRequest"; 
		#endregion CasualRequest

		#region HireCandidateRequest
		/// <summary>
		/// The prefix for every value in this region, e.g. GetSectionCodeByNewEmployeesRequestCode
		/// resolves to "HireCandidateRequest/GetSectionCodeByNewEmployeesRequestCode".
		/// </summary>
		public const string HireCandidateRequest = "HireCandidateRequest";
		public const string SearchHireCandidateRequest = HireCandidateRequest + "/SearchHireCandidateRequest";
		public const string HireCandidateRequestGetDetails = HireCandidateRequest + "/GetDetails";
		public const string GetHireCandidateRequestWithOutSigById = HireCandidateRequest + "/GetWithOutSigById";

		public const string GetSectionCodeByNewEmployeesRequestCode = HireCandidateRequest + "/GetSectionCodeByNewEmployeesRequestCode";
		public const string GetForeignerUsersCodeHaveApprovalReq = HireCandidateRequest + "/GetForeignerUsersCodeHaveApprovalReq";
		#endregion HireCandidateRequest

		#region CasualRequestSignature

		/// <summary>
		/// CasualRequest + "Signature" gives "CasualRequestSignature"; SaveCasualRequestSignature
		/// then resolves to "CasualRequestSignature/SaveSignature".
		/// </summary>
		public const string CasualRequestSignature = CasualRequest + "Signature";

        public const string SaveCasualRequestSignature = CasualRequestSignature + "/SaveSignature";

        public const string GetCasualRequestSignaturesByUser = CasualRequestSignature + "/GetRequestSignaturesByUser";
        public const string GetCasualRequestsSignaturesById = CasualRequestSignature + "/GetSignatureById";

        public const string GetCasualRequestSignatures = CasualRequestSignature + "/GetCasualRequestSignatures";

        /// <summary>
        /// Written as a literal on the CasualRequest segment, not the signature segment of this
        /// region.
        /// </summary>
        public const string GetCasualRequestWithOutSigById = "CasualRequest/GetWithOutSigById";

        #endregion CasualRequestSignature

        #region MonthlyEffectsRequest

        /// <summary>
        /// Standard request shape plus details for signing, employees and currency, all literals on
        /// MonthlyEffectsRequest.
        /// </summary>
        public const string MonthlyEffectsRequest = "MonthlyEffectsRequest";
        public const string SearchMonthlyEffectsRequest = "MonthlyEffectsRequest/SearchMonthlyEffectsRequest";
        public const string MonthlyEffectsRequestGetDetails = "MonthlyEffectsRequest/GetDetails";
        public const string GetMonthlyEffectsWithOutSigById = "MonthlyEffectsRequest/GetWithOutSigById";
        public const string MonthlyEffectsRequestDetailsForSign= "MonthlyEffectsRequest/MonthlyEffectsRequestDetailsForSign";
        public const string GetMonthlyEffectEmployees = "MonthlyEffectsRequest/GetMonthlyEffectEmployees";
        public const string GetMonthlyEffectsRequestCurrency = "MonthlyEffectsRequest/GetMonthlyEffectsRequestCurrency";
		#endregion MonthlyEffectsRequest

		#region PromotionRequest

		/// <summary>
		/// The first three values below are built from this constant, but the values from
		/// PromotionRequestGetDetails onward are literals, so editing it moves
		/// ConfirmPromotionApproval ("PromotionRequest/ConfirmApproval") but not
		/// "PromotionRequest/GetDetails".
		/// </summary>
		public const string PromotionRequest = "PromotionRequest";
		public const string ConfirmPromotionApproval = PromotionRequest + "/ConfirmApproval";
		public const string GetNewAmountTotalPromotionRequest = PromotionRequest + "/GetNewAmountTotal";
		public const string SearchPromotionRequest = PromotionRequest + "/SearchPromotionRequest";
		public const string PromotionRequestGetDetails = "PromotionRequest/GetDetails";
		public const string GetPromotionRequestWithOutSigById = "PromotionRequest/GetWithOutSigById";
		public const string CancelPromotionRequest = "PromotionRequest/CancelRequest";
		public const string GetPromotionPositionConditionRead = "PromotionRequest/GetPromotionPositionConditionRead";
		/// <summary>
		/// Two separate members: this one ends in "Detailss" and resolves to
		/// "PromotionRequest/GetPromotionEmpSalaryDetailss", while GetPromotionEmpSalaryDetails
		/// below resolves to "WfCommon/GetPromotionEmpSalaryDetails".
		/// </summary>
		public const string GetPromotionEmpSalaryDetailss = "PromotionRequest/GetPromotionEmpSalaryDetailss";
		public const string GetCommonDataPromotion = "PromotionRequest/GetCommonDataPromotion";
		
		public const string GetPromotionEmpSalaryDetails = "WfCommon/GetPromotionEmpSalaryDetails";

		#endregion PromotionRequest

		#region PromotionRequestSignature

		/// <summary>
		/// Builds "PromotionRequestSignature", the prefix for the signature members after it;
		/// GetPromotionRequestSignatureById becomes "PromotionRequestSignature/GetSignatureById".
		/// </summary>
		public const string PromotionRequestSignature = PromotionRequest + "Signature";

		public const string SavePromotionRequestSignature = PromotionRequestSignature + "/SaveSignature";
		public const string GetPromotionRequestSignaturesByUser = PromotionRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetPromotionRequestSignatureById = PromotionRequestSignature + "/GetSignatureById";
		public const string GetPromotionRequestSignatures = PromotionRequestSignature + "/GetPromotionRequestSignatures";
		public const string GetPromotionRequestHistory = PromotionRequestSignature + "/GetRequestHistory";
		/// <summary>
		/// Sits in the signature region but is built from PromotionRequest, not the signature
		/// constant, so it resolves to "PromotionRequest/GetPromotionReasons".
		/// </summary>
		public const string GetPromotionReasons = PromotionRequest + "/GetPromotionReasons";

		#endregion PromotionRequestSignature

		#region PenaltyRequest

		/// <summary>
		/// The bare PenaltyRequest segment; every value in this region is a literal on it.
		/// </summary>
		public const string PenaltyRequest = "PenaltyRequest";
		public const string SearchPenaltyRequest = "PenaltyRequest/SearchPenaltyRequest";
		public const string PenaltyRequestGetDetails = "PenaltyRequest/GetDetails";
		public const string GetPenaltyRequestDetailsWithDiscountNav = "PenaltyRequest/GetDetailsWithDiscountNav";
		public const string GetPenaltyRequestWithOutSigById = "PenaltyRequest/GetWithOutSigById";
		public const string CancelPenaltyRequest = "PenaltyRequest/CancelRequest";
		/// <summary>
		/// The "Penalites" spelling is carried by both the member name and the action part.
		/// </summary>
		public const string GetPenalitesDaysCountPerMonth = "PenaltyRequest/GetPenalitesDaysCountPerMonth";
		public const string GetSkippableMainTrack = "PenaltyRequest/GetSkippableMainTrack";
		public const string CheckDiscount = "PenaltyRequest/CheckDiscount";
		public const string PenaltyRepeat = "PenaltyRequest/PenaltyRepeat";
		public const string GetEmployeePenaltyHistory = "PenaltyRequest/GetEmployeePenaltyHistory";

		#endregion PenaltyRequest

		#region PenaltyRequestSignature

		/// <summary>
		/// PenaltyRequest + "Signature" gives "PenaltyRequestSignature".
		/// GetPenaltyRequestSignatures below resolves to the singular
		/// "PenaltyRequestSignature/GetPenaltyRequestSignature".
		/// </summary>
		public const string PenaltyRequestSignature = PenaltyRequest + "Signature";

		public const string SavePenaltyRequestSignature = PenaltyRequestSignature + "/SaveSignature";
		public const string GetPenaltyRequestSignaturesByUser = PenaltyRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetPenaltyRequestSignatureById = PenaltyRequestSignature + "/GetSignatureById";
		public const string GetPenaltyRequestSignatures = PenaltyRequestSignature + "/GetPenaltyRequestSignature";
		public const string GetPenaltyRequestHistory = PenaltyRequestSignature + "/GetRequestHistory";
		/// <summary>
		/// A WfCommon lookup placed here: "WfCommon/GetPromotionPenalty".
		/// </summary>
		public const string GetPromotionPenalty = "WfCommon/GetPromotionPenalty";

		#endregion PenaltyRequestSignature

		#region FingerPrintRequest
		/// <summary>
		/// Sits under FingerPrintRequest; the three values after it use the
		/// "FingerprintsOutsideProject" segment, written with a lower-case p.
		/// </summary>
		public const string GetMonthsAndYear = "FingerPrintRequest/GetMonthsAndYear";
		public const string GetFingerprintsOutsideProject = "FingerprintsOutsideProject/GetFingerprintsOutsideProject";
		public const string UpdateFingerAreaLogInProjects = "FingerprintsOutsideProject/UpdateFingerAreaLogInProjects";
		/// <summary>
		/// A generic by-id action under that segment: "FingerprintsOutsideProject/GetById".
		/// </summary>
		public const string GetFingerAreaLogById = "FingerprintsOutsideProject/GetById";

		public const string FingerPrintRequest = "FingerPrintRequest";
		public const string SearchFingerPrintRequest = "FingerPrintRequest/SearchFingerPrintRequest";
		public const string FingerPrintRequestGetDetails = "FingerPrintRequest/GetDetails";
		public const string GetFingerPrintRequestTotalDetailsWithNav = "FingerPrintRequest/GetTotalDetailsWithNav";
		public const string GetFingerPrintRequestWithOutSigById = "FingerPrintRequest/GetWithOutSigById";
		public const string CancelFingerPrintRequest = "FingerPrintRequest/CancelRequest";
		#endregion FingerPrintRequest

		#region FingerPrintRequestSignature

		/// <summary>
		/// FingerPrintRequest + "Signature" gives "FingerPrintRequestSignature", the prefix for the
		/// members that follow.
		/// </summary>
		public const string FingerPrintRequestSignature = FingerPrintRequest + "Signature";

		public const string SaveFingerPrintRequestSignature = FingerPrintRequestSignature + "/SaveSignature";
		public const string GetFingerPrintRequestSignaturesByUser = FingerPrintRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetFingerPrintRequestSignatureById = FingerPrintRequestSignature + "/GetSignatureById";
		public const string GetFingerPrintRequestSignatures = FingerPrintRequestSignature + "/GetFingerPrintRequestSignature";
		public const string GetFingerPrintRequestHistory = FingerPrintRequestSignature + "/GetRequestHistory";
		/// <summary>
		/// Built from FingerPrintRequest, not the signature segment, so it resolves to
		/// "FingerPrintRequest/GetEmployeeRequestNumPerMonth".
		/// </summary>
		public const string GetEmployeeFingerPrintRequestNumPerMonth = FingerPrintRequest + "/GetEmployeeRequestNumPerMonth";
		#endregion FingerPrintRequestSignature

		#region CompensationRequestForADayOfRest

		/// <summary>
		/// Standard request shape plus a dependency lookup; the segment text is repeated in full in
		/// each value.
		/// </summary>
		public const string CompensationRequestForADayOfRest = "CompensationRequestForADayOfRest";
		public const string GetCompensationReqForADayOfRestDependOn = "CompensationRequestForADayOfRest/GetCompensationReqForADayOfRestDependOn";
		public const string SearchCompensationRequestForADayOfRest = "CompensationRequestForADayOfRest/SearchCompensationRequestForADayOfRest";
		public const string CompensationRequestForADayOfRestGetDetails = "CompensationRequestForADayOfRest/GetDetails";
		public const string GetCompensationRequestForADayOfRestWithOutSigById = "CompensationRequestForADayOfRest/GetWithOutSigById";
		public const string CancelCompensationRequestForADayOfRest = "CompensationRequestForADayOfRest/CancelRequest";


		#endregion CompensationRequestForADayOfRest


		#region CompensationRequestForADayOfRestSignature
		/// <summary>
		/// The member name is generic; the value belongs to the
		/// "CompensationDayOfRestRequestSignature" segment.
		/// </summary>
		public const string TrySaveFinalSignature = "CompensationDayOfRestRequestSignature/TrySaveFinalSignature";

		/// <summary>
		/// The member names in this region say "CompensationDayOfRequestSignature", while the
		/// segment text includes "Rest", so SaveCompensationDayOfRequestSignature resolves to
		/// "CompensationDayOfRestRequestSignature/SaveSignature".
		/// </summary>
		public const string CompensationDayOfRequestSignature = "CompensationDayOfRestRequestSignature";

		public const string SaveCompensationDayOfRequestSignature = "CompensationDayOfRestRequestSignature/SaveSignature";

		public const string GetCompensationDayOfRequestSignaturesByUser = "CompensationDayOfRestRequestSignature/GetRequestSignaturesByUser";

		public const string GetCompensationDayOfRequestSignatures = "CompensationDayOfRestRequestSignature/GetCompensationRequestsSignatures";
		public const string GetCompensationDayOfRequestHistory = "CompensationDayOfRestRequestSignature/GetRequestHistory";

		#endregion CompensationRequestForADayOfRestSignature

		#region CompensationRequestFinalDayRestSignature

		/// <summary>
		/// A separate segment for final signatures, different from
		/// CompensationDayOfRestRequestSignature above.
		/// </summary>
		public const string CompensationRequestFinalDayRestSignature = "CompensationRequestFinalDayRestSignature";
		public const string SaveCompensationRequestFinalDayRestSignature = "CompensationRequestFinalDayRestSignature/SaveFinalSignature";
		/// <summary>
		/// The action part says "GetRequestFinalSignaturesByUser", not the member name's
		/// "SignatureByUser".
		/// </summary>
		public const string GetCompensationRequestFinalDayRestSignatureByUser = "CompensationRequestFinalDayRestSignature/GetRequestFinalSignaturesByUser";
		public const string GetCompensationRequestFinalSigWithDetails = "CompensationRequestFinalDayRestSignature/GetCompensationRequestFinalSigWithDetails";
		public const string GetCompensationRequestFinalDayRestSignature = "CompensationRequestFinalDayRestSignature/GetCompensationRequestsFinalSignatures";
		#endregion CompensationRequestFinalDayRestSignature

		#region LoanRequest

		/// <summary>
		/// Only LoanRequestIsOverloadBudget is built from this constant
		/// ("LoanRequest/LoanRequestIsOverloadBudget"); the other loan values spell the segment
		/// themselves.
		/// </summary>
		public const string LoanRequest = "LoanRequest";
		public const string SearchLoanRequest = "LoanRequest/SearchLoanRequest";
		public const string LoanRequestIsOverloadBudget = LoanRequest + "/LoanRequestIsOverloadBudget";
		public const string LoanRequestGetDetails = "LoanRequest/GetDetails";
		public const string GetLoanRequestTotalDetailsWithNav = "LoanRequest/GetTotalDetailsWithNav";
		public const string GetLoanRequestWithOutSigById = "LoanRequest/GetWithOutSigById";
		public const string CancelLoanRequest = "LoanRequest/CancelRequest";
		public const string GetLoanTypeSplit = "LoanRequest/GetLoanTypeSplit";
		public const string GetTotalSalaryForEmployee = "LoanRequest/GetTotalSalaryForEmployee";
		public const string GetMaxAllowLoanAmount = "LoanRequest/GetMaxAllowLoanAmount";
		public const string GetLoansForEmployeeAndTeam = "LoanRequest/GetLoansForEmployeeAndTeam";


		#endregion LoanRequest

		#region LoanRequestSignature

		/// <summary>
		/// The bare LoanRequestSignature segment; none of the members below is built from it.
		/// </summary>
		public const string LoanRequestSignature = "LoanRequestSignature";

		public const string SaveLoanRequestSignature = "LoanRequestSignature/SaveSignature";

		public const string GetLoanRequestSignaturesByUser = "LoanRequestSignature/GetRequestSignaturesByUser";

		public const string GetLoanRequestSignatureById = "LoanRequestSignature/GetSignatureById";

		public const string GetLoanRequestSignatures = "LoanRequestSignature/GetLoanRequestsSignature";

		/// <summary>
		/// Like the other Prepare values in this class, it names a separate action under the
		/// segment: "LoanRequestSignature/PrepareLoanRequestsSignatures".
		/// </summary>
		public const string PrepareLoanRequestsSignatures = "LoanRequestSignature/PrepareLoanRequestsSignatures";

		public const string GetLoanRequestHistory = "LoanRequestSignature/GetRequestHistory";

		#endregion LoanRequestSignature


		#region ResignationRequest
		/// <summary>
		/// Every value in this region is built from this constant, so one edit here moves all six,
		/// e.g. CancelResignationRequest resolves to "ResignationRequest/CancelRequest".
		/// </summary>
		public const string ResignationRequest = "ResignationRequest";
		public const string SearchResignationRequest = ResignationRequest + "/SearchResignationRequest";
		public const string ResignationRequestGetDetails = ResignationRequest + "/GetDetails";
		public const string ResignationRequestGetFullDetails = ResignationRequest + "/GetFullDetails";
		public const string GetResignationRequestTotalDetailsWithNav = ResignationRequest + "/GetTotalDetailsWithNav";
		public const string GetResignationRequestWithOutSigById = ResignationRequest + "/GetWithOutSigById";
		public const string CancelResignationRequest = ResignationRequest + "/CancelRequest";
		#endregion ResignationRequest


		#region ResignationRequestSignature
		/// <summary>
		/// ResignationRequest + "Signature" gives "ResignationRequestSignature", so this group also
		/// follows any edit to ResignationRequest.
		/// </summary>
		public const string ResignationRequestSignature = ResignationRequest + "Signature";
		public const string SaveResignationRequestSignature = ResignationRequestSignature+ "/SaveSignature";
		public const string GetResignationRequestSignaturesByUser= ResignationRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetResignationRequestSignatureById=ResignationRequestSignature+ "/GetSignatureById";
		public const string GetResignationRequestSignatures= ResignationRequestSignature + "/GetResignationRequestsSignatures";
		#endregion ResignationRequestSignature


		#region DisclaimerRequestSignature
		/// <summary>
		/// The disclaimer actions name their own kind in the action part, e.g.
		/// "DisclaimerRequestSignature/SaveDisclaimerSignature", where the other signature groups
		/// use "SaveSignature".
		/// </summary>
		public const string DisclaimerRequestSignature = "DisclaimerRequestSignature";
		public const string SaveDisclaimerRequestSignature = DisclaimerRequestSignature + "/SaveDisclaimerSignature";
		public const string GetDisclaimerRequestSignaturesByUser = DisclaimerRequestSignature + "/GetDisclaimerRequestSignaturesByUser";
		public const string GetDisclaimerRequestSignatureById = DisclaimerRequestSignature + "/GetDisclaimerSignatureById";
		public const string GetDisclaimerRequestSignatures = DisclaimerRequestSignature + "/GetDisclaimerRequestsSignatures";
		#endregion DisclaimerRequestSignature

		#region MissionRequest

		/// <summary>
		/// Three literals on the MissionRequest segment.
		/// </summary>
		public const string MissionRequest = "MissionRequest";
		public const string SearchMissionRequest = "MissionRequest/SearchMissionRequest";
		public const string GetMissionRequest = "MissionRequest/GetMissionRequest";
		#endregion MissionRequest

		#region PermissionRequest

		public const string PermissionRequest = "PermissionRequest";
		/// <summary>
		/// A literal, unlike the built LoanRequestIsOverloadBudget, though it has the same form:
		/// "PermissionRequest/PermissionRequestIsOverloadBudget".
		/// </summary>
		public const string PermissionRequestIsOverloadBudget = "PermissionRequest/PermissionRequestIsOverloadBudget";
		public const string SearchPermissionRequest = "PermissionRequest/SearchPermissionRequest";
		public const string PermissionRequestGetDetails = "PermissionRequest/GetDetails";
		public const string GetDetailsForSaveNavigation = "PermissionRequest/GetDetailsForSaveNavigation";
        /// <summary>
        /// The mixed casing "INfo" is part of both the member name and the value.
        /// </summary>
        public const string GetDetailsWithEmployeeINfoNavigation = "PermissionRequest/GetDetailsWithEmployeeINfoNavigation";
		public const string PermissionRequestGetFullDetails = "PermissionRequest/GetFullDetails";
		public const string GetPermissionRequestTotalDetailsWithNav = "PermissionRequest/GetTotalDetailsWithNav";
		public const string GetPermissionRequestWithOutSigById = "PermissionRequest/GetWithOutSigById";
		public const string CancelPermissionRequest = "PermissionRequest/CancelRequest";

		#endregion PermissionRequest

		#region PermissionRequestSignature

		/// <summary>
		/// The bare PermissionRequestSignature segment; the members below are literals.
		/// </summary>
		public const string PermissionRequestSignature = "PermissionRequestSignature";

		public const string SavePermissionRequestSignature = "PermissionRequestSignature/SaveSignature";

		public const string GetPermissionRequestSignaturesByUser = "PermissionRequestSignature/GetRequestSignaturesByUser";

		public const string GetPermissionRequestSignatureById = "PermissionRequestSignature/GetSignatureById";

		public const string GetPermissionRequestSignatures = "PermissionRequestSignature/GetPermissionRequestsSignatures";

		public const string GetPermissionRequestHistory = "PermissionRequestSignature/GetRequestHistory";
		/// <summary>
		/// From here to the end of the region the values use the PermissionRequest segment, not
		/// PermissionRequestSignature.
		/// </summary>
		public const string PostListPermissionRequest = "PermissionRequest/PostListPermissionRequest";
		public const string GetTimePermissionsTypeEffectInAppraisal = "PermissionRequest/GetTimePermissionsTypeEffectInAppraisal";
		public const string GetPermissionRequestTime = "PermissionRequest/GetPermissionRequestTime";
		public const string GetPermissionFromToTimeAttendance = "PermissionRequest/GetPermissionFromToTimeAttendance";
		#endregion PermissionRequestSignature

		#region OverTimeRequest

		/// <summary>
		/// The prefix is used only by PrepareOverTimeRequest and by OverTimeRequestSignature below;
		/// the other values in this region are literals.
		/// </summary>
		public const string OverTimeRequest = "OverTimeRequest";
		public const string SearchOverTimeRequest = "OverTimeRequest/SearchOverTimeRequest";
		public const string OverTimeRequestGetDetails = "OverTimeRequest/GetDetails";
		public const string OverTimeRequestGetFullDetails = "OverTimeRequest/GetFullDetails";
		/// <summary>
		/// The member name has "byEmpIdAndDate" but the value is "OverTimeRequest/GetOvertimeType";
		/// GetOvertimeTypebyEmpId under OvertimeType is a different value.
		/// </summary>
		public const string GetOvertimeTypebyEmpIdAndDate = "OverTimeRequest/GetOvertimeType";
		public const string GetOverTimeRequestTotalDetailsWithNav = "OverTimeRequest/GetTotalDetailsWithNav";
		public const string GetOverTimeRequestWithOutSigById = "OverTimeRequest/GetWithOutSigById";
		public const string CancelOverTimeRequest = "OverTimeRequest/CancelRequest";
		public const string PrepareOverTimeRequest = OverTimeRequest + "/PrepareOverTimeRequest";
		/// <summary>
		/// Two generic member names bound to the overtime segment:
		/// "OverTimeRequest/GetDetailsForSign" and "OverTimeRequest/GetDetailsForFinalSign".
		/// </summary>
		public const string GetDetailsForSign = "OverTimeRequest/GetDetailsForSign";
		public const string GetDetailsForFinalSign = "OverTimeRequest/GetDetailsForFinalSign";
		public const string GetEmployeeInfoForOverTimeRequest = "OverTimeRequest/GetEmployeeInfo";
		public const string GetEmployeeTrackOverTimeHoursCount = "OverTimeRequest/GetEmployeeTrackOverTimeHoursCount";
		/// <summary>
		/// The value is "OverTimeRequest/UploadFile", not the member name's text.
		/// </summary>
		public const string UploadRequestsFromExcell = "OverTimeRequest/UploadFile";
		public const string CalcOverTime = "OverTimeRequest/CalcOverTime";
        

        #endregion OverTimeRequest

        #region OverTimeRequestSignature

        /// <summary>
        /// OverTimeRequest + "Signature" gives "OverTimeRequestSignature", the prefix of the
        /// signature members below.
        /// </summary>
        public const string OverTimeRequestSignature = OverTimeRequest + "Signature";

		public const string SaveOverTimeRequestSignature = OverTimeRequestSignature + "/SaveSignature";

		public const string GetOverTimeRequestSignaturesByUser = OverTimeRequestSignature + "/GetRequestSignaturesByUser";

		public const string GetOverTimeRequestSignatureById = OverTimeRequestSignature + "/GetSignatureById";

		public const string GetOverTimeRequestSignatures = OverTimeRequestSignature + "/GetOverTimeRequestsSignatures";

		public const string GetOverTimeRequestHistory = OverTimeRequestSignature + "/GetRequestHistory";

		#endregion OverTimeRequestSignature

		#region OverTimeRequestFinalSignature

		/// <summary>
		/// The final-signature values use the literal segment "OverTimeRequestFinalSignature", for
		/// which no bare constant exists.
		/// </summary>
		public const string SaveOverTimeRequestFinalSignature = "OverTimeRequestFinalSignature/SaveOverTimeFinalSignature";

		public const string GetOverTimeRequestFinalSignaturesByUser = "OverTimeRequestFinalSignature/GetOverTimeRequestFinalSignaturesByUser";

		public const string GetOverTimeRequestFinalSignatureById = "OverTimeRequestFinalSignature/GetFinalSignatureById";

		public const string GetOverTimeRequestFinalSignatures = "OverTimeRequestFinalSignature/GetFinalSignaturesByRequest";
		public const string PrepareOverTimeRequestFinalSignature = "OverTimeRequestFinalSignature/PrepareOverTimeRequestFinalSignature";
		/// <summary>
		/// The last of the final-signature values; it is a literal like the others.
		/// </summary>
		public const string CalculateEmployeesOvertimeFinal = "OverTimeRequestFinalSignature/CalculateEmployeesOvertimeFinal";

		#endregion OverTimeRequestFinalSignature

		#region VehicleType

		/// <summary>
		/// VehicleType, Direction, DisclaimerCondition and MaintenanceType share the type-lookup
		/// shape: a bare segment and a search built from it, e.g.
		/// "VehicleType/GetVehicleTypeSearch".
		/// </summary>
		public const string VehicleType = "VehicleType";
		public const string GetVehicleTypeSearch = VehicleType + "/GetVehicleTypeSearch";

		#endregion VehicleType

		#region Direction

		public const string Direction = "Direction";
		public const string GetDirectionSearch = Direction + "/GetDirectionSearch";

		#endregion Direction

		#region DisclaimerCondition

		public const string DisclaimerCondition = "DisclaimerCondition";
		public const string GetDisclaimerConditionSearch = DisclaimerCondition + "/GetDisclaimerConditionSearch";

		#endregion DisclaimerCondition

		#region MaintenanceType

		public const string MaintenanceType = "MaintenanceType";
		public const string GetMaintenanceTypeSearch = MaintenanceType + "/GetMaintenanceTypeSearch";

		#endregion MaintenanceType

		#region GeneralRequestType

		/// <summary>
		/// These two literals are declared before the bare GeneralRequestType constant and do not
		/// use it; the built members after it do.
		/// </summary>
		public const string GetGeneralRequestTypeByCategory = "GeneralRequestType/GetGeneralRequestTypeByCategory";
		public const string GetGeneralRequestTypeActive = "GeneralRequestType/GetGeneralRequestTypeActive";
		public const string GeneralRequestType = "GeneralRequestType";
		public const string GetGeneralRequestTypeSearch = GeneralRequestType + "/GetGeneralRequestTypeSearch";
		public const string GetRequestTypeTrack = GeneralRequestType + "/GetRequestTypeTrack";
		/// <summary>
		/// Built from GeneralRequestType; "Attachmetn" is spelled that way in both the member name
		/// and the value.
		/// </summary>
		public const string CheckIsGeneralRequestTypeCodeAttachmetnMandatory = GeneralRequestType + "/CheckIsGeneralRequestTypeCodeAttachmetnMandatory";

		#endregion GeneralRequestType

		#region BonusType

		/// <summary>
		/// BonusType is the prefix here; the bonus type lookups for requests use the "wfCommon"
		/// segment instead.
		/// </summary>
		public const string BonusType = "BonusType";
		public const string GetBonusTypeSearch = BonusType + "/GetBonusTypeSearch";
		public const string GetBonusType = BonusType + "/GetBonusType";
		public const string GetBonusTypePenalty = BonusType + "/GetBonusTypePenalty";
		#endregion BonusType

		#region CircularsDecisionType

		/// <summary>
		/// Built the same way as the other type regions; GetCircularsDecisionType resolves to
		/// "CircularsDecisionType/GetCircularsDecisionType".
		/// </summary>
		public const string CircularsDecisionType = "CircularsDecisionType";
		public const string GetCircularsDecisionTypeSearch = CircularsDecisionType + "/GetCircularsDecisionTypeSearch";
		public const string GetCircularsDecisionType = CircularsDecisionType + "/GetCircularsDecisionType";
		#endregion CircularsDecisionType

		#region CircularsDecision

		public const string CircularsDecision = "CircularsDecision";
		/// <summary>
		/// The member name includes the segment and the action part does not, so the value is
		/// "CircularsDecision/SoftDelete".
		/// </summary>
		public const string SoftDeleteCircularsDecision = CircularsDecision + "/SoftDelete";
		public const string GetCircularsDecisionSearch = CircularsDecision + "/GetCircularsDecisionSearch";
		public const string GetCircularsDecision = CircularsDecision + "/GetCircularsDecision";
		public const string GetCircularsDecisionEmployeesSearch = CircularsDecision + "/GetCircularsDecisionEmployeesSearch";
		public const string ResendEmailCircularsDecision = CircularsDecision + "/ResendEmailCircularsDecision";
		/// <summary>
		/// A generic member name bound to one segment: "CircularsDecision/MarkIsRead".
		/// </summary>
		public const string MarkIsRead = CircularsDecision + "/MarkIsRead";
		public const string GetCircularsDecisionNotifications = CircularsDecision + "/GetCircularsDecisionNotifications";
		public const string GetCircularsDecisionEmployee = CircularsDecision + "/GetCircularsDecisionEmployee";
		#endregion CircularsDecision

		#region RequestType

		/// <summary>
		/// The prefix for every member in this region, e.g. GetRequestTypes resolves to
		/// "RequestType/GetRequestTypes". The similar GetRequestType resolves to
		/// "WfCommon/GetRequestType", and GetRequestTypeTrack to
		/// "GeneralRequestType/GetRequestTypeTrack".
		/// </summary>
		public const string RequestType = "RequestType";
		public const string GetAllRequestTypesForNotifications = RequestType + "/GetAllRequestTypesForNotifications";
		public const string GetRequestTypeSearch = RequestType + "/GetRequestTypeSearch";
		public const string GetRequestTypes = RequestType + "/GetRequestTypes";
        public const string GetRequestTypeList = RequestType + "/GetRequestTypeList";
        public const string GetSmartRequestTypes = RequestType + "/GetSmartRequestTypes";
		public const string GetByIdWithGroups = RequestType + "/GetByIdWithGroups";
		public const string GetRequestTypeHint = RequestType + "/GetRequestTypeHint";
		public const string GetRequestTypesWithoutAcademic = RequestType + "/GetRequestTypesWithoutAcademic";
		public const string GetRequestTypesAcademic = RequestType + "/GetRequestTypesAcademic";
		public const string GetRequestsSettings = RequestType + "/GetRequestsSettings";
		public const string SaveRequestsSettings = RequestType + "/SaveRequestsSettings";
		public const string GetRequestTypeData = RequestType + "/GetRequestTypeData";
		public const string GetSubContractGroups = RequestType + "/GetSubContractGroups";
		public const string GetSubContractGroupsAll = RequestType + "/GetSubContractGroupsAll";
		/// <summary>
		/// Built like its neighbours, so it resolves to "RequestType/TestSendEmailTo".
		/// </summary>
		public const string TestSendEmailTo = RequestType + "/TestSendEmailTo";
		public const string SaveSendNotificationEmailSetup = RequestType + "/SaveSendNotificationEmailSetup";
		public const string SendNotificationEmailSetup = RequestType + "/SendNotificationEmailSetup";
		public const string GetRequestTypesByIsAffectOnHR = RequestType + "/GetRequestTypesByIsAffectOnHR";
		public const string SaveRequestTypesClosingDate = RequestType + "/SaveRequestTypesClosingDate";
        public const string GetAcademicRequestHaveReportViewPrivilege = RequestType + "/GetAcademicRequestHaveReportViewPrivilege";
		public const string GetRequestTypeRepoPrint = RequestType + "/GetRequestTypeRepoPrint";
		public const string GetAcademicRequestsForConfig = RequestType + "/GetAcademicRequestsForConfig";
		public const string GetAllRequestsForConfig = RequestType + "/GetAllRequestsForConfig";
		public const string GetRequestTypeRelateDisclaimerRequests = RequestType + "/GetRequestTypeRelateDisclaimerRequests";
		public const string GetRequestTypesByMasterRequest = RequestType + "/GetRequestTypesByMasterRequest";

		#endregion RequestType

		#region MonthlyEffectType

		/// <summary>
		/// The prefix for the effect type values below; GetFactorTypeAndBandSalary ends the region
		/// under WfCommon.
		/// </summary>
		public const string MonthlyEffectType = "MonthlyEffectType";
		public const string GetMonthlyEffectTypeSearch = MonthlyEffectType + "/GetMonthlyEffectTypeSearch";
		public const string GetMonthlyEffectTypeRequest = MonthlyEffectType + "/GetMonthlyEffectTypeRequest";
		public const string GetMonthlyEffectTypeRequestWithOutClosing = MonthlyEffectType + "/GetMonthlyEffectTypeRequestWithOutClosing";
		public const string GetMonthlyEffectTypeRequestWorkingHoursWithOutClosing = MonthlyEffectType + "/GetMonthlyEffectTypeRequestWorkingHoursWithOutClosing";
		public const string GetMonthlyEffectTypeByRequestType = MonthlyEffectType + "/GetMonthlyEffectTypeByRequestType";
		/// <summary>
		/// The value adds "List": "WfCommon/GetFactorTypeAndBandSalaryList".
		/// </summary>
		public const string GetFactorTypeAndBandSalary = "WfCommon/GetFactorTypeAndBandSalaryList";
		#endregion MonthlyEffectType

		#region LetterType

		/// <summary>
		/// LetterType and LetterAuthority each hold a bare segment and one search built from it.
		/// </summary>
		public const string LetterType = "LetterType";
		public const string GetLetterTypeSearch = LetterType + "/GetLetterTypeSearch";

		#endregion LetterType

		#region LetterAuthority
		public const string LetterAuthority = "LetterAuthority";
		public const string GetLetterAuthoritySearch = LetterAuthority + "/GetLetterAuthoritySearch";

		#endregion LetterAuthority

		#region MissionPlace

		/// <summary>
		/// The prefix for five lookups; GetMissionPlaceByRequestType resolves to
		/// "MissionPlace/GetMissionPlaceRequestType", without "By".
		/// </summary>
		public const string MissionPlace = "MissionPlace";
		public const string GetMissionPlaceSearch = MissionPlace + "/GetMissionPlaceSearch";
		public const string GetMissionPlaceByLevel = MissionPlace + "/GetMissionPlaceByLevel";
		public const string GetMissionPlaceLevelByLevel = MissionPlace + "/GetMissionPlaceLevelByLevel";
		public const string GetMissionPlaceLookUp = MissionPlace + "/GetMissionPlaceLookUp";
		public const string GetMissionPlaceByRequestType = MissionPlace + "/GetMissionPlaceRequestType";

		#endregion MissionPlace

		#region ResidenceType

		public const string ResidenceType = "ResidenceType";
		/// <summary>
		/// The action part is just "GetType", so the value is "ResidenceType/GetType";
		/// TypeResidencyFees uses the same action part.
		/// </summary>
		public const string GetResidenceTypeById = ResidenceType + "/GetType";
		public const string GetResidenceTypeSearch = ResidenceType + "/GetResidenceTypeSearch";
		public const string ResidenceTypeList = ResidenceType + "/GetResidenceType";
		public const string GetResidenceTypesbyEditable = ResidenceType+"/GetResidenceTypesbyEditable";
		/// <summary>
		/// A literal on the ResidenceType segment placed after built members, so it does not follow
		/// an edit to ResidenceType.
		/// </summary>
		public const string GetResidenceTypesThatHaveDifferentTrack = "ResidenceType/GetResidenceTypesThatHaveDifferentTrack";
		
		#endregion ResidenceType

		#region CostCenter

		/// <summary>
		/// The member name is plural but the value is the singular "CostCenter"; GetCostCenter then
		/// resolves to "CostCenter/GetCostCenter".
		/// </summary>
		public const string CostCenters = "CostCenter";
		public const string GetCostCenter = CostCenters + "/GetCostCenter";
		public const string GetCostCenterSearch = CostCenters + "/GetCostCenterSearch";
		public const string GetCostCenterHr = CostCenters + "/GetCostCenterHr";
		public const string GetCostCenterEmployee = CostCenters + "/GetCostCenterEmployee";
		public const string GetCostCenterWithCode = CostCenters + "/GetCostCenterWithCode";
		#endregion CostCenter

		#region FingerPrintType

		/// <summary>
		/// The prefix for the five values below, e.g. "FingerPrintType/GetFingerPrintTypeSearch".
		/// </summary>
		public const string FingerPrintType = "FingerPrintType";
		public const string GetFingerPrintType = FingerPrintType+"/GetFingerPrintType";
		public const string GetFingerPrintTypeSectionRelationTypes = FingerPrintType+"/GetFingerPrintTypeSectionRelationTypes";		
		public const string GetFingerPrintTypeSearch = FingerPrintType+  "/GetFingerPrintTypeSearch";
		public const string CheckIsAttendanceLinkedToProjectAndTasks = FingerPrintType + "/CheckIsAttendanceLinkedToProjectAndTasks";
		public const string CheckIsFingerPrintTypeAttachmentMandatory = FingerPrintType + "/CheckIsFingerPrintTypeAttachmentMandatory";
		
		#endregion FingerPrintType

		#region TypeResidencyFees
		public const string TypeResidencyFees = "TypeResidencyFees";
		/// <summary>
		/// Resolves to "TypeResidencyFees/GetType", the same action part as GetResidenceTypeById
		/// under another segment.
		/// </summary>
		public const string GetTypeResidencyFeesById = TypeResidencyFees + "/GetType";
		public const string TypeResidencyFeesList = TypeResidencyFees + "/GetTypeResidencyFees";
		public const string GetTypeResidencyFeesSearch = TypeResidencyFees + "/GetTypeResidencyFeesSearch";
		/// <summary>
		/// The action part is "SaveList": "TypeResidencyFees/SaveList".
		/// </summary>
		public const string TypeResidencyFeesSaveList = TypeResidencyFees + "/SaveList";
		#endregion TypeResidencyFees

		#region FinancialPaymentType

		public const string FinancialPaymentType = "FinancialPaymentType";
		public const string GetFinancialPaymentTypeSearch = FinancialPaymentType + "/GetFinancialPaymentTypeSearch";
		public const string GetFinancialPaymentTypeRelated = FinancialPaymentType + "/GetFinancialPaymentTypeRelated";
		/// <summary>
		/// A literal on the FinancialPaymentType segment, unlike the two values built from the
		/// constant above.
		/// </summary>
		public const string GetFinancialPaymentTypeThatHaveDifferentTrack = "FinancialPaymentType/GetFinancialPaymentTypeThatHaveDifferentTrack";

		

		#endregion FinancialPaymentType


		#region CompensationAllowanceType

		/// <summary>
		/// The member name is plural, the value is singular; GetCompensationAllowanceTypes resolves
		/// to "CompensationAllowanceType/CompensationAllowanceTypes", with no "Get" in the action
		/// part.
		/// </summary>
		public const string CompensationAllowanceTypes = "CompensationAllowanceType";
		public const string GetCompensationAllowanceTypesSearch = CompensationAllowanceTypes + "/GetCompensationAllowanceTypeSearch";
		public const string GetCompensationAllowanceTypes = CompensationAllowanceTypes + "/CompensationAllowanceTypes";
		#endregion CompensationAllowanceType

		#region RequestTypeClosingException

		/// <summary>
		/// A bare segment and its search built from it:
		/// "RequestTypeClosingException/GetRequestTypeClosingExceptionSearch".
		/// </summary>
		public const string RequestTypeClosingException = "RequestTypeClosingException";
		public const string GetRequestTypeClosingExceptionSearch = RequestTypeClosingException + "/GetRequestTypeClosingExceptionSearch";

		#endregion RequestTypeClosingException

		#region WfCommon

		/// <summary>
		/// The second WfCommon block; these values are literals like those in the first, so each
		/// has to be edited on its own.
		/// </summary>
		public const string GetFactorTypeList = "WfCommon/GetFactorTypeList";
		public const string GetFactorTypeById = "WfCommon/GetFactorTypeById";
		public const string GetInstallmentTypes = "WfCommon/GetInstallmentTypes";
		public const string GetCalculationNumber = "WfCommon/GetCalculationNumber";
		public const string GetNextYears = "WfCommon/GetNextYears";
		public const string GetDisplayUserNameType = "WfCommon/GetDisplayUserNameType";
		public const string GetAllBandSalary = "WfCommon/GetAllBandSalary";
		public const string GetMaxRequestCountType = "WfCommon/GetMaxRequestCountType";
		public const string GetCurrencies = "WfCommon/GetCurrencies";
		public const string GetRelatedRequest = "WfCommon/GetRelatedRequest";
		public const string GetScholarshipFor = "WfCommon/GetScholarshipFor";
		public const string GetContracts = "WfCommon/GetContracts";
		public const string GetCommonRequestSignatureState = "WfCommon/GetCommonRequestSignatureState";
		public const string GetTimePermissionsTypeCustom = "WfCommon/GetTimePermissionsTypeCustom";
		public const string GetPermissionTypesHaveDifferentTrack = "WfCommon/GetPermissionTypesHaveDifferenttrack";
		
		
		public const string GetPartShiftLookUp = "WfCommon/GetPartShiftLookUp";
		public const string GetEmployeeGradeLookUp = "WfCommon/GetEmployeeGradeLookUp";
		public const string GetOrg4 = "WfCommon/GetOrg4";
		public const string GetOrg5 = "WfCommon/GetOrg5";
		public const string GetOrg6 = "WfCommon/GetOrg6";
		public const string GetInsteadTimeSignLookUp = "WfCommon/GetInsteadTimeSign";
		public const string GetAirlines = "WfCommon/GetAirlines";
		public const string GetPermissionStatuses = "WfCommon/GetPermissionStatuses";
		public const string GetJobTypes = "WfCommon/GetJobTypes";
		public const string GetAirlinesCompanies = "WfCommon/GetAirlinesCompanies";
		public const string GetAirTicketConditions = "WfCommon/GetAirTicketConditions";
		public const string GetPenalitiesList = "WfCommon/GetPenalitiesList";
		public const string GetShiftTypesBySections = "WfCommon/GetShiftTypesBySections";
		public const string GetShiftTypesAttendance = "WfCommon/GetShiftTypesAttendance";
		public const string GetRequiredDocumentType = "WfCommon/GetRequiredDocumentType";
		public const string GetEmployeeGuideByEmpCode = "WfCommon/GetEmployeeGuideByEmpCode";
		/// <summary>
		/// Two payroll sync values under WfCommon, differing in the action part's casing:
		/// "SyncWithPayroll" and "SyncWithPayRollList".
		/// </summary>
		public const string SyncWithPayroll = "WfCommon/SyncWithPayroll";
		public const string SyncWithPayRollList = "WfCommon/SyncWithPayRollList";

		#endregion Wf Common

		#region LoanType

		/// <summary>
		/// The prefix for the loan type values, including CheckIsLoanTypeAttachmentMandotary after
		/// the region end.
		/// </summary>
		public const string LoanType = "LoanType";
		public const string GetLoanType = LoanType + "/GetLoanType";
		public const string GetLoanTypeSearch = LoanType + "/GetLoanTypeSearch";
		public const string GetByLoanTypeById = LoanType + "/GetByLoanTypeById";
		public const string GetLoanTypeDetail = LoanType + "/GetLoanTypeDetail";
		public const string GetLoanTypes = LoanType + "/GetLoanTypes";
		#endregion LoanType
		/// <summary>
		/// Placed after the region end, which has no effect; it is built from LoanType and resolves
		/// to "LoanType/CheckIsLoanTypeAttachmentMandotary".
		/// </summary>
		public const string CheckIsLoanTypeAttachmentMandotary = LoanType + "/CheckIsLoanTypeAttachmentMandotary";

		#region PenaltyType

		/// <summary>
		/// The prefix for four penalty type values, e.g. "PenaltyType/GetPenalitiesRequest".
		/// </summary>
		public const string PenaltyType = "PenaltyType";
		public const string GetPenaltyType = PenaltyType + "/GetPenaltyType";
		public const string GetPenaltyTypeSearch = PenaltyType + "/GetPenaltyTypeSearch";
		public const string GetPenalitiesRequest = PenaltyType + "/GetPenalitiesRequest";
		public const string ChackIsPenaltyTypeAttachmentMandatory = PenaltyType + "/ChackIsPenaltyTypeAttachmentMandatory";
		
		#endregion PenaltyType

		#region PermissionsTypeConfig

		/// <summary>
		/// Two values are built from this constant; the two literals after the blank line use the
		/// same segment text written out.
		/// </summary>
		public const string PermissionsTypeConfig = "PermissionsTypeConfig";
		public const string GetPermissionsTypes = PermissionsTypeConfig + "/GetPermissionsTypes";
		public const string GetPermissionsTypesWithCheckDifferentTrack = PermissionsTypeConfig + "/GetPermissionsTypesWithCheckDifferentTrack";

		public const string GetPermissionsTypesIsShowInVacationsReq = "PermissionsTypeConfig/GetPermissionsTypesIsShowInVacationsReq";
		public const string CheckIsPermissionsTypeAttachmentMandatory = "PermissionsTypeConfig/CheckIsPermissionsTypeAttachmentMandatory";

		#endregion PermissionsTypeConfig

		#region OvertimeEventType

		/// <summary>
		/// Builds "OvertimeEventType/GetOvertimeEventTypeSearch" and
		/// "OvertimeEventType/GetOvertimeEventTypes".
		/// </summary>
		public const string OvertimeEventType = "OvertimeEventType";
		public const string GetOvertimeEventTypeSearch = OvertimeEventType + "/GetOvertimeEventTypeSearch";
		public const string GetOvertimeEventTypes = OvertimeEventType + "/GetOvertimeEventTypes";

		#endregion OvertimeEventType

		#region OvertimeType

		/// <summary>
		/// This segment writes "Overtime" with a lower-case t, while the request segment is
		/// "OverTimeRequest".
		/// </summary>
		public const string OvertimeType = "OvertimeType";
		public const string GetOvertimeTypeSearch = OvertimeType + "/GetOvertimeTypeSearch";
		/// <summary>
		/// The action part is only "GetFactor": "OvertimeType/GetFactor".
		/// </summary>
		public const string GetFactorByovertimeType = OvertimeType + "/GetFactor";
		public const string GetOvertimeTypebyEmpId = OvertimeType + "/GetOvertimeTypebyEmpId";

		#endregion OvertimeType

		/// <summary>
		/// Two OverTimeRequest values outside any region; they are literals, not built from
		/// OverTimeRequest.
		/// </summary>
		public const string GetCallOutOvertimeFromPureData = "OverTimeRequest/GetCallOutOvertimeFromPureData";
		public const string GetBalanceDays = "OverTimeRequest/GetBalanceDays";

		#region WfTrack

		/// <summary>
		/// The bare WfTrack segment; every track value below is a literal on it.
		/// </summary>
		public const string WfTrack = "WfTrack";
		public const string DeleteTrack = "WfTrack/DeleteTrack";
		public const string GetSearchWfTrack = "WfTrack/GetWfTrackSearch";
		public const string GetForSaveTrack = "WfTrack/GetForSave";
		public const string CheckTrackOptions = "WfTrack/CheckTrackOptions";
		public const string GetAddtionalTrack = "WfTrack/AddtionalTrack";
		/// <summary>
		/// The action part carries an underscore: "WfTrack/TrackMaxDays_Read".
		/// </summary>
		public const string TrackMaxDaysLst = "WfTrack/TrackMaxDays_Read";
		public const string AddtrackMaxDays = "WfTrack/AddTrackMaxDay";
		public const string EditTrackMaxDay = "WfTrack/EditTrackMaxDay";
		public const string RemoveTrackMaxDays = "WfTrack/RemoveTrackMaxDays";
		public const string GetTracksByRequestTypeisOverload = "WfTrack/GetTracksByRequestTypeisOverload";
		/// <summary>
		/// The member name says "GeneralType" while the value ends in "FinancialPaymentTypeCode".
		/// </summary>
		public const string GetTrackByRequestTypeAndGeneralType = "WfTrack/GetTrackByRequestTypeAndFinancialPaymentTypeCode";
		public const string GetAppraisalTracksByRequestType = "WfTrack/GetAppraisalTracksByRequestType";
		public const string GetAppraisalTracksPromotionByRequestType = "WfTrack/GetAppraisalTracksPromotionByRequestType";
		
		public const string GetLevelsByRequestType = "WfTrack/GetLevelsByRequestType";
		public const string CopyTrack = "WfTrack/CopyTrack";
		public const string SaveTrack = "WfTrack/SaveTrack";
		public const string GetTrackById = "WfTrack/GetById";

		#endregion WfTrack

		#region DocumentType

		public const string DocumentType = "DocumentType";
		public const string GetGridDocumentTypes = DocumentType + "/GetGridDocumentTypes";

		#endregion DocumentType

		#region ContractConfiguration

		public const string ContractConfiguration = "ContractConfiguration";
		/// <summary>
		/// The action part includes "Graid":
		/// "ContractConfiguration/GetGraidContractConfigurations".
		/// </summary>
		public const string GetContractConfigurations = ContractConfiguration + "/GetGraidContractConfigurations";
		public const string GetProjectContractByContractCode = ContractConfiguration + "/GetProjectContractByContractCode";
		public const string SaveProjectContracts = ContractConfiguration + "/SaveProjectContracts";
		#endregion ContractConfiguration

		#region WfEmployeeTrack

		/// <summary>
		/// The bare WfEmployeeTrack segment; the values below spell it out in full.
		/// </summary>
		public const string WfEmployeeTrack = "WfEmployeeTrack";
		public const string GetSearchWfEmployeeTrack = "WfEmployeeTrack/GetWfEmployeeTrackSearch";
		public const string GetTrackByRequestType = "WfEmployeeTrack/GetTrackByRequestType";
		/// <summary>
		/// Resolves to "WfEmployeeTrack/GetEmployeeTrack", while GetEmployeeTrack resolves to
		/// "WfCommon/GetEmployeeTrack"; the two share an action part under different segments.
		/// </summary>
		public const string GetEmployeeTrackFromWfEmpTrack = "WfEmployeeTrack/GetEmployeeTrack";
		public const string GetEmpTrackAndCostCenterFromWfEmpTrack = "WfEmployeeTrack/GetEmployeeTrackAndCostCenter";
		public const string GetEmployeeTrackWithCostCenterAndLevel = "WfEmployeeTrack/GetEmployeeTrackWithCostCenterAndLevel";
		public const string GetEmpTrackAndCostCenterForMonthlyEffectsReq = "WfEmployeeTrack/GetEmpTrackAndCostCenterForMonthlyEffectsReq";
		public const string GetMonthlyEffectsRequestTrackByType = "WfEmployeeTrack/GetMonthlyEffectsRequestTrackByType";
		public const string GetPermissionRequestTrackByType = "WfEmployeeTrack/GetPermissionRequestTrackByType";
		public const string GetForSaveWfEmpTrack = "WfEmployeeTrack/GetForSave";
		public const string SaveWfEmployeeTrack = "WfEmployeeTrack/SaveTrack";
		public const string DeleteEmployeeTrack = "WfEmployeeTrack/DeleteTrack";
		public const string CheckEmployeesHaveTrack = "WfEmployeeTrack/CheckEmployeesHaveTrack";
		public const string SaveWfEmpTrackBySection = "WfEmployeeTrack/SaveBySection";
		public const string RequestTypesDetails = "WfEmployeeTrack/RequestTypesDetails";
		public const string RequestTypesForSectionsDetails = "WfEmployeeTrack/RequestTypesForSectionsDetails";
		/// <summary>
		/// The member says "EmpTrack" and the value says "EmployeeTrack":
		/// "WfEmployeeTrack/GetEmployeeTrackOverLoadBudget".
		/// </summary>
		public const string GetEmpTrackOverLoadBudget = "WfEmployeeTrack/GetEmployeeTrackOverLoadBudget";

		#endregion WfEmployeeTrack

		#region KeepingType

		public const string KeepingType = "KeepingType";
		public const string GetKeepingType = KeepingType + "/GetKeepingType";
		public const string GetKeepingTypeSearch = KeepingType + "/GetKeepingTypeSearch";

		#endregion KeepingType

		#region BasisConfiguration

		public const string BasisConfiguration = "BasisConfiguration";
		public const string EditListBandSalaryConfiguration = BasisConfiguration + "/EditListBandSalaryConfiguration";
		public const string GetBandSalaryConfigurationSearch = BasisConfiguration + "/GetBandSalaryConfigurationSearch";
		public const string GetAssignmentRequestBandSalary = BasisConfiguration + "/GetAssignmentRequestBandSalary";

		#endregion BasisConfiguration

		#region NewHireRequest

		/// <summary>
		/// The prefix for every value in this region, so editing it moves all twelve, e.g.
		/// GetNewHireRequestLookups resolves to "NewHireRequest/GetRequestLookups".
		/// </summary>
		public const string NewHireRequest = "NewHireRequest";
		public const string SearchNewHireRequest = NewHireRequest + "/SearchNewHireRequest";
		public const string GetKeepingHireRequest = NewHireRequest + "/GetKeepingHireRequest";
		public const string GetNewHirePositionCondition = NewHireRequest + "/GetNewHirePositionCondition";
		public const string GetDocumentsFilesRead = NewHireRequest + "/GetDocumentsFilesRead";
		public const string NewHireRequestGetDetails = NewHireRequest + "/GetDetails";
		public const string GetNewHireRequestWithOutSigById = NewHireRequest + "/GetWithOutSigById";
		public const string CancelNewHireRequest = NewHireRequest + "/CancelRequest";
		public const string GetNewHireRequestPrepareSave = NewHireRequest + "/GetNewHireRequestPrepareSave";
		public const string GetNewHireRequestLookups = NewHireRequest + "/GetRequestLookups";
		public const string GetNewHireRequestForSaveSignature = NewHireRequest + "/GetNewHireRequestForSaveSignature";
		public const string OnboardingActuallyEmployee = NewHireRequest + "/OnboardingActuallyEmployee";
		#endregion NewHireRequest

		#region NewHireRequestSignature

		/// <summary>
		/// NewHireRequest + "Signature" gives "NewHireRequestSignature"; a change to NewHireRequest
		/// moves this group as well.
		/// </summary>
		public const string NewHireRequestSignature = NewHireRequest + "Signature";
		public const string SaveNewHireRequestSignature = NewHireRequestSignature + "/SaveSignature";
		public const string GetNewHireRequestSignaturesByUser = NewHireRequestSignature + "/GetRequestSignaturesByUser";
		public const string GetNewHireRequestsSignaturesById = NewHireRequestSignature + "/GetSignatureById";
		public const string GetNewHireRequestSignatures = NewHireRequestSignature + "/GetNewHireRequestSignatures";

		#endregion NewHireRequestSignature

		#region OtherEmployeeTrack

		/// <summary>
		/// The bare WfOtherEmployeeTrack segment; the values below are literals.
		/// </summary>
		public const string WfOtherEmployeeTrack = "WfOtherEmployeeTrack";
		/// <summary>
		/// Its action part, "GetWfEmployeeTrackSearch", matches the one used under WfEmployeeTrack;
		/// the two values differ only in segment.
		/// </summary>
		public const string GetOtherEmployeeTrackSearch = "WfOtherEmployeeTrack/GetWfEmployeeTrackSearch";
		public const string GetForSaveOtherEmployeeTrack = "WfOtherEmployeeTrack/GetForSave";
		public const string SaveTrackOtherEmployeeTrack = "WfOtherEmployeeTrack/SaveOtherTrack";
		public const string DeleteOtherEmployeeTrack = "WfOtherEmployeeTrack/DeleteTrack";
		public const string GetOtherEmployeeTrackFromOtherEmp = "WfOtherEmployeeTrack/GetOtherEmployeeTrack";
		/// <summary>
		/// Sits with the other-employee track values but resolves to
		/// "CombinedVacationsRequest/GetVacationEmployeeTrack".
		/// </summary>
		public const string GetVacationEmployeeTrack = "CombinedVacationsRequest/GetVacationEmployeeTrack";
		public const string CheckEmployeesHaveTrackOther = "WfOtherEmployeeTrack/CheckEmployeesHaveTrack";

		#endregion OtherEmployeeTrack

		#region UserRequestTrack

		/// <summary>
		/// The user request track values are literals on the UserRequestTrack segment, for which no
		/// constant exists.
		/// </summary>
		public const string GetAllUserTrack = "UserRequestTrack/GetAllUserTrack";
		public const string GetUserRequestTrackByLocationCode = "UserRequestTrack/GetUserRequestTrackByLocationCode";
		public const string GetForSaveUserRequestTrack = "UserRequestTrack/GetForSave";
		public const string SaveUserRequestTrack = "UserRequestTrack/SaveTrack";
		public const string DeleteUserRequestTrack = "UserRequestTrack/DeleteTrack";
		public const string GetAllSecGroup = "UserRequestTrack/GetAllSecGroup";

		#endregion UserRequestTrack

		#region ReplacementEmployee

		/// <summary>
		/// The replacement employee values are literals on the ReplacementEmployee segment.
		/// </summary>
		public const string GetReplacementEmployeesBySections = "ReplacementEmployee/GetReplacementEmployeesBySections";
		public const string SaveReplacementEmployee = "ReplacementEmployee/SaveReplacementEmployee";
		public const string GetReplacementSections = "ReplacementEmployee/GetReplacementSections";
		public const string GetEmployeesReplacement = "ReplacementEmployee/GetEmployeesReplacement";
		
		#endregion ReplacementEmployee

		#region OverTimeSymphonyRequest

		/// <summary>
		/// The first three values spell the segment out; the rest are built from this constant,
		/// e.g. "OverTimeSymphonyRequest/GetForAdd".
		/// </summary>
		public const string OverTimeSymphonyRequest = "OverTimeSymphonyRequest";
		public const string SearchOverTimeSymphonyRequest = "OverTimeSymphonyRequest/SearchOverTimeSymphonyRequest";		
		public const string OverTimeSymphonyRequestGetDetails = "OverTimeSymphonyRequest/GetDetails";
		public const string GetForSaveOverTimeSymphonyRequest = OverTimeSymphonyRequest + "/GetForSave";
		public const string GetForAddOverTimeSymphonyRequest = OverTimeSymphonyRequest + "/GetForAdd";
		/// <summary>
		/// The action part ends in "Id":
		/// "OverTimeSymphonyRequest/GetAllByOverTimeSymphonyRequestId".
		/// </summary>
		public const string GetAllSigByOverTimeSymphonyRequest = OverTimeSymphonyRequest + "/GetAllByOverTimeSymphonyRequestId";
		public const string CancelOverTimeSymphonyRequest = OverTimeSymphonyRequest + "/CancelRequest";
		public const string GetBudgetDetailsBysectionCode = OverTimeSymphonyRequest + "/GetBudgetDetailsBysectionCode";
		public const string GetEmployeeBasicSalary = OverTimeSymphonyRequest + "/GetEmployeeBasicSalary";

		#endregion OverTimeSymphonyRequest

		#region OverTimeSymphonyRequestSignature

		/// <summary>
		/// The symphony signature values use the literal segment
		/// "OverTimeSymphonyRequestSignature".
		/// </summary>
		public const string OverTimeSymphonyRequestSignatureDetails = "OverTimeSymphonyRequestSignature/GetDetails";
		public const string GetOverTimeSymphonyRequestSignaturesByUser = "OverTimeSymphonyRequestSignature/GetRequestSignaturesByUser";
		public const string GetForSaveOverTimeSymphonyRequestSignature = "OverTimeSymphonyRequestSignature/GetForSaveSignature";
		public const string SaveOverTimeSymphonyRequestSignature = "OverTimeSymphonyRequestSignature/SaveSignature";

		#endregion OverTimeSymphonyRequestSignature

		#region VacationsRequest

		/// <summary>
		/// The member name drops "Combined" but the value keeps it, "CombinedVacationsRequest";
		/// SearchVacationsRequest then resolves to
		/// "CombinedVacationsRequest/SearchCombinedVacationRequest".
		/// </summary>
		public const string VacationsRequest = "CombinedVacationsRequest";
		public const string SearchVacationsRequest = VacationsRequest + "/SearchCombinedVacationRequest";
		public const string VacationsRequestGetDetails = VacationsRequest + "/GetDetails";
		/// <summary>
		/// A literal whose text matches what VacationsRequest + "/GetWithOutSigById" would give; it
		/// does not follow edits to VacationsRequest.
		/// </summary>
		public const string GetVacationsRequestWithOutSigById = "CombinedVacationsRequest/GetWithOutSigById";
		/// <summary>
		/// CancelVacationsRequest and CancelVacationRequest below both resolve to
		/// "CombinedVacationsRequest/CancelRequest"; one is built and one is a literal, so they
		/// stay equal only while VacationsRequest keeps its present text.
		/// </summary>
		public const string CancelVacationsRequest = VacationsRequest + "/CancelRequest";
		public const string PrepareVacationRequest = VacationsRequest + "/PrepareVacationRequest";
		public const string GetVacationDayOffAndHoliday = VacationsRequest + "/GetVacationDayOffAndHoliday";
		public const string GetVacationConsumption = VacationsRequest + "/GetVacationConsumption";
		public const string GetEmployeeVacationBalance = VacationsRequest + "/GetEmployeeVacationBalance";
		public const string GetEmployeeVacationBalanceByType = VacationsRequest + "/GetEmployeeVacationBalanceByType";
		public const string GetVacationCollectCode = VacationsRequest + "/GetVacationCollectCode";
		public const string CancelVacationRequest = "CombinedVacationsRequest/CancelRequest";
		public const string GetVacationToDateIfHaveMaxDaysPerMonth = "CombinedVacationsRequest/GetVacationToDateIfHaveMaxDaysPerMonth";
		/// <summary>
		/// A WfCommon value in the vacation region: "WfCommon/GetEmployeeBalance".
		/// </summary>
		public const string GetEmployeeBalance = "WfCommon/GetEmployeeBalance";
		#endregion VacationsRequest

		#region CombinedVacationRequestSignature

		/// <summary>
		/// VacationsRequest + "Signature" gives "CombinedVacationsRequestSignature", with an s
		/// after Vacation that the member name lacks; SaveCombinedVacationRequestSignature becomes
		/// "CombinedVacationsRequestSignature/SaveSignature".
		/// </summary>
		public const string CombinedVacationRequestSignature = VacationsRequest + "Signature";

		public const string SaveCombinedVacationRequestSignature = CombinedVacationRequestSignature + "/SaveSignature";

		public const string GetCombinedVacationRequestSignaturesByUser = CombinedVacationRequestSignature + "/GetRequestSignaturesByUser";

		public const string GetCombinedVacationRequestSignatureById = CombinedVacationRequestSignature + "/GetSignatureById";

		public const string GetCombinedVacationRequestSignatures = CombinedVacationRequestSignature + "/GetCombinedVacationsRequestSignature";

		public const string GetCombinedVacationRequestHistory = CombinedVacationRequestSignature + "/GetRequestHistory";

		#endregion CombinedVacationRequestSignature

		#region ClientCombinedVacationRequestSignature
		/// <summary>
		/// The branch values use the "ClientVacationsRequestSignature" segment; the action part
		/// "GetCombinedVacationsRequestSignature" matches the one used under
		/// CombinedVacationsRequestSignature.
		/// </summary>
		public const string GetCombinedVacationRequestSignaturesByBranch = "ClientVacationsRequestSignature/GetCombinedVacationsRequestSignature";
		public const string GetRequestSignatureByClientUser = "ClientVacationsRequestSignature/GetRequestSignatureByClientUser";
		public const string GetClientVacationRequestHistory = "ClientVacationsRequestSignature/GetRequestHistory";
		public const string PrepareClientVacationRequestSignature = "ClientVacationsRequestSignature/PrepareVacationRequestSignature";
		public const string SaveClientVacationRequestSignature = "ClientVacationsRequestSignature/SaveSignature";

		#endregion ClientCombinedVacationRequestSignature

		#region ClientPromotionRequestSignature
		/// <summary>
		/// The client promotion values use the literal "ClientPromotionsRequestSignature" segment.
		/// </summary>
		public const string GetPromotionRequestSignatureByClientUser = "ClientPromotionsRequestSignature/GetRequestSignatureByClientUser";
		public const string GetClientPromotionRequestHistory = "ClientPromotionsRequestSignature/GetRequestHistory";
		public const string PrepareClientPromotionRequestSignature = "ClientPromotionsRequestSignature/PreparePromotionRequestSignature";
		public const string SaveClientPromotionRequestSignature = "ClientPromotionsRequestSignature/SaveSignature";
		public const string GetPromotionsRequestSignature = "ClientPromotionsRequestSignature/GetPromotionsRequestSignature";
		/// <summary>
		/// Sits in the promotion region but is built from CombinedVacationRequestSignature, so it
		/// resolves to "CombinedVacationsRequestSignature/VacationRequest_ReadBridge".
		/// </summary>
		public const string VacationRequest_ReadBridge = CombinedVacationRequestSignature + "/VacationRequest_ReadBridge";
		public const string PrepareVacationRequestSignature = CombinedVacationRequestSignature + "/PrepareVacationRequestSignature";
		#endregion

		#region ManpowerBudgetRequest

		public const string ManpowerBudgetRequest = "ManpowerBudgetRequest";
		/// <summary>
		/// The member says search but the action part is "GetManpowerBudgetRequestSearch".
		/// </summary>
		public const string SearchManpowerBudgetRequest = "ManpowerBudgetRequest/GetManpowerBudgetRequestSearch";
		public const string ManpowerBudgetRequestGetDetails = "ManpowerBudgetRequest/GetDetails";
		public const string GetManpowerBudgetRequestWithOutSigById = "ManpowerBudgetRequest/GetWithOutSigById";
		public const string GetPositionBudgetBySection = "ManpowerBudgetRequest/GetPositionBudgetBySection";

		#endregion ManpowerBudgetRequest

		#region VacationType

		/// <summary>
		/// The prefix for the values in the VacationTypes region, which is separated from it by the
		/// ResignationReason region; that placement has no effect on the values.
		/// </summary>
		public const string VacationType = "VacationType";
		#endregion VacationType
		#region ResignationReason

		public const string ResignationReason = "ResignationReason";
		/// <summary>
		/// Built from ResignationReason: "ResignationReason/GetAllResignationReason".
		/// </summary>
		public const string GetAllResignationReason = ResignationReason + "/GetAllResignationReason";
		#endregion ResignationReason


		#region VacationTypes
		/// <summary>
		/// Every value in this region is built from VacationType, e.g. EditSingleVacationType
		/// resolves to "VacationType/EditSingle".
		/// </summary>
		public const string GetVacationTypes = VacationType + "/GetVacationTypes";
		public const string GetVacationTypeInfo = VacationType + "/GetVacationTypeInfo";
		public const string GetVacationTypeByCollectCode = VacationType + "/GetVacationTypeByCollectCode";
		public const string GetAllVacationTypesName = VacationType + "/GetAllVacationTypesName";
		public const string SearchVacationType = VacationType + "/SearchVacationType";
		public const string EditVacationType = VacationType + "/EditVacationType";
		public const string EditSingleVacationType = VacationType + "/EditSingle";
		public const string GetVacationTypesEffectInAppraisal = VacationType + "/GetVacationTypesEffectInAppraisal";
		public const string GetVacationTypesNotMultiSelect = VacationType + "/GetVacationTypesNotMultiSelect";
		public const string GetVacationTypesAttendance = VacationType + "/GetVacationTypesAttendance";
		public const string GetVacationTypeNotClosedDisplayinMovements = VacationType + "/GetVacationTypeNotClosedDisplayinMovements";
		public const string GetAllVacationTypes = VacationType + "/GetAllVacationTypes";
		public const string GetVacationTypeSearch = VacationType + "/GetVacationTypeSearch";
		#endregion VacationTypes

		#region VacationPlan
		public const string VacationPlan = "VacationPlan";
		/// <summary>
		/// Built from VacationPlan: "VacationPlan/GetVacationPlan".
		/// </summary>
		public const string GetVacationPlan = VacationPlan + "/GetVacationPlan";
		#endregion VacationPlan

		#region TimeCheckInOutPureData

		/// <summary>
		/// The member names speak of pure data, but the segment is "ChangeInOutAttendance".
		/// </summary>
		public const string GetTimeCheckInOutPureData = "ChangeInOutAttendance/GetTimeCheckInOutPureData";
		public const string UpdateTimeCheckInOutPureData = "ChangeInOutAttendance/UpdateTimeCheckInOutPureData";

		#endregion TimeCheckInOutPureData

		#region FingerAreaEmployeeRequest

		public const string FingerAreaEmployeeRequest = "FingerAreaEmployeeRequest";
		/// <summary>
		/// Resolves to "FingerAreaEmployeeRequest/GetPrepareForSignatureSave";
		/// GetPrepareForSalaryAdvanceSignatureSave uses the same action part under FollowRequest.
		/// </summary>
		public const string GetPrepareForFingerAreaEmployeeSignatureSave = FingerAreaEmployeeRequest + "/GetPrepareForSignatureSave";

		#endregion FingerAreaEmployeeRequest

		#region FollowRequest
		/// <summary>
		/// The prefix for every value in this region. The member names spell "Requeste" while three
		/// of the values say "Request", e.g. GetFollowRequesteVisaSearch resolves to
		/// "FollowRequest/GetFollowRequestVisaSearch".
		/// </summary>
		public const string FollowRequest = "FollowRequest";
		public const string DeleteResignationRequestFromFollowRequest = FollowRequest + "/DeleteResignationRequestFromFollowRequest";
		public const string GetFollowRequestSearch = FollowRequest + "/GetFollowRequestSearch";
		public const string GetFollowRequesteVisaSearch = FollowRequest + "/GetFollowRequestVisaSearch";
		public const string GetFollowRequesteAirTicketSearch = FollowRequest + "/GetFollowRequestAirTicketSearch";
		public const string GetFollowRequesteSalaryAdvanceSearch = FollowRequest + "/GetFollowRequestSalaryAdvanceSearch";
		public const string AddFollowRequestVisa = FollowRequest + "/AddFollowRequestVisa";
		public const string AddFollowRequestAirTicket = FollowRequest + "/AddFollowRequestAirTicket";
		public const string AddFollowRequestSalaryAdvance = FollowRequest + "/AddFollowRequestSalaryAdvance";
		public const string CloseFollowRequest = FollowRequest + "/CloseFollowRequest";
		public const string GetPrepareForSalaryAdvanceSignatureSave = FollowRequest + "/GetPrepareForSignatureSave";
		/// <summary>
		/// Resolves to "FollowRequest/GetMasterRequestsSignatures", the same action part used under
		/// MasterRequestsSignatures and StoreTransactionRequest.
		/// </summary>
		public const string GeFollowRequestsSignatures = FollowRequest + "/GetMasterRequestsSignatures";
		#endregion

		#region WfCommon
		/// <summary>
		/// The third WfCommon block, again all literals.
		/// </summary>
		public const string GetWorkFlowNotifications = "WfCommon/GetWorkFlowNotifications";
		public const string GetOnboardingStatuses = "WfCommon/GetOnboardingStatuses";
		public const string GetEmployeesByUserPrivilege = "WfCommon/GetEmployeesByUserPrivilege";
		public const string GetEmployeesByRequestType = "WfCommon/GetEmployeesByRequestType";
		public const string GetResignationWithActiveEmployees = "WfCommon/GetResignationWithActiveEmployees";
		public const string GetEmployeesNotActive = "WfCommon/GetEmployeesNotActive";
		public const string GetEmployeesNotActiveOrVacation = "WfCommon/GetEmployeesNotActiveOrVacation";
		public const string GetEmployeesByIDs = "WfCommon/GetEmployeesByIDs";
		public const string GetOrganizationStructuresByManager = "WfCommon/GetOrganizationStructuresByManager";
		#endregion WfCommon

		#region TrainingCourseRequest
		/// <summary>
		/// The prefix for four training course values, e.g. "TrainingCourseRequest/GetCourses".
		/// </summary>
		public const string TrainingCourseRequest = "TrainingCourseRequest";
		public const string SearchTrainingCourseRequest = TrainingCourseRequest + "/SearchTrainingCourseRequest";
		public const string TrainingCourseRequestDetails = TrainingCourseRequest + "/GetDetails";
		public const string GetTrainingCourseRequestWithOutSigById = TrainingCourseRequest + "/GetWithOutSigById";
		public const string GetCourses = TrainingCourseRequest + "/GetCourses";
		#endregion TrainingCourseRequest

		#region HelpdeskRequest
		/// <summary>
		/// The prefix for six helpdesk values, e.g. CreateWorkItem resolves to
		/// "HelpdeskRequest/CreateWorkItem".
		/// </summary>
		public const string HelpdeskRequest = "HelpdeskRequest";
		public const string SearchHelpdeskRequest = HelpdeskRequest + "/SearchHelpdeskRequest";
		public const string HelpdeskRequestDetails = HelpdeskRequest + "/GetDetails";
		public const string GetHelpdesk = HelpdeskRequest + "/GetHelpdesk";
		public const string GetHelpdeskRequestWithOutSigById = HelpdeskRequest + "/GetWithOutSigById";
		public const string GetHelpdeskTypes = HelpdeskRequest + "/GetHelpdeskTypes";
		public const string CreateWorkItem = HelpdeskRequest + "/CreateWorkItem";
		#endregion HelpdeskRequest

		#region HealthCertificateRequest
		public const string HealthCertificateRequest = "HealthCertificateRequest";
		public const string SearchHealthCertificateRequest = HealthCertificateRequest + "/SearchHealthCertificateRequest";
		public const string HealthCertificateRequestDetails = HealthCertificateRequest + "/GetDetails";
		public const string GetHealthCertificateRequestWithOutSigById = HealthCertificateRequest + "/GetWithOutSigById";
		/// <summary>
		/// The lower-case "healthCertificate" appears in both the member name and the action part.
		/// </summary>
		public const string GethealthCertificateEmployeesByUserPosition = HealthCertificateRequest + "/GethealthCertificateEmployeesByUserPosition";
		public const string GetHealthCardEmployees = HealthCertificateRequest + "/GetHealthCardEmployees";
		public const string GetPositionsHealthCertificate = HealthCertificateRequest + "/GetPositionsHealthCertificate";
		#endregion HealthCertificateRequest

		#region EmployeeRuleFilter
		/// <summary>
		/// The prefix for three employee rule filter values.
		/// </summary>
		public const string EmployeeRuleFilter = "EmployeeRuleFilter";
		public const string GetEmployeeRuleFilter = EmployeeRuleFilter + "/GetEmployeeRuleFilter";
		public const string GetEmployeeRuleFilterSearch = EmployeeRuleFilter + "/GetEmployeeRuleFilterSearch";
		public const string GetEmployeeRuleFilterDropDown = EmployeeRuleFilter + "/GetEmployeeRuleFilterDropDown";
		#endregion EmployeeRuleFilter

		#region ChangeRequestsSignatures
		/// <summary>
		/// The change-signature values are literals on the ChangeRequestsSignatures segment.
		/// </summary>
		public const string GetRequestSignatures = "ChangeRequestsSignatures/GetRequestSignatures";
		public const string SaveRequestSignatures = "ChangeRequestsSignatures/SaveRequestSignatures";
		public const string RefuseResignedEmpRequests = "ChangeRequestsSignatures/RefuseResignedEmpRequests";
		#endregion ChangeRequestsSignatures

		#region StoreTransactionRequest
		/// <summary>
		/// No bare constant exists for this segment. The by-id and save members both hold the bare
		/// "StoreTransactionRequest", so their two values are equal and nothing in the string tells
		/// the two operations apart.
		/// </summary>
		public const string GetStoreTransactionRequestSearch = "StoreTransactionRequest/GetAllSearch";
		public const string GetStoreTransactionRequestById = "StoreTransactionRequest";
		public const string GetStoreTransactionRequestDetails = "StoreTransactionRequest/GetDetails";
		public const string SaveStoreTransactionRequest = "StoreTransactionRequest";
		public const string GetStoreTransactionRequestsSignatures = "StoreTransactionRequest/GetMasterRequestsSignatures";
		public const string GetStoreTransactionRequestWithOutSigById = "StoreTransactionRequest/GetWithOutSigById";
		public const string CloseStoreTransactionRequest = "StoreTransactionRequest/CloseRequest";
		/// <summary>
		/// A StoreTransactionRequest value whose action part names a store user signature:
		/// "StoreTransactionRequest/SaveStoreUserSignature".
		/// </summary>
		public const string SaveStoreUserSignature = "StoreTransactionRequest/SaveStoreUserSignature";

        #endregion StoreTransactionRequest

        #region OnboardingChecklistType
        /// <summary>
        /// Builds two values, e.g. "OnboardingChecklistType/GetOnboardingChecklistType".
        /// </summary>
        public const string OnboardingChecklistType = "OnboardingChecklistType";
        public const string GetOnboardingChecklistTypeSearch = OnboardingChecklistType + "/GetOnboardingChecklistTypeSearch";
        public const string GetOnboardingChecklistType = OnboardingChecklistType + "/GetOnboardingChecklistType";
        #endregion

        #region NewHireOnboardingChecklist
        /// <summary>
        /// The prefix for the checklist search and for GetChecklistByNewHireRequestCode.
        /// </summary>
        public const string NewHireOnboardingChecklist = "NewHireOnboardingChecklist";
        public const string GetNewHireOnboardingChecklistSearch = NewHireOnboardingChecklist + "/GetNewHireOnboardingChecklistSearch";        
		public const string GetChecklistByNewHireRequestCode = NewHireOnboardingChecklist + "/GetChecklistByNewHireRequestCode";





		#endregion


		#region UserType

		public const string UserType = "UserType";
		/// <summary>
		/// The action part is shorter than the member name: "UserType/GetMaxCode".
		/// </summary>
		public const string GetUserTypeMaxCode = UserType + "/GetMaxCode";
		public const string GetUserTypeDisclaimerCondition = UserType + "/GetUserTypeDisclaimerCondition";
		public const string SaveUserTypeDisclaimerCondition = UserType + "/SaveUserTypeDisclaimerCondition";
		public const string GetAllUserTypes = UserType + "/GetAllUserTypes";

		#endregion

		#region UsersTrackNotification
		public const string GetUsersTrackNotification = "UsersTrackNotification/GetUsersTrackNotification";
		/// <summary>
		/// The save member holds the bare segment "UsersTrackNotification" with no action part.
		/// </summary>
		public const string SaveUsersTrackNotification = "UsersTrackNotification";

		#endregion

		#region FingerAreaRegion

		/// <summary>
		/// No bare constant exists for FingerAreaRegion. The by-id, add, edit and delete members
		/// all equal "FingerAreaRegion", so the four values are interchangeable as strings.
		/// </summary>
		public const string GetAllFingerAreaRegionSearch = "FingerAreaRegion/GetAllSearch";
		public const string GetFingerAreaRegionById = "FingerAreaRegion";
		public const string AddFingerAreaRegion = "FingerAreaRegion";
		public const string EditFingerAreaRegion = "FingerAreaRegion";
		public const string DeleteFingerAreaRegion = "FingerAreaRegion";

		#endregion FingerAreaRegion

		#region AreaFingerUnits

		/// <summary>
		/// The add, edit and delete members that follow all equal "FingerAreaUnit"; only this one
		/// carries an action part.
		/// </summary>
		public const string GetAllFingerAreaUnitByProjectCode = "FingerAreaUnit/GetAllByProjectCode";
		public const string AddFingerAreaUnit = "FingerAreaUnit";
		public const string EditFingerAreaUnit = "FingerAreaUnit";
		public const string DeleteFingerAreaUnit = "FingerAreaUnit";

		#endregion

		#region RehireEmployeeRequest

		/// <summary>
		/// The prefix for four rehire values; RehireEmployeeRequestDetails resolves to
		/// "RehireEmployeeRequest/RehireEmployeeRequestDetails", not "GetDetails".
		/// </summary>
		public const string RehireEmployeeRequest = "RehireEmployeeRequest";
		public const string SearchRehireEmployeeRequest = RehireEmployeeRequest + "/SearchRehireEmployeeRequest";
		public const string EmployeeInfoForRehireRequest = RehireEmployeeRequest + "/EmployeeInfoForRehireRequest";
        public const string RehireEmployeeRequestDetailsForSign = RehireEmployeeRequest + "/RehireEmployeeRequestDetailsForSign";
        public const string RehireEmployeeRequestDetails = RehireEmployeeRequest + "/RehireEmployeeRequestDetails";
		

		#endregion

		#region SyncLogException

		public const string SyncLogException = "SyncLogException";
		/// <summary>
		/// Built from SyncLogException: "SyncLogException/GetPaginatedSyncLogExceptions".
		/// </summary>
		public const string GetPaginatedSyncLogExceptions = SyncLogException + "/GetPaginatedSyncLogExceptions";

		#endregion
		#region EmploymentStatusTypes
		public const string EmploymentStatusTypes = "EmploymentStatusTypes";
		/// <summary>
		/// The action part "GetAllSearch" is shared with CategoryTask, Task, BlockedPasswords,
		/// LogExceptionFile, StoreTransactionRequest and FingerAreaRegion; only the segment
		/// differs.
		/// </summary>
		public const string EmploymentStatusTypesSearch = EmploymentStatusTypes + "/GetAllSearch";

		#endregion 
		#region CategoryTask

		/// <summary>
		/// The prefix for two values, e.g. "CategoryTask/GetCategoryTaskForProfile".
		/// </summary>
		public const string CategoryTask = "CategoryTask";
		public const string CategoryTaskSearch = CategoryTask + "/GetAllSearch";
		public const string GetCategoryTaskForProfile = CategoryTask + "/GetCategoryTaskForProfile";

		#endregion CategoryTask



		#region Task

		/// <summary>
		/// Inside this class's own body an unqualified Task refers to this string constant, because
		/// member lookup comes before type lookup; callers elsewhere reach it as ApiEndPoints.Task.
		/// It is the prefix for "Task/GetAllSearch" and "Task/GetEmployeeTask".
		/// </summary>
		public const string Task = "Task";
		public const string TaskSearch = Task + "/GetAllSearch";
		public const string GetEmployeeTask = Task + "/GetEmployeeTask";
		#endregion Task

		#region ClientCountry

		/// <summary>
		/// The prefix for two client country values.
		/// </summary>
		public const string ClientCountry = "ClientCountry";
		public const string GetClientCountrySearch = ClientCountry + "/GetClientCountrySearch";
		public const string GetClientCountryList = ClientCountry + "/GetClientCountryList";

		#endregion ClientCountry

		#region CountryConfigration

		/// <summary>
		/// The "Configration" spelling is part of the segment, so
		/// "CountryConfigration/GetCountryConfigrations" must be matched as written.
		/// </summary>
		public const string CountryConfigration = "CountryConfigration";
		public const string GetCountryConfigrationSearch = CountryConfigration + "/GetCountryConfigrationSearch";
		public const string GetCountryConfigrations = CountryConfigration + "/GetCountryConfigrations";

		#endregion CountryConfigration

		#region HealthCertificateType
		/// <summary>
		/// The prefix for two health certificate type values.
		/// </summary>
		public const string HealthCertificateType = "HealthCertificateType";
		public const string GetHealthCertificateTypeSearch = HealthCertificateType+ "/GetHealthCertificateTypeSearch";
		public const string GetHealthCertificateTypeList = HealthCertificateType+ "/GetHealthCertificateTypeList";

		#endregion HealthCertificateType

		#region Follow Request Tracker

		/// <summary>
		/// The request tracker values are literals on the RequestTracker segment.
		/// </summary>
		public const string GetRequestTrackerByUser = "RequestTracker/GetRequestTrackerByUser";
		public const string EditRequestTracker = "RequestTracker/EditRequestTracker";
		public const string GetFollowStatusRequestTracker = "RequestTracker/GetFollowStatusRequestTracker";
		/// <summary>
		/// The blocked password values sit in the request tracker region but use their own segment;
		/// the bare value is "BlockedPasswords".
		/// </summary>
		public const string BlockedPasswords = "BlockedPasswords";
		public const string BlockedPasswordsSearch = "BlockedPasswords/GetAllSearch";
		public const string CheckIsPasswordContainsBlockedWord = "BlockedPasswords/CheckIsPasswordContainsBlockedWord";

		#endregion Follow Request Tracker

		#region LogExceptionFile

		/// <summary>
		/// The prefix for the three log exception file values, e.g.
		/// "LogExceptionFile/GetDetailById".
		/// </summary>
		public const string LogExceptionFile = "LogExceptionFile";
		public const string LogExceptionFileSearch = LogExceptionFile + "/GetAllSearch";
		public const string SyncLogExceptionFile = LogExceptionFile + "/SyncLogExceptionFile";
		public const string LogExceptionFileGetDetailById = LogExceptionFile + "/GetDetailById";

		#endregion LogExceptionFile
	}
}
