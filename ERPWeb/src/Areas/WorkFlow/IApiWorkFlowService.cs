/*
 * Declares, as one interface split across many namespace blocks, the asynchronous back-end calls
 * of the WorkFlow area. Each member returns a Task of WebApiResponse, whose Response holds the
 * payload and whose IsSucceded reports the outcome, as ResignationReasonController reads them.
 * Most request families repeat one shape: a search from RequestSearch, a get by object key, an
 * add, an edit taking a model and a key, a remove returning bool, a details read by id, and
 * signature reads and saves. Setup tables mostly use QuickSearchModel or take no arguments. Each
 * block's usings and aliases decide which model type a short name binds to, so a name can mean
 * different types in different blocks.
 */
namespace ERPWeb.Areas.WorkFlow
{
    using global::Azure;
    using global::ERPWeb.Helper;
    using global::Kendo.Mvc;
    using global::Models.Common;
    using global::Models.Personal;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.WorkFlow.ProcessDALTATO;
    using global::NodaTime.TimeZones;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Net.Http;
    using global::System.Security.Policy;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.cs
    /// <summary>
    /// The WorkFlow back-end calls that controllers make through ApiWorkFlowService. It is declared in
    /// parts, one for each group of ApiWorkFlowService pieces that share the same usings, so that every
    /// signature binds here exactly as it does in the piece that implements it.
    /// </summary>
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The property has a getter and a setter on the interface, so every implementer must let
        /// callers read and replace its IIntegrationManager through IApiWorkFlowService. The
        /// leading underscore is part of the declared name.
        /// </summary>
        IIntegrationManager _integrationManager { get; set; }
        /// <summary>
        /// Takes and returns the same DALTATOServicesModel type, so the caller reads the result
        /// from Response rather than from the object it passed.
        /// </summary>
        Task<WebApiResponse<DALTATOServicesModel>> DALTATOServicesExec(DALTATOServicesModel model);
        /// <summary>
        /// This lookup and the next three take no arguments, so the caller cannot choose how their
        /// employee lists are filtered.
        /// </summary>
        Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesNotActiveOrVacation();
        Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesNotActive();
        Task<WebApiResponse<IList<EmployeeLookupModel>>> GetResignationWithActiveEmployees();
        Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesByUserPrivilege();
        /// <summary>
        /// Any request type id fits this int parameter, for example (int)RequestTypes.Vacation,
        /// which is 12.
        /// </summary>
        Task<WebApiResponse<IList<EmployeeLookupModel>>> GetEmployeesByRequestType(int requestTypeId);
        Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesByIDs(List<int> listEmployeeId);
        /// <summary>
        /// The null default belongs to this interface declaration. A call through
        /// IApiWorkFlowService with no argument therefore passes null, whatever default the
        /// implementing class declares.
        /// </summary>
        Task<WebApiResponse<WorkFlowNotificationModel>> GetWorkFlowNotifications(int? requestTypeId = null);
        /// <summary>
        /// Takes EmpRequestSearch rather than the RequestSearch that most searches here use, and
        /// returns a PagingResult.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<RequestSigAutoApprovedModel>>> GetRequestSigAutoApproved(EmpRequestSearch searchModel);
        /// <summary>
        /// Overloaded with GetItemCard(object key): with no argument the call gets the IList, and
        /// with any key it gets a single model.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.INV.ItemCardModel>>> GetItemCard();
        /// <summary>
        /// All four filters are nullable, so a caller can leave any of them as null.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.INV.ItemCardModel>>> GetItemCarForRequest(int? srchNatureItemCode, int? srchItemCategoryCode, int? srchItemGroupCode, int? srchItemTypeCode);
        /// <summary>
        /// GetItemUnit and GetStore follow the same overload pattern as GetItemCard: the
        /// parameterless form returns the list and the object-key form returns one item.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.INV.ItemUnitModel>>> GetItemUnit();
        Task<WebApiResponse<Models.ERP.INV.ItemUnitModel>> GetItemUnit(object key);
        Task<WebApiResponse<Models.ERP.INV.ItemCardModel>> GetItemCard(object key);
        /// <summary>
        /// Takes an int card code, unlike the object-key GetItemUnit overload.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.INV.ItemUnitModel>>> GetItemUnitByCard(int itemCardCode);
        Task<WebApiResponse<IList<Models.ERP.INV.StoreModel>>> GetStore();
        Task<WebApiResponse<Models.ERP.INV.StoreModel>> GetStore(object key);
        /// <summary>
        /// GetStoreIdz maps a user to store ids, and GetStoreUserIdz maps a store to user ids. Both
        /// return List&lt;int&gt;.
        /// </summary>
        Task<WebApiResponse<List<int>>> GetStoreIdz(int userCode);
        Task<WebApiResponse<List<int>>> GetStoreUserIdz(int storeCode);
        Task<WebApiResponse<Models.ERP.INV.TransactionTypeModel>> GetTransactionType(object key);
        /// <summary>
        /// Needs both codes, transaction type first and user second. Swapping them still compiles,
        /// because both are int.
        /// </summary>
        Task<WebApiResponse<Models.ERP.INV.TransactionTypeUserPrivilegeModel>> GetTransactionTypeUserPrivilege(int transactionTypeCode, int userCode);
        /// <summary>
        /// The serial number comes back as the int payload of Response.
        /// </summary>
        Task<WebApiResponse<int>> GetTransactionSerialNo(int storeCode, int transactionTypeCode);
        /// <summary>
        /// Add takes only the model. Edit on the next line also takes a separate key.
        /// </summary>
        Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> AddStoreTransaction(Models.ERP.INV.StoreTransactionMasterModel model);
        Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> EditStoreTransaction(Models.ERP.INV.StoreTransactionMasterModel model, object key);
        Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> GetStoreTransaction(object key);
        /// <summary>
        /// A SearchStoreTransactionModel argument binds to this list overload, and any other
        /// argument binds to the object-key single-result overload. A search model held in an
        /// object variable would therefore pick the single-result form.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.INV.StoreTransactionMasterModel>>> GetStoreTransaction(Models.ERP.INV.SearchStoreTransactionModel searchModel);
        /// <summary>
        /// Saving a signature returns the master transaction model, not an int id as most signature
        /// saves here do.
        /// </summary>
        Task<WebApiResponse<Models.ERP.INV.StoreTransactionMasterModel>> SaveStoreTransactionSignature(Models.ERP.INV.StoreTransactionSignatureModel model);
        /// <summary>
        /// Returns a PagingResult of NewSectionDepartRequestPutPutGridModel rows, written here with
        /// the fully qualified paging type.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<NewSectionDepartRequestPutPutGridModel>>> GetSearchNewSectionDepartRequest(RequestSearch searchModel);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartRequest(object key);
        /// <summary>
        /// Add and Edit in this family return MasterRequestPostResponseModel rather than the saved
        /// request model.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddNewSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model);
        /// <summary>
        /// The key parameter is named ke here, so a named argument must be written ke:. Its object
        /// type accepts any key value.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditNewSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke);
        /// <summary>
        /// Remove returns a bool payload as well as the response's own IsSucceded, so a caller can
        /// check both.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveNewSectionDepartRequest(object key);
        /// <summary>
        /// Details are read by an int id, while the get on the line before takes an object key.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartRequestDetails(int id);
        /// <summary>
        /// Reads the request by object key, in a separate call from the details read.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetNewSectionDepartWithOutSigById(object key);
        /// <summary>
        /// The change-section family repeats the new-section members, with its own grid model.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ChangeSectionDepartRequestOutPutGridModel>>> GetSearchChangeSectionDepartRequest(RequestSearch searchModel);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartRequest(object key);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddChangeSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditChangeSectionDepartRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveChangeSectionDepartRequest(object key);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartRequestDetails(int id);
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetChangeSectionDepartWithOutSigById(object key);
        /// <summary>
        /// Returns a plain List. GetRequestSignaturesByUser below returns the same signature model
        /// inside a PagingResult.
        /// </summary>
        Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetBranchRequestSignaturesByUser(RequestSearch searchModel);
        /// <summary>
        /// Takes both a request id and a branch id, in that order. Both are int, so swapped
        /// arguments still compile.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetRequestWithBusinessDetails(int requestId, int branchId);
        /// <summary>
        /// Cancelling returns a List of EmployeeModel rather than a bool.
        /// </summary>
        Task<WebApiResponse<List<EmployeeModel>>> CancelRequest(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model);
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>>> GetRequestSignaturesByUser(RequestSearch searchModel);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Web;
    using global::ERPWeb.WebModels;
    using global::DALTATO.Integration;
    using global::System.Threading.Tasks;
    using global::Models.WorkFlow;
    using global::Models.Personal;
    using global::ERPWeb.Helper;
    using global::Models.DALTATOWebClients;
    using global::Models.BasicData;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::Models.WorkFlow.ClientRequestsDto;
    using ClientRequestsDto = global::Models.WorkFlow.ClientRequestsDto;

    // ApiWorkFlowService.ClientDayOffAndFinancialPaymentRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// ClientRequestsDto is an alias for the Models.WorkFlow.ClientRequestsDto namespace, so
        /// ClientRequestsDto.X names a client model explicitly even though this block also imports
        /// that namespace. The block does not import DALTATO.Integration.Dto, which is why
        /// WebApiResponse is written namespace-qualified.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeeModel>>> CancelClientRequest(ClientRequestsDto.ApiClientMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>> GetClientRequestSignaturesByUser(RequestSearch searchModel);
        /// <summary>
        /// Saving a client signature returns an int, and the model parameter is named Model.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveClientMasterRequestSignature(ClientRequestsDto.ApiClientMasterRequestsSignatureModel Model);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>>> GetClientMasterRequestsSignatures(int id);
        /// <summary>
        /// The client task force search returns a plain List, not a PagingResult.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ClientRequestsDto.ApiClientMasterRequestsModel>>> GetSearchClientTaskForceRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsModel>> GetClientTaskForceRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddClientTaskForceRequest(ClientRequestsDto.ApiClientMasterRequestsModel model);
        /// <summary>
        /// The edit key is named ke and typed object, as in the other master request edits.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditClientTaskForceRequest(ClientRequestsDto.ApiClientMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveClientTaskForceRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ClientRequestsDto.ApiClientMasterRequestsModel>> GetClientTaskForceRequestDetails(int id);
        /// <summary>
        /// Cancels by int id and returns an int rather than a bool.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> CancelNewEmployeesRequest(int id);
        /// <summary>
        /// The new-employees signature list is paged, and both the save and the get by id use
        /// NewEmployeesRequestSignatureModel.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<NewEmployeesRequestSignatureGridModel>>> GetNewEmployeesRequestSignaturesByUser(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveNewEmployeesRequestSignature(NewEmployeesRequestSignatureModel Model);
        Task<DALTATO.Integration.Dto.WebApiResponse<NewEmployeesRequestSignatureModel>> GetNewEmployeesRequestsSignaturesById(int id);
        /// <summary>
        /// The change-day-off family uses long request ids, for example in
        /// ChangeDayoffRequestGetDetails and CancelChangeDayOffRequest, while its signature get by
        /// id takes an int.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ChangeDayOffRequestGridModel>>> GetSearchChangeDayoffRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> ChangeDayoffRequestGetDetails(long id);
        Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> GetChangeDayoffRequest(object key);
        /// <summary>
        /// Add returns the whole ChangeDayoffRequestModel rather than a post-response model.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestModel>> AddChangeDayoffRequest(ChangeDayoffRequestModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveChangeDayoffRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CancelChangeDayOffRequest(long id);
        /// <summary>
        /// Returns a plain List of signature grid rows, not a PagingResult.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ChangeDayoffRequestSignatureGridModel>>> GetChangeDayOffRequestSignaturesByUser(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveChangeDayOffRequestSignature(ChangeDayoffRequestSignatureModel Model);
        /// <summary>
        /// Takes an int id, while GetChangeDayOffRequestsSignatures two lines below takes a long.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ChangeDayoffRequestSignatureModel>> GetChangeDayOffRequestSignaturesById(int id);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ChangeDayoffRequestSignatureModel>>> GetChangeDayOffRequestsSignatures(long id);
        /// <summary>
        /// History comes back as an IList of EmployeeRequestHistoryModel, the same history type
        /// that other families use.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetChangeDayOffRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// The delegation reads take object keys and return the shared ApiMasterRequestsModel.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetEmployeeDelegationRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMasterRequestByDelegationId(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddEmployeeDelegationRequest(ApiMasterRequestsModel model);
        /// <summary>
        /// Looks up signatures by an int delegationId, not by a master request id.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetMasterRequestsSigsByDelegationId(int delegationId);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveDelegationRequest(object key);
        /// <summary>
        /// The financial payment family follows the master request shape, with an object-key get,
        /// an edit keyed by ke, and a details read by int id.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<WfFinancialPaymentRequestOutPutGridModel>>> GetSearchFinancialPaymentRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddFinancialPaymentRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditFinancialPaymentRequest(ApiMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveFinancialPaymentRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentRequestDetails(int id);
        /// <summary>
        /// Takes an int employeeCode and returns one EmployeeModel.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<EmployeeModel>> GetEmployeeInfoWithTheFoundation(int employeeCode);
        /// <summary>
        /// Takes the request id, not a signature id, and returns a custom details model prepared
        /// for signing.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<FinancialPaymentReqtCustomDetailsSignModel>> GetFinancialPaymentRequestDetailsForSignByReqId(int requestId);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Kendo.Mvc;
    using global::Kendo.Mvc.UI;
    using global::Models.WorkFlow;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Web;
    using global::DALTATO.Integration;
    using global::Models.Personal;
    using global::BLL.Personal;
    using global::BLL.Recruitment;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.Recruitment;
    using global::ERPWeb.Helper;
    using global::Models.DALTATOWebClients;
    using global::System.Threading.Tasks;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;

    // ApiWorkFlowService.SignaturesMedicalAndJobOfferRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Saves one ApiMasterRequestsSignatureModel and returns an int payload.
        /// </summary>
        Task<WebApiResponse<int>> SaveSignature(ApiMasterRequestsSignatureModel Model);
        Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetMasterRequestsSignatures(int id);
        Task<WebApiResponse<ApiMasterRequestsSignatureModel>> GetMasterRequestSignatureById(int id);
        /// <summary>
        /// Takes a master request code and answers with a bool payload.
        /// </summary>
        Task<WebApiResponse<bool>> CheckHaveAnySignatureDone(int masterRequestCode);
        /// <summary>
        /// Takes the same master request code as CheckHaveAnySignatureDone and also returns a bool.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAndAddSignature(int masterRequestCode);
        /// <summary>
        /// Overloaded with the object-key form on the next line. Calling it with no argument
        /// returns the IList.
        /// </summary>
        Task<WebApiResponse<IList<ScholarshipTypeModel>>> GetScholarshipType();
        Task<WebApiResponse<ScholarshipTypeModel>> GetScholarshipType(object key);
        Task<WebApiResponse<ScholarshipTypeModel>> AddScholarshipType(ScholarshipTypeModel model);
        Task<WebApiResponse<ScholarshipTypeModel>> EditScholarshipType(ScholarshipTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveScholarshipType(object key);
        /// <summary>
        /// GeneralRequestTypeCategory repeats the list, object-key get, add, edit and remove
        /// pattern.
        /// </summary>
        Task<WebApiResponse<IList<GeneralRequestTypeCategoryModel>>> GetGeneralRequestTypeCategory();
        Task<WebApiResponse<GeneralRequestTypeCategoryModel>> GetGeneralRequestTypeCategory(object key);
        Task<WebApiResponse<GeneralRequestTypeCategoryModel>> AddGeneralRequestTypeCategory(GeneralRequestTypeCategoryModel model);
        Task<WebApiResponse<GeneralRequestTypeCategoryModel>> EditGeneralRequestTypeCategory(GeneralRequestTypeCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveGeneralRequestTypeCategory(object key);
        Task<WebApiResponse<IList<TestTypeModel>>> GetAllTestType();
        /// <summary>
        /// Spelled GEtTestType. C# is case-sensitive, so callers must use this exact casing, which
        /// differs from GetAllTestType.
        /// </summary>
        Task<WebApiResponse<TestTypeModel>> GEtTestType(object key);
        Task<WebApiResponse<TestTypeModel>> AddTestType(TestTypeModel model);
        Task<WebApiResponse<TestTypeModel>> EditTestType(TestTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveTestType(object key);
        /// <summary>
        /// The medical insurance family follows the master request shape, with a paged search, a
        /// ke-keyed edit and an extra read without signatures.
        /// </summary>
        Task<WebApiResponse<PagingResult<MedicalInsuranceRequestOutPutGridModel>>> GetSearchMedicalInsuranceRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddMedicalInsuranceRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditMedicalInsuranceRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveMedicalInsuranceRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceRequestDetails(int id);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceWithOutSigById(object key);
        /// <summary>
        /// A lookup list with no arguments.
        /// </summary>
        Task<WebApiResponse<IList<MedicalInsuranceRequestStatusModel>>> GetMedicalInsuranceRequestStatus();
        /// <summary>
        /// The back-to-work family repeats the master request members, with
        /// BackToWorkRequestGridModel rows in the paged search.
        /// </summary>
        Task<WebApiResponse<PagingResult<BackToWorkRequestGridModel>>> GetSearchBackToWorkRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetBackToWorkRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddBackToWorkRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditBackToWorkRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveBackToWorkRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetBackToWorkRequestDetails(int id);
        /// <summary>
        /// Takes JobOfferRequestSearch rather than RequestSearch and returns a plain List.
        /// </summary>
        Task<WebApiResponse<List<JobOfferRequestOutPutGridModel>>> GetSearchJobOfferRequest(JobOfferRequestSearch searchModel);
        /// <summary>
        /// Turns a job offer code into the int id of its request.
        /// </summary>
        Task<WebApiResponse<int>> GetJobOfferRequestId(int JobOfferCode);
        /// <summary>
        /// Looks up the same request id from a recruit job code and a foreigner user code, in that
        /// order. Both are int.
        /// </summary>
        Task<WebApiResponse<int>> GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode(int recruitJobCode, int foreignerUserCode);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetJobOfferRequestByMasterCode(int id);
        /// <summary>
        /// Add and Edit here return ApiMasterRequestsModel, and Edit takes no separate key, unlike
        /// most master request edits.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> AddJobOfferRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<ApiMasterRequestsModel>> EditJobOfferRequest(ApiMasterRequestsModel model);
        /// <summary>
        /// Takes and returns WFJobOfferModel, the type that GetJobOfferCustomForWFRequest also
        /// returns.
        /// </summary>
        Task<WebApiResponse<WFJobOfferModel>> SaveJobOfferFromWF(WFJobOfferModel model);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Common;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::System.Web;
    using global::System.Web.Configuration;

    // ApiWorkFlowService.LetterScholarshipTargetAndCardRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Reads the job offer by its code as a WFJobOfferModel. This block also does not import
        /// DALTATO.Integration.Dto, so the response type is written in full.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<WFJobOfferModel>> GetJobOfferCustomForWFRequest(int jobOfferCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveJobOfferRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetJobOfferReqWithOutSigById(object key);
        /// <summary>
        /// Refuses by master request code and answers with a bool.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> JobOfferRequestRefuse(int masterRequestCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ForeignerUserModel>>> GetForeignerUsersByApprovedJobOffers();
        /// <summary>
        /// The introduction letter family repeats the master request members, with a paged search
        /// and an object-key read without signatures.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<IntroductionletterRequestOutPutGridModel>>> GetSearchIntroductionLetterRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddIntroductionLetterRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditIntroductionLetterRequest(ApiMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveIntroductionLetterRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterRequestDetails(int id);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterWithOutSigById(object key);
        /// <summary>
        /// These three letter lookups take no arguments and return ILists, and the type name
        /// letterTypeModel begins with a lowercase l.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<IList<letterTypeModel>>> GetLetterTypes();
        Task<DALTATO.Integration.Dto.WebApiResponse<IList<LetterAuthorityModel>>> GetLetterAuthorities();
        Task<DALTATO.Integration.Dto.WebApiResponse<IList<LetterAuthenticationModel>>> GetLetterAuthentications();
        /// <summary>
        /// Takes an int request id and answers with a bool payload.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SendEmailAfterApprovingRequest(int id);
        /// <summary>
        /// The scholarship search pages ApiMasterRequestsModel itself, not a separate grid row
        /// model.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsModel>>> GetSearchScholarshipRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddScholarshipRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditScholarshipRequest(ApiMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveScholarshipRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipRequestDetails(int id);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipWithOutSigById(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<TargetAchievementStatusModel>>> GetAchievementStatus();
        /// <summary>
        /// Returns the int category codes for one employee.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<int>>> GetMeasureCategoryCodesByEmployee(int employeeCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<TargetRequestOutPutGridModel>>> GetSearchTargetRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetTargetRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddTargetRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditTargetRequest(ApiMasterRequestsModel model, object ke);
        /// <summary>
        /// Takes only the model, unlike EditTargetRequest above, which also takes a key.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> UpdateTargetRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveTargetRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetTargetRequestDetails(int id);
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<WfPrintBusinessCardRequestOutPutGridModel>>> GetSearchPrintBusinessCardRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddPrintBusinessCardRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditPrintBusinessCardRequest(ApiMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemovePrintBusinessCardRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardRequestDetails(int id);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardWithOutSigById(object key);
        /// <summary>
        /// Returns Models.Base.LookupModel, written namespace-qualified because this block does not
        /// import Models.Base.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<Models.Base.LookupModel>>> GetAllCardNo();
        /// <summary>
        /// The medical inquiry family repeats the master request members.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<WfMedicalInquiryRequestOutPutGridModel>>> GetSearchMedicalInquiryRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMedicalInquiryRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddMedicalInquiryRequest(ApiMasterRequestsModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditMedicalInquiryRequest(ApiMasterRequestsModel model, object ke);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveMedicalInquiryRequest(object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMedicalInquiryRequestDetails(int id);
        /// <summary>
        /// The reimbursement members continue in the next block.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ReimbursementRequestOutPutGridModel>>> GetSearchReimbursementRequest(RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetReimbursementRequest(object key);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Attendance;
    using global::Models.Common;
    using global::Models.Personal;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::System.Web;

    // ApiWorkFlowService.PurchasesTimeSheetAndProjectFingerPrints.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Continues the reimbursement family from the previous block, with add, ke-keyed edit,
        /// remove and details.
        /// </summary>
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddReimbursementRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditReimbursementRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveReimbursementRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetReimbursementRequestDetails(int id);
        /// <summary>
        /// Takes the request id and returns a custom details model prepared for signing.
        /// </summary>
        Task<WebApiResponse<ReimbursementReqtCustomDetailsSignModel>> GetReimbursementDetailsForSignByReqId(int requestId);
        /// <summary>
        /// The grid type is written Models.WorkFlow-qualified even though this block imports
        /// Models.WorkFlow.
        /// </summary>
        Task<WebApiResponse<PagingResult<Models.WorkFlow.PurchasesRequestOutPutGridModel>>> GetSearchPurchasesRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddPurchasesRequest(ApiMasterRequestsModel model);
        /// <summary>
        /// The key parameter of this edit is named key, not ke.
        /// </summary>
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditPurchasesRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequestWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemovePurchasesRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPurchasesRequestDetails(int id);
        /// <summary>
        /// The nullable code lets a caller pass null as well as a specific consolidated request
        /// code.
        /// </summary>
        Task<WebApiResponse<IList<PurchasesRequestModel>>> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode);
        /// <summary>
        /// Takes a List of purchases request codes and returns the detail rows as an IList.
        /// </summary>
        Task<WebApiResponse<IList<PurchasesRequestDetailsModel>>> GetSummaryDetailsOfPurchasesRequests(List<int> purchasesRequestCodes);
        Task<WebApiResponse<PagingResult<Models.WorkFlow.TimeSheetRequestDetailOutPutGridModel>>> GetSearchTimeSheetRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTimeSheetRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddTimeSheetRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditTimeSheetRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveTimeSheetRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTimeSheetRequestDetails(int id);
        /// <summary>
        /// Returns the data used to save a time sheet for one employee code.
        /// </summary>
        Task<WebApiResponse<TimeSheetRequestRelatedDataForSaveModel>> GetTimeSheetReqRelatedDataForSave(int employeeCode);
        /// <summary>
        /// The consolidated purchases family repeats the purchases members, with an object-key
        /// edit.
        /// </summary>
        Task<WebApiResponse<PagingResult<Models.WorkFlow.ConslidatedPurchasesRequestOutPutGridModel>>> GetSearchConslidatedPurchasesRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddConslidatedPurchasesRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditConslidatedPurchasesRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequestWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemoveConslidatedPurchasesRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetConslidatedPurchasesRequestDetails(int id);
        /// <summary>
        /// Takes a nullable code and returns the consolidated requests as List of
        /// MasterRequestsModel.
        /// </summary>
        Task<WebApiResponse<List<MasterRequestsModel>>> GetConslidatedPurchasesRequests(int? constConslidatedPurchasesRequestCode);
        /// <summary>
        /// Answers with a bool for one consolidated request code.
        /// </summary>
        Task<WebApiResponse<bool>> GetHasPurchasesOrderForConslidatedPurchasesRequest(int conslidatedPurchasesRequestCode);
        /// <summary>
        /// Takes a List of master request codes and returns the matching MasterRequestsModel
        /// entries.
        /// </summary>
        Task<WebApiResponse<List<MasterRequestsModel>>> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes);
        /// <summary>
        /// The first and last arguments are nullable, and userId defaults to null when a call
        /// through the interface leaves it out.
        /// </summary>
        Task<WebApiResponse<EmployeeModel>> GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId = null);
        /// <summary>
        /// Returns paged EmployeeFingerAreaPointModel rows for a RequestSearch.
        /// </summary>
        Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetFingerPrintInOutProject(RequestSearch searchModel);
        /// <summary>
        /// The in and out saves take different model types. ValidateFingerPrintInOut takes the out
        /// model, and all three return int.
        /// </summary>
        Task<WebApiResponse<int>> SaveFingerPrintInProject(FingerPrintInProjectModel model);
        Task<WebApiResponse<int>> SaveFingerPrintOutProject(FingerPrintOutProjectModel model);
        Task<WebApiResponse<int>> ValidateFingerPrintInOut(FingerPrintOutProjectModel model);
        Task<WebApiResponse<FingerPrintInProjectModel>> GetFingerPrintInProject(object key);
        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> SyncTimeCheckInOutToPayroll();
        Task<WebApiResponse<bool>> RemoveFingerPrintInProject(object key);
        Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearch searchModel);
        Task<WebApiResponse<PagingResult<EmployeeFingerAreaPointModel>>> GetEmployeeFingerPrintOutSideArea(RequestSearch searchModel);
        /// <summary>
        /// Takes and returns a List of EmployeeFingerAreaPointModel.
        /// </summary>
        Task<WebApiResponse<List<EmployeeFingerAreaPointModel>>> EditEmployeeFingerPrintOutSideAreaList(List<EmployeeFingerAreaPointModel> model);
        /// <summary>
        /// Takes a List of int log codes and returns a List of int.
        /// </summary>
        Task<WebApiResponse<List<int>>> SyncFingerAreaLogsToTimeAttendance(List<int> fingerAreaCheckPointLogCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Kendo.Mvc.UI;
    using global::Models.Attendance;
    using global::Models.Common;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using Dto = global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::ERPWeb.Helper;
    using global::DALTATOArchitectureBase.Paging;

    // ApiWorkFlowService.AssignmentContractVehicleAndGeneralRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Dto aliases DALTATO.Integration.Dto in this block, so Dto.WebApiResponse names the same
        /// type that other blocks write as WebApiResponse. The filter names differ in case
        /// (srchFromDate but SrchToDate), so named arguments must match each spelling exactly.
        /// </summary>
        Task<Dto.WebApiResponse<List<EmployeeFingerAreaPointModel>>> GetFingerprintsOutsideProject(int? employeeCode, DateTime? srchFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode, int? SrchFingerAreaCode);
        /// <summary>
        /// Takes and returns FingerAreaLogsModel.
        /// </summary>
        Task<Dto.WebApiResponse<FingerAreaLogsModel>> UpdateFingerAreaLogInProjects(FingerAreaLogsModel model);
        Task<Dto.WebApiResponse<FingerAreaLogsModel>> GetFingerAreaLogById(int id);
        /// <summary>
        /// The assignment family follows the master request shape, with a paged search and a
        /// ke-keyed edit.
        /// </summary>
        Task<Dto.WebApiResponse<PagingResult<AssignmentRequestOutPutGridModel>>> GetSearchAssignmentRequest(RequestSearch searchModel);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetAssignmentRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddAssignmentRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditAssignmentRequest(ApiMasterRequestsModel model, object ke);
        Task<Dto.WebApiResponse<bool>> RemoveAssignmentRequest(object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetAssignmentRequestDetails(int id);
        /// <summary>
        /// A contracts list with no arguments.
        /// </summary>
        Task<Dto.WebApiResponse<List<ContractModel>>> GetAssignmentRequestContracts();
        /// <summary>
        /// The renew contract family repeats the master request members.
        /// </summary>
        Task<Dto.WebApiResponse<PagingResult<RenewContractRequestOutPutGridModel>>> GetSearchRenewContractRequest(RequestSearch searchModel);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetRenewContractRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddRenewContractRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditRenewContractRequest(ApiMasterRequestsModel model, object ke);
        Task<Dto.WebApiResponse<bool>> RemoveRenewContractRequest(object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetRenewContractRequestDetails(int id);
        /// <summary>
        /// Takes a master request code and answers with a bool.
        /// </summary>
        Task<Dto.WebApiResponse<bool>> DocumentContract(int masterRequestCode);
        /// <summary>
        /// Takes GetEmployeesRenewContractModel and returns a List of view models, not a
        /// PagingResult.
        /// </summary>
        Task<Dto.WebApiResponse<List<ApiRenewContractRequestViewModel>>> SearchEmployeeRenewContract(GetEmployeesRenewContractModel search);
        /// <summary>
        /// The vehicle request family repeats the master request members, with
        /// WfVehiclesRequestGridModel search rows.
        /// </summary>
        Task<Dto.WebApiResponse<PagingResult<WfVehiclesRequestGridModel>>> GetSearchVehicleRequest(RequestSearch searchModel);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetVehicleRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddVehicleRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditVehicleRequest(ApiMasterRequestsModel model, object ke);
        Task<Dto.WebApiResponse<bool>> RemoveVehicleRequest(object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetVehicleRequestDetails(int id);
        /// <summary>
        /// The maintenance family uses key rather than ke for its edit and adds a read without
        /// signatures.
        /// </summary>
        Task<Dto.WebApiResponse<PagingResult<MaintenancesRequestGridModel>>> GetSearchMaintenanceRequest(RequestSearch searchModel);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddMaintenanceRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditMaintenanceRequest(ApiMasterRequestsModel model, object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequestWithOutSigById(object key);
        Task<Dto.WebApiResponse<bool>> RemoveMaintenanceRequest(object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetMaintenanceRequestDetails(int id);
        /// <summary>
        /// The general request family follows the same shape, with an object-key read without
        /// signatures.
        /// </summary>
        Task<Dto.WebApiResponse<PagingResult<GeneralRequestOutPutGridModel>>> GetSearchGeneralRequest(RequestSearch searchModel);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetGeneralRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddGeneralRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditGeneralRequest(ApiMasterRequestsModel model, object ke);
        Task<Dto.WebApiResponse<bool>> RemoveGeneralRequest(object key);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetGeneralWithOutSigById(object key);
        Task<Dto.WebApiResponse<PagingResult<WfNewJobRequestOutPutGridModel>>> GetSearchNewJobRequest(RequestSearch searchModel);
        /// <summary>
        /// Named NewJobRequestGetDetails, verb last, unlike the Get...Details names of the other
        /// families. It takes an int id.
        /// </summary>
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> NewJobRequestGetDetails(int id);
        Task<Dto.WebApiResponse<ApiMasterRequestsModel>> GetNewJobRequest(object key);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> AddNewJobRequest(ApiMasterRequestsModel model);
        Task<Dto.WebApiResponse<MasterRequestPostResponseModel>> EditNewJobRequest(ApiMasterRequestsModel model, object key);
        Task<Dto.WebApiResponse<bool>> RemoveNewJobRequest(object key);
        /// <summary>
        /// The nullable code lets a caller pass null as well as a specific master request code.
        /// </summary>
        Task<Dto.WebApiResponse<IList<NewJobRequestConditionModel>>> GetNewJobCondition(int? masterRequestCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.WorkFlow.ClientRequestsDto;
    using global::DALTATO.Integration;
    using PromotionReasonModel = global::Models.Common.PromotionReasonModel;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using static global::ERPWeb.Helper.CommonHelper;
    using global::Models.Personal;
    using global::Models.Common;

    // ApiWorkFlowService.EmployeeDataNewEmployeesAndTransferRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The change employee data family uses key for its edit and also reads the employee's old
        /// data.
        /// </summary>
        Task<WebApiResponse<PagingResult<ChangeEmployeeDataRequestOutPutGridModel>>> GetSearchChangeEmployeeDataRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetChangeEmployeeDataRequest(object key);
        /// <summary>
        /// Takes an object key and returns an EmployeeModel.
        /// </summary>
        Task<WebApiResponse<EmployeeModel>> GetEmployeeOldData(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddChangeEmployeeDataRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditChangeEmployeeDataRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveChangeEmployeeDataRequest(object key);
        Task<WebApiResponse<List<EmployeeDataTypeModel>>> GetEmployeeDataType();
        /// <summary>
        /// The new employees search is paged and uses NewEmployeesRequestGridModel rows.
        /// </summary>
        Task<WebApiResponse<PagingResult<NewEmployeesRequestGridModel>>> GetSearchNewEmployeesRequest(RequestSearch searchModel);
        Task<WebApiResponse<NewEmployeesRequestModel>> GetNewEmployeesRequestDetails(int id);
        Task<WebApiResponse<NewEmployeesRequestModel>> GetNewEmployeesRequest(object key);
        /// <summary>
        /// The int LocationCode overload is picked when the location argument is an int.
        /// </summary>
        Task<WebApiResponse<List<ApiSecurityUserModel>>> FindUsersByGroup(int LocationCode, int UserCode, int? goupCode);
        /// <summary>
        /// The byte? LocationCode overload is picked when the location argument is a byte? or null,
        /// since null cannot convert to int.
        /// </summary>
        Task<WebApiResponse<List<ApiSecurityUserModel>>> FindUsersByGroup(byte? LocationCode, int UserCode, int? goupCode);
        /// <summary>
        /// Takes the position code first and the section code second. GetBranchPostionBudgetDetails
        /// on the next line puts the section code before the position code, and since all are
        /// strings a swap still compiles.
        /// </summary>
        Task<WebApiResponse<BudgetModel>> GetPostionBudgetDetails(string positionCode, string sectionCode);
        Task<WebApiResponse<BudgetModel>> GetBranchPostionBudgetDetails(int branchId, string sectionCentralCode, string positionCentralCode);
        Task<WebApiResponse<BranchStaffReplacementDataModel>> GetBranchStaffReplacementData(BranchStaffReplacementDataSearchModel searchModel);
        /// <summary>
        /// Add and Edit in this family return an int payload.
        /// </summary>
        Task<WebApiResponse<int>> AddNewEmployeesRequest(NewEmployeesRequestModel model);
        Task<WebApiResponse<int>> EditNewEmployeesRequest(NewEmployeesRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveNewEmployeesRequest(object key);
        /// <summary>
        /// Spelled ChangeEmployemntStatus. It takes NewEmployeesRequestStatusModel and returns an
        /// int.
        /// </summary>
        Task<WebApiResponse<int>> ChangeEmployemntStatus(NewEmployeesRequestStatusModel model);
        Task<WebApiResponse<List<NewEmployeesRequestEmploymentStatusHistoryModel>>> EmploymentStatusHistory(int id);
        /// <summary>
        /// Takes a request id and the current status as two ints.
        /// </summary>
        Task<WebApiResponse<NewEmployeesRequestStatusModel>> GetNewEmployeesRequestStatus(int requestId, int currentStatus);
        /// <summary>
        /// The transfer family repeats the master request members, with a key-named edit.
        /// </summary>
        Task<WebApiResponse<PagingResult<TransferRequestOutPutGridModel>>> GetSearchTransferRequestFromDepartment(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTransferRequestFromDepartment(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddTransferRequestFromDepartment(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditTransferRequestFromDepartment(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveTransferRequestFromDepartment(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTransferRequestFromDepartmentDetails(int id);
        Task<WebApiResponse<IList<MasterRequestsConditionModel>>> GetRequestsConditionById(int masterRequestCode);
        /// <summary>
        /// Takes a position code and a nullable master request code.
        /// </summary>
        Task<WebApiResponse<IList<MasterRequestsConditionModel>>> GetPositionConditionRead(string positionCode, int? masterRequestCode);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetRequestDataEmpInfoAndTrack(int employeeCode, int requestTypeId);
        /// <summary>
        /// PromotionReasonModel is an alias in this block, so the return type binds to
        /// Models.Common.PromotionReasonModel even though other model namespaces are also imported.
        /// </summary>
        Task<WebApiResponse<List<PromotionReasonModel>>> GetTransferReasons();
        /// <summary>
        /// The client transfer search returns a plain List of client models, not a PagingResult.
        /// </summary>
        Task<WebApiResponse<List<ApiClientMasterRequestsModel>>> GetSearchClientTransferRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiClientMasterRequestsModel>> GetClientTransferRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddClientTransferRequest(ApiClientMasterRequestsModel model);
        /// <summary>
        /// The edit key is named ke.
        /// </summary>
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditClientTransferRequest(ApiClientMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveClientTransferRequest(object key);
        Task<WebApiResponse<ApiClientMasterRequestsModel>> GetClientTransferRequestDetails(int id);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::ERPWeb.Helper;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATOWebClients;
    using global::System.Threading.Tasks;
    using BonusTypeModel = global::Models.Base.BonusTypeModel;

    // ApiWorkFlowService.BonusSocialCareAndCasualRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// BonusTypeModel is an alias in this block that fixes the name to
        /// Models.Base.BonusTypeModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<BonusRequestOutPutGridModel>>> GetSearchBonusRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetBonusRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddBonusRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditBonusRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveBonusRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetBonusRequestDetails(int id);
        Task<WebApiResponse<BonusTypeModel>> GetBonusTypeByCode(int id);
        /// <summary>
        /// List is written System.Collections.Generic-qualified because this block does not import
        /// that namespace.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.List<BonusTypeModel>>> GetBonusTypes();
        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> GetBonusTypesRelatedToAppraisal();
        /// <summary>
        /// Takes the signature id first and the request id second. Both are int.
        /// </summary>
        Task<WebApiResponse<BonusRequestCustomDetailsSignModel>> GetBonusRequestDetailsForSign(int signId, int requestId);
        /// <summary>
        /// The grid type name ends in a lowercase model, so it must be written exactly as
        /// FinancialPaymentHrRequestOutPutGridmodel.
        /// </summary>
        Task<WebApiResponse<PagingResult<FinancialPaymentHrRequestOutPutGridmodel>>> GetSearchFinancialPaymentHRRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentHRRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddFinancialPaymentHRRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditFinancialPaymentHRRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveFinancialPaymentHRRequest(object key);
        /// <summary>
        /// The HR details come back as FinancialPaymentHRReqtCustomDetailsModel, not
        /// ApiMasterRequestsModel.
        /// </summary>
        Task<WebApiResponse<FinancialPaymentHRReqtCustomDetailsModel>> GetFinancialPaymentHRRequestDetails(int id);
        Task<WebApiResponse<System.Collections.Generic.List<FinancialPaymentTypeModel>>> GetFinancialPaymentType();
        Task<WebApiResponse<FinancialPaymentReqtCustomDetailsSignModel>> GetFinancialPaymentHRRequestDetailsForSign(int signId, int requestId);
        /// <summary>
        /// GetSocialCareType is overloaded: no argument returns the IList, and an object key
        /// returns one type.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<SocialCareTypeModel>>> GetSocialCareType();
        Task<WebApiResponse<SocialCareTypeModel>> GetSocialCareType(object key);
        /// <summary>
        /// Written Models.Base-qualified because this block does not import Models.Base, and it
        /// returns a PagingResult.
        /// </summary>
        Task<WebApiResponse<PagingResult<SocialCareTypeModel>>> GetSocialCareType_Read(global::Models.Base.QuickSearchModel search);
        Task<WebApiResponse<SocialCareTypeModel>> AddSocialCareType(SocialCareTypeModel model);
        Task<WebApiResponse<SocialCareTypeModel>> EditSocialCareType(SocialCareTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveSocialCareType(object key);
        Task<WebApiResponse<System.Collections.Generic.List<global::Models.WorkFlow.LevelModel>>> GetLeveles();
        /// <summary>
        /// Takes a position code string and returns one LevelModel.
        /// </summary>
        Task<WebApiResponse<global::Models.WorkFlow.LevelModel>> GetCurrentLevelForPosition(string positionCode);
        Task<WebApiResponse<PagingResult<SocialCareRequestOutPutGridModel>>> GetSearchSocialCareRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetSocialCareRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddSocialCareRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditSocialCareRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveSocialCareRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetSocialCareRequestDetails(int id);
        /// <summary>
        /// Takes employee code, type code, an optional master request code and a year, in that
        /// order.
        /// </summary>
        Task<WebApiResponse<SocialCareEmpCheckDataModel>> GetEmpDataBySocialCareTypeCode(int employeeCode, int socialCareTypeCode, int? masterRequestCode, int year);
        /// <summary>
        /// The casual request family uses long ids for details and signature reads.
        /// </summary>
        Task<WebApiResponse<PagingResult<CasualRequestGridDto>>> GetSearchCasualRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiCasualRequestModel>> CasualRequestGetDetails(long id);
        Task<WebApiResponse<SectionPositionAndBudgetCustom>> GetSectionPostionAndBudget(object key);
        Task<WebApiResponse<ApiCasualRequestModel>> AddCasualRequest(ApiCasualRequestModel model);
        /// <summary>
        /// The key parameter of this edit is named key.
        /// </summary>
        Task<WebApiResponse<ApiCasualRequestModel>> EditCasualRequest(ApiCasualRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveCasualRequest(object key);
        /// <summary>
        /// Cancelling returns the affected employees as a List of Models.Personal.EmployeeModel.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.List<global::Models.Personal.EmployeeModel>>> CancelCasualRequest(ApiCasualRequestModel model);
        /// <summary>
        /// Takes the user as int, the location as byte? and the request code as int.
        /// </summary>
        Task<WebApiResponse<CasualRequestAndSectionPositionSecurityUsersCustomModel>> GetCasualRequestAndSectionPositionSecurityUsers(int SecurityUser, byte? locationCode, int requestCode);
        Task<WebApiResponse<PagingResult<CasualRequestSignatureGridModel>>> GetCasualRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveCasualRequestSignature(ApiCasualRequestSignatureModel Model);
        Task<WebApiResponse<System.Collections.Generic.List<ApiCasualRequestSignatureModel>>> GetCasualRequestsSignatures(long id);
        /// <summary>
        /// The air ticket search starts here, and the other air ticket members follow in the next
        /// block.
        /// </summary>
        Task<WebApiResponse<PagingResult<AirTicketRequestGridModel>>> GetSearchAirTicketRequest(RequestSearch searchModel);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::ERPWeb.Helper;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.Personal;
    using global::Telerik.Reporting;

    // ApiWorkFlowService.AirTicketResidenceAndTaskForceRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The air ticket family uses its own AirTicketRequestModel rather than
        /// ApiMasterRequestsModel.
        /// </summary>
        Task<WebApiResponse<AirTicketRequestModel>> GetAirTicketRequest(object key);
        /// <summary>
        /// GetAirTicketOffer and GetAirTicketOfferDetails both take an int id and return
        /// AirTicketOfferModel.
        /// </summary>
        Task<WebApiResponse<AirTicketOfferModel>> GetAirTicketOffer(int id);
        Task<WebApiResponse<AirTicketOfferModel>> GetAirTicketOfferDetails(int id);
        Task<WebApiResponse<AirTicketRequestModel>> AddAirTicketRequest(AirTicketRequestModel model);
        Task<WebApiResponse<AirTicketRequestModel>> EditAirTicketRequest(AirTicketRequestModel model, object ke);
        Task<WebApiResponse<bool>> RemoveAirTicketRequest(object key);
        Task<WebApiResponse<AirTicketRequestModel>> GetAirTicketRequestDetails(int id);
        Task<WebApiResponse<CustomVacationAndAirlineModel>> GetVacationsAndAirlineEmplyee(RequestSearch searchModel);
        /// <summary>
        /// Returns a nullable int, so a null Response payload is possible.
        /// </summary>
        Task<WebApiResponse<int?>> GetAirlineEmployee(int employeeCode);
        /// <summary>
        /// Takes an employee code and a DateTime.
        /// </summary>
        Task<WebApiResponse<SaveAirTicketModel>> GetConsumedAirTicketRequest(int employeeCode, DateTime currentDate);
        Task<WebApiResponse<AirTicketRequestDetails>> GetAirTicketRequestCustom(int airTicketRequestCode);
        /// <summary>
        /// Cancelling returns a List of EmployeeModel.
        /// </summary>
        Task<WebApiResponse<List<EmployeeModel>>> CancelAirTicketRequest(AirTicketRequestModel model);
        Task<WebApiResponse<List<AirTicketOfferModel>>> GetAirTicketOfferByAirTicketRequestCode(int id);
        Task<WebApiResponse<PagingResult<AirTicketRequestSignatureGridModel>>> GetAirTicketRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveAirTicketRequestSignature(AirTicketRequestSignatureModel Model);
        Task<WebApiResponse<List<AirTicketRequestSignatureModel>>> GetAirTicketRequestSignatures(int id);
        Task<WebApiResponse<AirTicketOfferModel>> AddAirTicketOffer(AirTicketOfferModel model);
        Task<WebApiResponse<AirTicketOfferModel>> EditAirTicketOffer(AirTicketOfferModel model, object key);
        Task<WebApiResponse<bool>> RemoveAirTicketOffer(object key);
        /// <summary>
        /// Takes the offer code and a bool flag.
        /// </summary>
        Task<WebApiResponse<bool>> AddAirTicketRecomment(int airTicketOfferCode, bool isRecommended);
        Task<WebApiResponse<bool>> AddAirTicketOfferSelected(int airTicketOfferCode);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetAirTicketRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// Takes the request id and the payment number as a string.
        /// </summary>
        Task<WebApiResponse<bool>> ChangeResidenceRequestPaymentNo(int requestId, string paymentNo);
        Task<WebApiResponse<PagingResult<ResidenceRequestOutPutGridModel>>> GetSearchResidenceRequest(RequestSearch searchModel);
        /// <summary>
        /// Takes SearchEmployeeResidenceModel and returns a plain List.
        /// </summary>
        Task<WebApiResponse<List<ApiResidenceRequestViewModel>>> SearchEmployeeResidence(SearchEmployeeResidenceModel search);
        /// <summary>
        /// The key is an object even though the parameter is named id.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetResidenceRequest(object id);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddResidenceRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditResidenceRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveResidenceRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetResidenceRequestDetails(int id);
        /// <summary>
        /// Takes a request id and returns one combined model of residence types and request type.
        /// </summary>
        Task<WebApiResponse<ApiResidenceTypesAndRequestTypeModel>> GetResidenseTypesAndRequestType(int requestId);
        Task<WebApiResponse<List<TypeResidencyFeesModel>>> GetResidenseTypeFees();
        Task<WebApiResponse<ApiResidencyFeesNationalitiesEstablishmentModel>> GetResidencyFeesNationalitiesEstablishmentModel();
        /// <summary>
        /// The task force family follows the master request shape, with an object-key read without
        /// signatures.
        /// </summary>
        Task<WebApiResponse<PagingResult<TaskForceRequestOutPutGridModel>>> GetSearchTaskForceRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddTaskForceRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditTaskForceRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveTaskForceRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceRequestDetails(int id);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceWithOutSigById(object key);
        Task<WebApiResponse<List<TaskForceDirectionModel>>> GetTaskForceDirections();
        Task<WebApiResponse<PagingResult<HireCandidateRequestOutPutGridModel>>> GetSearchHireCandidateRequest(RequestSearch searchModel);
        /// <summary>
        /// Returns the section code as a string payload.
        /// </summary>
        Task<WebApiResponse<string>> GetSectionCodeByNewEmployeesRequestCode(int newEmployeesRequestCode);
        /// <summary>
        /// The hire candidate add, edit and remove are declared here, and their details reads come
        /// in the next block.
        /// </summary>
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddHireCandidateRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditHireCandidateRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveHireCandidateRequest(object key);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.PromotionMonthlyEffectsAndPenaltyRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// This block imports no Models namespaces, so model types are written with a Models.
        /// prefix.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetHireCandidateRequestDetails(int id);
        Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetHireCandidateRequestWithOutSigById(object key);
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestGridModel>>> GetSearchPromotionRequest(Models.WorkFlow.RequestSearch searchModel);
        Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> GetPromotionRequest(object key);
        /// <summary>
        /// Takes a promotion request code and returns a GetNewAmountTotal model.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.GetNewAmountTotal>> GetNewAmountTotalFunc(int promotionRequestCode);
        Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> AddPromotionRequest(Models.WorkFlow.ApiPromotionRequestModel model);
        /// <summary>
        /// Takes and returns ApiPromotionRequestModel, as AddPromotionRequest does.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> ConfirmPromotionApproval(Models.WorkFlow.ApiPromotionRequestModel model);
        /// <summary>
        /// The key parameter of this edit is named key.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> EditPromotionRequest(Models.WorkFlow.ApiPromotionRequestModel model, object key);
        Task<WebApiResponse<bool>> RemovePromotionRequest(object key);
        Task<WebApiResponse<Models.WorkFlow.PromotionRequestCustomDetailsModel>> GetPromotionRequestDetails(int id);
        /// <summary>
        /// Cancels by int id and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> CancelPromotionRequest(int id);
        /// <summary>
        /// Takes a position code and a nullable promotion request code.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.PromotionRequestConditionModel>>> GetPositionCondition(string positionCode, int? promotionRequestCode);
        Task<WebApiResponse<Models.WorkFlow.PromotionRequestCommonDataModel>> GetCommonDataPromotion(int employeeCode);
        /// <summary>
        /// Takes an employee code and a nullable promotion request code, and returns salary items.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.SalaryItemModel>>> GetPromotionEmpSalaryDetails(int employeeCode, int? promotionRequestCode);
        Task<WebApiResponse<List<Models.Common.PromotionReasonModel>>> GetPromotionReasons();
        Task<WebApiResponse<List<Models.WorkFlow.PromotionRequestSignatureGridModel>>> GetPromotionRequestSignatureByClientUser(Models.WorkFlow.RequestSearch searchModel);
        /// <summary>
        /// Takes the request id first and the branch id second. Both are int.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>> GetPromotionRequestSignaturesByBranch(int requestId, int branchId);
        Task<WebApiResponse<Models.WorkFlow.PromotionRequestCustomDetailsModel>> PrepareClientPromotionRequestSignature(int requestId, int branchId);
        /// <summary>
        /// The client save and the save two lines below both take ApiPromotionRequestSignatureModel
        /// and return an int.
        /// </summary>
        Task<WebApiResponse<int>> SaveClientPromotionRequestSignature(Models.WorkFlow.ApiPromotionRequestSignatureModel Model);
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestSignatureGridModel>>> GetPromotionRequestSignaturesByUser(Models.WorkFlow.RequestSearch searchModel);
        Task<WebApiResponse<int>> SavePromotionRequestSignature(Models.WorkFlow.ApiPromotionRequestSignatureModel Model);
        Task<WebApiResponse<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>> GetPromotionRequestSignatures(int id);
        Task<WebApiResponse<IList<Models.WorkFlow.EmployeeRequestHistoryModel>>> GetPromotionRequestHistory(Models.WorkFlow.RequestSearch searchModel);
        /// <summary>
        /// The monthly effects family follows the master request shape, with a ke-keyed edit.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.WfMonthlyEffectsRequestOutPutGridModel>>> GetSearchMonthlyEffectsRequest(Models.WorkFlow.RequestSearch searchModel);
        Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetMonthlyEffectsRequest(object key);
        Task<WebApiResponse<Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddMonthlyEffectsRequest(Models.WorkFlow.ApiDto.ApiMasterRequestsModel model);
        Task<WebApiResponse<Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditMonthlyEffectsRequest(Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveMonthlyEffectsRequest(object key);
        Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetMonthlyEffectsRequestDetails(int id);
        /// <summary>
        /// Takes a List of employee codes and returns one MonthlyEffectEmployeesModel per entry in
        /// a List.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.MonthlyEffectEmployeesModel>>> GetEmployeesMonthlyEffects(List<int> employeeCodes);
        /// <summary>
        /// The effect type code is nullable.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiCurrencyModel>> GetMonthlyEffectsRequestCurrency(int? monthlyEffectTypeCode);
        /// <summary>
        /// The penalty family uses ApiPenaltyRequestModel, and its edit key is named key.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PenaltyRequestGridModel>>> GetSearchPenaltyRequest(Models.WorkFlow.RequestSearch searchModel);
        Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> AddPenaltyRequest(Models.WorkFlow.ApiPenaltyRequestModel model);
        Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> EditPenaltyRequest(Models.WorkFlow.ApiPenaltyRequestModel model, object key);
        Task<WebApiResponse<bool>> RemovePenaltyRequest(object key);
        Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> GetPenaltyRequestDetails(int id);
        /// <summary>
        /// Returns PenaltyRequestWithDiscountCust for an int id.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.PenaltyRequestWithDiscountCust>> GetPenaltyRequestDetailsWithDiscountNav(int id);
        Task<WebApiResponse<bool>> CancelPenaltyRequest(int id);
        /// <summary>
        /// Takes the employee code and the penalty request code and returns a decimal payload.
        /// </summary>
        Task<WebApiResponse<decimal>> GetPenalitesDaysCountPerMonth(int employeeCode, int penaltyRequestCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::ERPWeb.Helper;
    using global::Models.Base;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;

    // ApiWorkFlowService.PenaltyFingerPrintAndCompensationRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Takes the employee code and the request type id, for example (int)RequestTypes.Penalty,
        /// which is 13.
        /// </summary>
        Task<WebApiResponse<ApiTrackModel>> GetSkippableMainTrack(int employeeCode, int requestTypeId);
        /// <summary>
        /// All four inputs are nullable.
        /// </summary>
        Task<WebApiResponse<PenaltyAmount>> CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue, short? PenaltyCode, int? PenaltyRepeatType);
        /// <summary>
        /// Takes request code, date, penalty code and employee code, and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> PenaltyRepeat(int PenaltyRequestCode, DateTime PenaltyDate, short PenaltyCode, int EmployeeCode);
        Task<WebApiResponse<PagingResult<PenaltyRequestSignatureGridModel>>> GetPenaltyRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SavePenaltyRequestSignature(ApiPenaltyRequestSignatureModel Model);
        Task<WebApiResponse<List<ApiPenaltyRequestSignatureModel>>> GetPenaltyRequestSignatures(int id);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetPenaltyRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// Takes the employee code, with period as byte? and year as short?.
        /// </summary>
        Task<WebApiResponse<List<EmployeePenaltyHistoryModel>>> GetEmployeePenaltyHistory(int employeeCode, byte? period, short? year);
        /// <summary>
        /// The finger print family uses long ids for details, totals and cancel.
        /// </summary>
        Task<WebApiResponse<PagingResult<FingerPrintRequestGridModel>>> GetSearchFingerPrintRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiFingerPrintRequestModel>> AddFingerPrintRequest(ApiFingerPrintRequestModel model);
        Task<WebApiResponse<ApiFingerPrintRequestModel>> EditFingerPrintRequest(ApiFingerPrintRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveFingerPrintRequest(object key);
        Task<WebApiResponse<ApiFingerPrintRequestModel>> GetFingerPrintRequestDetails(long id);
        Task<WebApiResponse<FingerPrintTotalDetailsModelForFront>> GetFingerPrintRequestTotalDetailsWithNav(long id);
        Task<WebApiResponse<bool>> CancelFingerPrintRequest(long id);
        Task<WebApiResponse<bool>> CheckIsUserAttendanceByProject(int employeCode);
        Task<WebApiResponse<PagingResult<FingerPrintRequestSignatureGridModel>>> GetFingerPrintRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveFingerPrintRequestSignature(ApiFingerPrintRequestSignatureModel Model);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetFingerPrintRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// Takes the year first, then the month, then the employee id, and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> GetEmployeeFingerPrintRequestNumPerMonth(int year, int month, int employeeId);
        /// <summary>
        /// The compensation day-of-rest family uses long ids for details, cancel and signature
        /// lists.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompensationRequestForADayOfRestGridModel>>> GetSearchCompensationRequestForADayOfRest(RequestSearch searchModel);
        Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>> GetCompensationRequestForADayOfRest(object key);
        Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>> AddCompensationRequestForADayOfRest(CompensationRequestForADayOfRestApiModel model);
        Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>> EditCompensationRequestForADayOfRest(CompensationRequestForADayOfRestApiModel model, object key);
        Task<WebApiResponse<bool>> RemoveCompensationRequestForADayOfRest(object key);
        Task<WebApiResponse<List<LookupModel>>> GetCompensationReqForADayOfRestDependOn();
        Task<WebApiResponse<CompensationRequestForADayOfRestApiModel>> GetCompensationRequestForADayOfRestDetails(long id);
        Task<WebApiResponse<bool>> CancelCompensationRequestForADayOfRest(long id);
        /// <summary>
        /// Takes a long id and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> TrySaveFinalSignature(long id);
        Task<WebApiResponse<PagingResult<CompensationRequestForADayOfRestSignatureGridModel>>> GetCompensationDayOfRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveCompensationDayOfRequestSignature(CompensationRequestForADayOfRestSignatureApiModel Model);
        Task<WebApiResponse<List<CompensationRequestForADayOfRestSignatureApiModel>>> GetCompensationDayOfRequestSignatures(long id);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetCompensationDayOfRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// The final day-rest signature members follow, with long ids for their reads.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompensationRequestFinalDayRestSignatureGridModel>>> GetCompensationRequestFinalDayRestSignatureByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveCompensationRequestFinalDayRestSignature(CompensationRequestFinalDayRestSignatureApiModel Model);
        Task<WebApiResponse<CompensationRequestFinalDayRestSignatureApiModel>> GetCompensationRequestFinalSigWithDetails(long id);
        Task<WebApiResponse<List<CompensationRequestFinalDayRestSignatureApiModel>>> GetCompensationRequestFinalDayRestSignature(long id);
        /// <summary>
        /// The resignation search and add begin here, and the rest of the resignation family is in
        /// the next block.
        /// </summary>
        Task<WebApiResponse<PagingResult<ResignationRequestGridModel>>> GetSearchResignationRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiResignationRequestModel>> AddResignationRequest(ApiResignationRequestModel model);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::ERPWeb.Helper;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::System.Web;

    // ApiWorkFlowService.ResignationLoanAndPermissionRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The resignation edit takes its key as object.
        /// </summary>
        Task<WebApiResponse<ApiResignationRequestModel>> EditResignationRequest(ApiResignationRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveResignationRequest(object key);
        /// <summary>
        /// Both detail reads take a long id. The full read returns ApiResignationRequestDetails.
        /// </summary>
        Task<WebApiResponse<ApiResignationRequestModel>> GetResignationRequestDetails(long id);
        Task<WebApiResponse<ApiResignationRequestDetails>> GetResignationRequestFullDetails(long id);
        Task<WebApiResponse<bool>> CancelResignationRequest(long id);
        Task<WebApiResponse<PagingResult<ResignationRequestSignatureGridModel>>> GetResignationRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveResignationRequestSignature(ApiResignationRequestSignatureModel Model);
        Task<WebApiResponse<List<ApiResignationRequestSignatureModel>>> GetResignationRequestSignatures(long id);
        /// <summary>
        /// The disclaimer signature list is paged, its save returns an int, and its get by id takes
        /// an int.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiDisclaimerRequestSignatureModel>>> GetDisclaimerRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveDisclaimerRequestSignature(ApiDisclaimerRequestSignatureModel Model);
        Task<WebApiResponse<ApiDisclaimerRequestSignatureModel>> GetDisclaimerRequestSignaturesById(int id);
        Task<WebApiResponse<PagingResult<LoanRequestGridModel>>> GetSearchLoanRequest(RequestSearch searchModel);
        /// <summary>
        /// The loan family uses LoanRequestApiModel and long ids for details, cancel and
        /// signatures.
        /// </summary>
        Task<WebApiResponse<LoanRequestApiModel>> GetLoanRequest(object key);
        Task<WebApiResponse<LoanRequestApiModel>> AddLoanRequest(LoanRequestApiModel model);
        Task<WebApiResponse<LoanRequestApiModel>> EditLoanRequest(LoanRequestApiModel model, object key);
        Task<WebApiResponse<bool>> RemoveLoanRequest(object key);
        Task<WebApiResponse<LoanRequestApiModel>> GetLoanRequestDetails(long id);
        Task<WebApiResponse<bool>> CancelLoanRequest(long id);
        /// <summary>
        /// Takes a loan type code and a nullable int request id.
        /// </summary>
        Task<WebApiResponse<List<LoanRequestSplitDetailModel>>> GetLoanTypeSplit(int loanTypeCode, int? loanRequestId);
        /// <summary>
        /// Takes the loan type code first and the employee id second, and returns a double.
        /// </summary>
        Task<WebApiResponse<double>> GetTotalSalaryForEmployee(int loanTypeCode, int employeeId);
        /// <summary>
        /// Returns a nullable double, and the loan request id here is a nullable long rather than
        /// int.
        /// </summary>
        Task<WebApiResponse<double?>> GetMaxAllowLoanAmount(int employeeId, DateTime requestDate, int loanTypeCode, long? loanRequestId);
        /// <summary>
        /// Answers with a bool for the given model.
        /// </summary>
        Task<WebApiResponse<bool>> LoanRequestIsOverloadBudget(LoanRequestApiModel model);
        Task<WebApiResponse<PagingResult<LoanRequestSignatureGridModel>>> GetLoanRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveLoanRequestSignature(LoanRequestSignatureApiModel Model);
        Task<WebApiResponse<List<LoanRequestSignatureApiModel>>> GetLoanRequestSignatures(long id);
        /// <summary>
        /// Takes the signature id and the request id as two longs.
        /// </summary>
        Task<WebApiResponse<LoanRequestSignaturePrepareModel>> PrepareLoanRequestsSignatures(long signId, long requestId);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetLoanRequestHistory(RequestSearch searchModel);
        Task<WebApiResponse<PagingResult<MissionRequestGridDto>>> GetSearchMissionRequest(RequestSearch searchModel);
        /// <summary>
        /// Takes the mission request id and the request type id as two ints.
        /// </summary>
        Task<WebApiResponse<MissionRequestModel>> GetMissionRequest(int missionRequestId, int requestTypeId);
        /// <summary>
        /// A single save call that returns MissionRequestModel.
        /// </summary>
        Task<WebApiResponse<MissionRequestModel>> SaveMissionRequest(MissionRequestModel model);
        /// <summary>
        /// The permission family begins with add and its details read by long id.
        /// </summary>
        Task<WebApiResponse<ApiPermissionRequestModel>> AddPermissionRequest(ApiPermissionRequestModel model);
        Task<WebApiResponse<List<TimePermissionsTypeModel>>> GetTimePermissionsTypeEffectInAppraisal();
        Task<WebApiResponse<PermissionCustomDetailDto>> GetPermissionRequestForSaveDetails(long id);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.Common;
    using global::Models.Personal;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::ERPWeb.Helper;

    // ApiWorkFlowService.PermissionOverTimeAndEmployeeLookups.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The permission signature list is paged, and the save returns an int.
        /// </summary>
        Task<WebApiResponse<PagingResult<PermissionRequestSignatureGridModel>>> GetPermissionRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SavePermissionRequestSignature(ApiPermissionRequestSignatureModel Model);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetPermissionRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// The overtime family uses ApiOverTimeRequestModel and long ids.
        /// </summary>
        Task<WebApiResponse<PagingResult<OverTimeRequestGridModel>>> GetSearchOverTimeRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiOverTimeRequestModel>> AddOverTimeRequest(ApiOverTimeRequestModel model);
        Task<WebApiResponse<ApiOverTimeRequestModel>> EditOverTimeRequest(ApiOverTimeRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveOverTimeRequest(object key);
        Task<WebApiResponse<ApiOverTimeRequestModel>> GetOverTimeRequestDetails(long id);
        Task<WebApiResponse<bool>> CancelOverTimeRequest(long id);
        /// <summary>
        /// The id is a nullable long, so it may be passed as null.
        /// </summary>
        Task<WebApiResponse<ApiOverTimeRequestModel>> PrepareOverTimeRequest(long? id);
        /// <summary>
        /// GetDetailsForSign and GetDetailsForFinalSign both take a long id and return
        /// ApiOverTimeRequestModel.
        /// </summary>
        Task<WebApiResponse<ApiOverTimeRequestModel>> GetDetailsForSign(long id);
        Task<WebApiResponse<ApiOverTimeRequestModel>> GetDetailsForFinalSign(long id);
        Task<WebApiResponse<EmployeeInfoDataModel>> GetEmployeeInfoCustomForOverTimeRequest(int employeeCode);
        /// <summary>
        /// Takes a file name and a TimeSpan, and returns a Dictionary keyed by string.
        /// </summary>
        Task<WebApiResponse<Dictionary<string, OverTimeRequestEmployeeErrorModel>>> UploadRequestsFromExcell(string fileName, TimeSpan waitTime);
        Task<WebApiResponse<EmployeeInfoDataModel>> GetEmployeeTrackOverTimeHoursCount(int employeeCode);
        /// <summary>
        /// Takes an employee code and a date.
        /// </summary>
        Task<WebApiResponse<List<CallOutOvertimeModel>>> GetCallOutOvertimeFromPureData(int employeeCode, DateTime overtimeDate);
        Task<WebApiResponse<List<LookupModel>>> GetBalanceDays();
        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> CalcOverTime();
        Task<WebApiResponse<PagingResult<OverTimeRequestSignatureGridDto>>> GetOverTimeRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveOverTimeRequestSignature(ApiOverTimeRequestSignatureModel Model);
        Task<WebApiResponse<List<ApiOverTimeRequestSignatureModel>>> GetOverTimeRequestSignatures(long id);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetOverTimeRequestHistory(RequestSearch searchModel);
        /// <summary>
        /// The final signature members have their own grid, save and list types.
        /// </summary>
        Task<WebApiResponse<PagingResult<OverTimeRequestFinalSignatureGridModel>>> GetOverTimeRequestFinalSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveOverTimeRequestFinalSignature(ApiOverTimeRequestFinalSignatureModel Model);
        Task<WebApiResponse<List<ApiOverTimeRequestFinalSignatureModel>>> GetOverTimeRequestFinalSignatures(long id);
        Task<WebApiResponse<OverTimeFinalSigDetailSModel>> PrepareOverTimeRequestFinalSignature(long id);
        /// <summary>
        /// Takes a RequestSearch and returns a List of calculation view rows.
        /// </summary>
        Task<WebApiResponse<List<OverTimeRequestCalculateEmpOvertimeView>>> CalculateEmployeesOvertimeFinal(RequestSearch searchModel);
        /// <summary>
        /// The model is written Models.Personal-qualified even though this block imports
        /// Models.Personal.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.TimeAttendanceModel>>> GetEmployeeAttendanceFromDate(int employeeCode, DateTime fromDate);
        Task<WebApiResponse<int>> GetRequestTypePrint(int requestTypeId);
        /// <summary>
        /// GetEmployeeInfo, GetEmployeeProfile and GetEmployeeInfoOther each take an employee code.
        /// The last also takes a nullable request date.
        /// </summary>
        Task<WebApiResponse<EmployeeModel>> GetEmployeeInfo(int employeeCode);
        Task<WebApiResponse<MyProfileModel>> GetEmployeeProfile(int employeeCode);
        Task<WebApiResponse<EmployeeModel>> GetEmployeeInfoOther(int employeeCode, DateTime? requestDate);
        /// <summary>
        /// The branch lookups take an int branch id, and sections also need a department code
        /// string.
        /// </summary>
        Task<WebApiResponse<List<ApiDepartmentModel>>> GetDepartmentsByBranch(int branchId);
        Task<WebApiResponse<List<AppModuleModel>>> GetAppModulesLicensed();
        Task<WebApiResponse<List<ApiSectionModel>>> GetSectionsByBranchandDepartment(int branchId, string departmentCode);
        Task<WebApiResponse<List<PositionModel>>> GetPositionsByBranch(int branchId);
        /// <summary>
        /// Takes the branch id first and the request type code second.
        /// </summary>
        Task<WebApiResponse<List<ApiTrackModel>>> GetTrackByBranchandRequestTypeId(int branchId, int requestTypeCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.Common;
    using global::Models.Payroll;
    using global::Models.Personal;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using ContractModel = global::Models.WorkFlow.ApiDto.ContractModel;
    using global::DALTATOArchitectureBase.Paging;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Web;
    using static global::ERPWeb.Helper.CommonHelper;
    using DepartmentModel = global::Models.BasicData.DepartmentModel;
    using SectionModel = global::Models.BasicData.SectionModel;

    // ApiWorkFlowService.PositionTasksAndCommonLookups.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Task is written System.Threading.Tasks-qualified because this block does not import that
        /// namespace. The block aliases ContractModel, DepartmentModel and SectionModel to fixed
        /// types.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<ApiTrackModel>>> GetTracksFollowRequests(int requestTypeCode);
        System.Threading.Tasks.Task<WebApiResponse<List<RecommendationTypeModel>>> GetRecommendationType();
        System.Threading.Tasks.Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeRelatedForHr();
        System.Threading.Tasks.Task<WebApiResponse<System.Collections.Generic.IList<EmployeeRequestHistoryModel>>> GetSearchHistoryRequest(RequestSearch searchModel);
        /// <summary>
        /// Takes an employee code and returns the promotion penalty categories as a List.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<PromotionPenaltyCategoryModel>>> GetPromotionPenalty(int employeecode);
        System.Threading.Tasks.Task<WebApiResponse<ClosingYearandMonthModel>> GetClosingYearandMonth();
        /// <summary>
        /// A PositionTaskSerch argument picks this paged overload. A search held in an object
        /// variable would bind to the object-key overload on the next line instead.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<PagingResult<PositionTasksModel>>> GetPositionTasks(PositionTaskSerch searchModel);
        System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> GetPositionTasks(object key);
        System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> AddPositionTasks(PositionTasksModel model);
        /// <summary>
        /// Takes a List and answers with a bool.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<bool>> SavePositionTasksListDataFromExcel(List<PositionTasksModel> positionTaskList);
        System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> EditPositionTasks(PositionTasksModel model, object key);
        System.Threading.Tasks.Task<WebApiResponse<bool>> RemovePositionTasks(object key);
        System.Threading.Tasks.Task<WebApiResponse<List<PositionTasksModel>>> GetAllByPosition(string positionCode);
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllSalaryBand();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetInstallmentTypes();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetCalculationNumber();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetLoanDependOnType();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> LoanCategoryType();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetRepeatLoan();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllDeductionsBandSalary();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetLoanPercentFromSalaryType();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetMonths();
        /// <summary>
        /// Takes how many next years to return.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetNextYears(int countNextYear);
        System.Threading.Tasks.Task<WebApiResponse<List<UserTypeModel>>> GetUserTypesNotification();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetHoursDay();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetBandSystemEffect();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetYears();
        /// <summary>
        /// Returns LookUpModel, a different type name from LookupModel, because C# names are
        /// case-sensitive.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<LookUpModel>>> GetSection();
        System.Threading.Tasks.Task<WebApiResponse<List<PositionModel>>> GetPositionsBySection(string sectionCode);
        System.Threading.Tasks.Task<WebApiResponse<List<PositionModel>>> GetPositions();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetFinancialPaymentTypeRelatedLookup();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetCostCenterRelated();
        /// <summary>
        /// SectionModel resolves to Models.BasicData.SectionModel through this block's alias.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetSectionByCode(string sectionCode);
        /// <summary>
        /// The empty-string default is bound from this declaration when the call is made through
        /// the interface.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetFilterAllSections(string filter = "");
        System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetFilterAllSectionsByDepartmentCode(string departmentCode, string filter = "");
        /// <summary>
        /// DepartmentModel resolves to Models.BasicData.DepartmentModel through this block's alias.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetDepartmentByCode(string departmentCode);
        System.Threading.Tasks.Task<WebApiResponse<List<LocationModel>>> GetLocations();
        System.Threading.Tasks.Task<WebApiResponse<List<MaritalStatusModel>>> GetMaritalStatus();
        System.Threading.Tasks.Task<WebApiResponse<List<NationalityModel>>> GetNationality();
        System.Threading.Tasks.Task<WebApiResponse<List<GeneralTypeModel>>> GetGeneralType();
        /// <summary>
        /// These department and division filters also default to an empty string when called
        /// through the interface.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetFilterAllDepartments(string filter = "");
        System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetFilterAllDepartmentsByDivisionCode(string divisionCode, string filter = "");
        System.Threading.Tasks.Task<WebApiResponse<List<DivisionModel>>> GetDivisionByCode(string divisionCode);
        System.Threading.Tasks.Task<WebApiResponse<List<DivisionModel>>> GetFilterAllDivisions(string filter = "");
        System.Threading.Tasks.Task<WebApiResponse<List<LookUpModel>>> GetRelativeTypes();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllBandSalary();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetMaxRequestCountType();
        System.Threading.Tasks.Task<WebApiResponse<List<ApiCurrencyModel>>> GetCurrencies();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetRelatedRequest();
        System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetScholarshipFor();
        /// <summary>
        /// ContractModel resolves to Models.WorkFlow.ApiDto.ContractModel through this block's
        /// alias.
        /// </summary>
        System.Threading.Tasks.Task<WebApiResponse<List<ContractModel>>> GetContracts();
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.LookupsAndVehicleDirectionMaintenanceTypes.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Takes a long id and an int request type.
        /// </summary>
        Task<WebApiResponse<List<CommonRequestSignatureStateModel>>> GetCommonRequestSignatureState(long id, int requestType);
        /// <summary>
        /// Both codes are nullable.
        /// </summary>
        Task<WebApiResponse<List<ReplacementEmployeeModel>>> GetEmployeesReplacement(int? employeeCode, int? replacementEmployeeCode);
        Task<WebApiResponse<List<LookupModel>>> GetOnboardingStatuses();
        Task<WebApiResponse<List<TimePermissionsTypeModel>>> GetTimePermissionsTypeCustom();
        /// <summary>
        /// The default of false is bound from this declaration when the call is made through the
        /// interface.
        /// </summary>
        Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetPermissionTypesHaveDifferentTrack(bool haveDifferentTrack = false);
        Task<WebApiResponse<List<LookUpModel>>> GetPartShiftLookUp();
        Task<WebApiResponse<List<LookUpModel>>> GetEmployeeGradeLookUp();
        Task<WebApiResponse<List<Org4Model>>> GetOrg4();
        Task<WebApiResponse<List<Org5Model>>> GetOrg5();
        Task<WebApiResponse<List<Org6Model>>> GetOrg6();
        Task<WebApiResponse<List<LookUpModel>>> GetInsteadTimeSignLookUp();
        Task<WebApiResponse<List<AirlineModel>>> GetAirlines();
        Task<WebApiResponse<List<PermissionStatusModel>>> GetPermissionStatuses();
        Task<WebApiResponse<List<JobTypeModel>>> GetJobTypes();
        Task<WebApiResponse<List<AirlinesCompanyModel>>> GetAirlinesCompanies();
        Task<WebApiResponse<List<AirTicketConditionModel>>> GetAirTicketConditions();
        Task<WebApiResponse<List<PenaltiesListModel>>> GetPenalitiesList();
        Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesAttendance();
        Task<WebApiResponse<List<LookUpModel>>> GetRequiredDocumentType();
        /// <summary>
        /// Returns a string payload for an employee code.
        /// </summary>
        Task<WebApiResponse<string>> GetEmployeeGuideByEmpCode(int employeeCode);
        /// <summary>
        /// Takes the request code first and the request type code second, and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> SyncWithPayroll(int requestCode, int requestTypeCode);
        Task<WebApiResponse<int>> SyncWithPayRollList(List<SyncLogExceptionSaveListModel> model);
        /// <summary>
        /// Takes employee code, nullable long request code, request type code and nullable
        /// replacement employee code.
        /// </summary>
        Task<WebApiResponse<List<ReplacementOrganizationStructureGridModel>>> GetOrganizationStructuresByManager(int employeeCode, long? requestCode, int requestTypeCode, int? replacementEmployeeCode);
        /// <summary>
        /// Takes the currency code as a byte and returns a double.
        /// </summary>
        Task<WebApiResponse<double>> GetCurrenciesRate(byte currencyCode);
        Task<WebApiResponse<List<LookupModel>>> GetCardLanguage();
        /// <summary>
        /// GetVehicleType has three forms: no argument returns an IList, an object key returns one
        /// type, and GetVehicleType_Read takes QuickSearchModel and returns a List. Direction and
        /// maintenance type follow the same pattern.
        /// </summary>
        Task<WebApiResponse<IList<VehicleTypeModel>>> GetVehicleType();
        Task<WebApiResponse<VehicleTypeModel>> GetVehicleType(object key);
        Task<WebApiResponse<List<VehicleTypeModel>>> GetVehicleType_Read(QuickSearchModel search);
        Task<WebApiResponse<VehicleTypeModel>> AddVehicleType(VehicleTypeModel model);
        Task<WebApiResponse<VehicleTypeModel>> EditVehicleType(VehicleTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveVehicleType(object key);
        Task<WebApiResponse<IList<DirectionModel>>> GetDirection();
        Task<WebApiResponse<DirectionModel>> GetDirection(object key);
        Task<WebApiResponse<List<DirectionModel>>> GetDirection_Read(QuickSearchModel search);
        Task<WebApiResponse<DirectionModel>> AddDirection(DirectionModel model);
        Task<WebApiResponse<DirectionModel>> EditDirection(DirectionModel model, object key);
        Task<WebApiResponse<bool>> RemoveDirection(object key);
        Task<WebApiResponse<IList<MaintenanceTypeModel>>> GetMaintenanceType();
        Task<WebApiResponse<MaintenanceTypeModel>> GetMaintenanceType(object key);
        Task<WebApiResponse<List<MaintenanceTypeModel>>> GetMaintenanceType_Read(QuickSearchModel search);
        Task<WebApiResponse<MaintenanceTypeModel>> AddMaintenanceType(MaintenanceTypeModel model);
        Task<WebApiResponse<MaintenanceTypeModel>> EditMaintenanceType(MaintenanceTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveMaintenanceType(object key);
        /// <summary>
        /// Takes an int category code.
        /// </summary>
        Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestTypeByCategory(int generalRequestTypeCategoryCode);
        Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestTypeActive();
        Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestType();
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::BLL.Logging;
    using global::Models.Base;
    using global::Models.Recruitment;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.GeneralBonusLetterTypesAndCirculars.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Overloads the parameterless GetGeneralRequestType declared in the previous block.
        /// Overloads may be declared in different parts of one partial interface.
        /// </summary>
        Task<WebApiResponse<GeneralRequestTypeModel>> GetGeneralRequestType(object key);
        Task<WebApiResponse<List<GeneralRequestTypeModel>>> GetGeneralRequestType_Read(QuickSearchModel search);
        Task<WebApiResponse<GeneralRequestTypeModel>> AddGeneralRequestType(GeneralRequestTypeModel model);
        Task<WebApiResponse<GeneralRequestTypeModel>> EditGeneralRequestType(GeneralRequestTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveGeneralRequestType(object key);
        Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetRequestTypeTrack();
        /// <summary>
        /// The method name keeps the spelling Attachmetn.
        /// </summary>
        Task<WebApiResponse<bool>> CheckIsGeneralRequestTypeCodeAttachmetnMandatory(int generalRequestTypeCode);
        Task<WebApiResponse<IList<BonusTypeModel>>> GetBonusTypeList();
        Task<WebApiResponse<List<BonusTypeModel>>> BonusType_Read(QuickSearchModel search);
        Task<WebApiResponse<BonusTypeModel>> GetBonusType(object key);
        Task<WebApiResponse<BonusTypeModel>> AddBonusType(BonusTypeModel model);
        Task<WebApiResponse<BonusTypeModel>> EditBonusType(BonusTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveBonusType(object key);
        Task<WebApiResponse<List<BonusTypePenaltyModel>>> GetBonusTypePenalty(int? bonusTypeCode);
        /// <summary>
        /// The circular types are written Models.Common-qualified because this block does not
        /// import Models.Common.
        /// </summary>
        Task<WebApiResponse<IList<Models.Common.CircularsDecisionTypeModel>>> GetCircularsDecisionTypeList();
        Task<WebApiResponse<List<Models.Common.CircularsDecisionTypeModel>>> CircularsDecisionType_Read(QuickSearchModel search);
        Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> GetCircularsDecisionType(object key);
        Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> AddCircularsDecisionType(Models.Common.CircularsDecisionTypeModel model);
        Task<WebApiResponse<Models.Common.CircularsDecisionTypeModel>> EditCircularsDecisionType(Models.Common.CircularsDecisionTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveCircularsDecisionType(object key);
        /// <summary>
        /// The two circular reads take different search types, CircularsDecisionSearch and
        /// CircularsDecisionEmployee.
        /// </summary>
        Task<WebApiResponse<List<Models.Common.CircularsDecisionModel>>> CircularsDecision_Read(Models.Common.CircularsDecisionSearch search);
        Task<WebApiResponse<List<Models.Common.CircularsDecisionModel>>> CircularsDecisionEmployee_Read(Models.Common.CircularsDecisionEmployee search);
        Task<WebApiResponse<Models.Common.CircularsDecisionModel>> GetCircularsDecision(object id);
        Task<WebApiResponse<Models.Common.CircularsDecisionModel>> AddCircularsDecision(Models.Common.CircularsDecisionModel model);
        Task<WebApiResponse<Models.Common.CircularsDecisionModel>> EditCircularsDecision(Models.Common.CircularsDecisionModel model, object key);
        Task<WebApiResponse<bool>> RemoveCircularsDecision(object key);
        /// <summary>
        /// SoftDeleteCircularsDecision is a separate call from RemoveCircularsDecision, and both
        /// take an object key and answer with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SoftDeleteCircularsDecision(object key);
        /// <summary>
        /// Takes an int circular code and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> ResendEmailCircularsDecision(int circularsDecisionCode);
        Task<WebApiResponse<List<Models.Common.CircularsDecisionEmployeeModel>>> GetCircularsDecisionEmployeesSearch(Models.Common.CircularsDecisionEmployeeSearch search);
        Task<WebApiResponse<Models.Common.CircularsDecisionNotificationModel>> GetCircularsDecisionNotifications();
        /// <summary>
        /// Takes an int circular code and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> MarkIsRead(int circularsDecisionCode);
        Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectType();
        Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeRequest();
        Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeRequestWithOutClosing();
        /// <summary>
        /// Takes an int request type and returns an IList of effect types.
        /// </summary>
        Task<WebApiResponse<IList<MonthlyEffectTypeApiModel>>> GetMonthlyEffectTypeByRequestType(int requestType);
        /// <summary>
        /// Overloads GetMonthlyEffectType, taking an object key and returning one model.
        /// </summary>
        Task<WebApiResponse<MonthlyEffectTypeApiModel>> GetMonthlyEffectType(object key);
        Task<WebApiResponse<FactorTypeAndBandSalaryModel>> GetFactorTypeAndBandSalary();
        Task<WebApiResponse<List<MonthlyEffectTypeApiModel>>> GetMonthlyEffectType_Read(QuickSearchModel search);
        Task<WebApiResponse<MonthlyEffectTypeApiModel>> AddMonthlyEffectType(MonthlyEffectTypeApiModel model);
        Task<WebApiResponse<MonthlyEffectTypeApiModel>> EditMonthlyEffectType(MonthlyEffectTypeApiModel model, object key);
        Task<WebApiResponse<bool>> RemoveMonthlyEffectType(object key);
        /// <summary>
        /// The letter type and letter authority members name their key id, typed object.
        /// </summary>
        Task<WebApiResponse<letterTypeModel>> GetLetterType(object id);
        Task<WebApiResponse<List<letterTypeModel>>> GetLetterType_Read(QuickSearchModel search);
        Task<WebApiResponse<letterTypeModel>> AddLetterType(letterTypeModel model);
        Task<WebApiResponse<letterTypeModel>> EditLetterType(letterTypeModel model, object id);
        Task<WebApiResponse<bool>> RemoveLetterType(object id);
        Task<WebApiResponse<LetterAuthorityModel>> GetLetterAuthority(object id);
        Task<WebApiResponse<List<LetterAuthorityModel>>> GetLetterAuthority_Read(QuickSearchModel search);
        Task<WebApiResponse<LetterAuthorityModel>> AddLetterAuthority(LetterAuthorityModel model);
        Task<WebApiResponse<LetterAuthorityModel>> EditLetterAuthority(LetterAuthorityModel model, object id);
        Task<WebApiResponse<bool>> RemoveLetterAuthority(object id);
        Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlace();
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.MissionResidenceCostCenterAndPaymentTypes.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Overloads the parameterless GetMissionPlace declared at the end of the previous block.
        /// </summary>
        Task<WebApiResponse<MissionPlaceModel>> GetMissionPlace(object key);
        Task<WebApiResponse<List<MissionPlaceModel>>> GetMissionPlace_Read(QuickSearchModel search);
        Task<WebApiResponse<MissionPlaceModel>> AddMissionPlace(MissionPlaceModel model);
        Task<WebApiResponse<MissionPlaceModel>> EditMissionPlace(MissionPlaceModel model, object key);
        Task<WebApiResponse<bool>> RemoveMissionPlace(object key);
        /// <summary>
        /// Takes an employee code and returns an IList.
        /// </summary>
        Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlaceByLevel(int employeeCode);
        /// <summary>
        /// Takes the mission place code first and the employee code second.
        /// </summary>
        Task<WebApiResponse<MissionPlaceLevelModel>> GetMissionPlaceLevelByLevel(int missionPlaceCode, int employeeCode);
        Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlaceRequestType(int employeeCode);
        Task<WebApiResponse<MissionPlaceLookUpDto>> GetMissionPlaceLookUp();
        /// <summary>
        /// Takes an int id rather than the object key that most single reads use.
        /// </summary>
        Task<WebApiResponse<ResidenceTypeModel>> GetResidenceType(int id);
        Task<WebApiResponse<List<ResidenceTypeModel>>> GetResidenceType_Read(QuickSearchModel search);
        Task<WebApiResponse<ResidenceTypeModel>> AddResidenceType(ResidenceTypeModel model);
        Task<WebApiResponse<ResidenceTypeModel>> EditResidenceType(ResidenceTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveResidenceType(object key);
        /// <summary>
        /// Filters by a bool flag.
        /// </summary>
        Task<WebApiResponse<IList<ResidenceTypeModel>>> GetResidenceTypeIsEditable(bool isEditable);
        Task<WebApiResponse<IList<ResidenceTypeModel>>> GetResidenceTypesThatHaveDifferentTrack(bool haveDifferentTrack);
        Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterList();
        /// <summary>
        /// Returns a PagingResult, unlike the List returned by most _Read members in these blocks.
        /// </summary>
        Task<WebApiResponse<PagingResult<WFCostCenterModel>>> CostCenter_Read(QuickSearchModel search);
        Task<WebApiResponse<WFCostCenterModel>> GetCostCenter(object key);
        Task<WebApiResponse<WFCostCenterModel>> AddCostCenter(WFCostCenterModel model);
        Task<WebApiResponse<WFCostCenterModel>> EditCostCenter(WFCostCenterModel model, object key);
        Task<WebApiResponse<bool>> RemoveCostCenter(object key);
        Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterHr();
        Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterEmployee();
        Task<WebApiResponse<IList<LookUpModel>>> GetCostCenterWithCode();
        Task<WebApiResponse<IList<LookupModel>>> GetFingerPrintTypeSectionRelationTypes();
        /// <summary>
        /// The employee code defaults to null when omitted through the interface.
        /// </summary>
        Task<WebApiResponse<IList<FingerPrintTypeModel>>> GetFingerPrintTypeList(int? employeeCode = null);
        Task<WebApiResponse<PagingResult<FingerPrintTypeModel>>> FingerPrintType_Read(QuickSearchModel search);
        Task<WebApiResponse<FingerPrintTypeModel>> GetFingerPrintType(object key);
        Task<WebApiResponse<FingerPrintTypeModel>> AddFingerPrintType(FingerPrintTypeModel model);
        Task<WebApiResponse<FingerPrintTypeModel>> EditFingerPrintType(FingerPrintTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveFingerPrintType(object key);
        Task<WebApiResponse<bool>> CheckIsAttendanceLinkedToProjectAndTasks(int id);
        Task<WebApiResponse<bool>> CheckIsFingerPrintTypeAttachmentMandatory(int fingerPrintTypeCode);
        Task<WebApiResponse<IList<TypeResidencyFeesModel>>> GetTypeResidencyFees();
        /// <summary>
        /// Takes and returns a List of TypeResidencyFeesModel.
        /// </summary>
        Task<WebApiResponse<List<TypeResidencyFeesModel>>> EditTypeResidencyFees(List<TypeResidencyFeesModel> model);
        Task<WebApiResponse<IList<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeLst();
        Task<WebApiResponse<FinancialPaymentTypeModel>> GetFinancialPaymentType(object key);
        Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentType_Read(QuickSearchModel search);
        Task<WebApiResponse<FinancialPaymentTypeModel>> AddFinancialPaymentType(FinancialPaymentTypeModel model);
        Task<WebApiResponse<FinancialPaymentTypeModel>> EditFinancialPaymentType(FinancialPaymentTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveFinancialPaymentType(object key);
        /// <summary>
        /// The int parameter is named relatedto.
        /// </summary>
        Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeRelated(int relatedto);
        Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack);
        Task<WebApiResponse<IList<CompensationAllowanceTypesModel>>> GetCompensationAllowanceType();
        /// <summary>
        /// Overloads GetCompensationAllowanceType, taking an object key and returning one model.
        /// </summary>
        Task<WebApiResponse<CompensationAllowanceTypesModel>> GetCompensationAllowanceType(object key);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.Personal;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATOWebClients;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::ERPWeb.Helper;
    using global::DALTATOArchitectureBase.Paging;

    // ApiWorkFlowService.LoanOvertimePenaltyTypesAndTracks.cs
    public partial interface IApiWorkFlowService
    {
        Task<WebApiResponse<List<CompensationAllowanceTypesModel>>> GetCompensationAllowanceType_Read(QuickSearchModel search);
        Task<WebApiResponse<CompensationAllowanceTypesModel>> AddCompensationAllowanceType(CompensationAllowanceTypesModel model);
        Task<WebApiResponse<CompensationAllowanceTypesModel>> EditCompensationAllowanceType(CompensationAllowanceTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveCompensationAllowanceType(object key);
        Task<WebApiResponse<IList<FactorTypeModel>>> GetFactorTypes();
        /// <summary>
        /// A byte levelCode argument binds to this overload, and an int or an int literal such as 3
        /// binds to the int overload on the next line.
        /// </summary>
        Task<WebApiResponse<IList<CompensationAllowanceTypeCustomModel>>> CompensationAllowanceTypes(byte levelCode, DateTime? dayOfWeek);
        Task<WebApiResponse<IList<CompensationAllowanceTypeCustomModel>>> CompensationAllowanceTypes(int levelCode, DateTime? dayOfWeek);
        Task<WebApiResponse<FactorTypeModel>> GetFactorTypeById(int factorTypeCode);
        Task<WebApiResponse<IList<LoanTypeModel>>> GetLoanTypeList();
        Task<WebApiResponse<PagingResult<LoanTypeModel>>> LoanType_Read(QuickSearchModel search);
        Task<WebApiResponse<LoanTypeModel>> GetLoanType(object key);
        Task<WebApiResponse<LoanTypeModel>> AddLoanType(LoanTypeModel model);
        Task<WebApiResponse<LoanTypeModel>> EditLoanType(LoanTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveLoanType(object key);
        /// <summary>
        /// Named GetByLoanTypeById, and takes an int code.
        /// </summary>
        Task<WebApiResponse<LoanTypeModel>> GetByLoanTypeById(int loanTypeCode);
        Task<WebApiResponse<LoanTypeDetialsModel>> GetLoanTypeDetail(int loanTypeCode);
        Task<WebApiResponse<IList<LoanTypeModel>>> GetLoanTypes();
        /// <summary>
        /// The method name keeps the spelling Mandotary.
        /// </summary>
        Task<WebApiResponse<bool>> CheckIsLoanTypeAttachmentMandotary(int loanTypeCode);
        Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetPermissionsTypesIsShowInVacations();
        Task<WebApiResponse<TimePermissionsTypeModel>> GetTimePermissionsType(object key);
        Task<WebApiResponse<TimePermissionsTypeModel>> EditTimePermissionsType(TimePermissionsTypeModel model, object key);
        Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetTimePermissionsTypesList();
        Task<WebApiResponse<bool>> CheckIsPermissionsTypeAttachmentMandatory(int permissionsTypeCode);
        Task<WebApiResponse<IList<OvertimeEventTypeModel>>> GetOvertimeEventType();
        Task<WebApiResponse<OvertimeEventTypeModel>> GetOvertimeEventType(object key);
        Task<WebApiResponse<List<OvertimeEventTypeModel>>> GetOvertimeEventType_Read(QuickSearchModel search);
        Task<WebApiResponse<List<OvertimeEventTypeModel>>> GetOvertimeEventTypes();
        Task<WebApiResponse<OvertimeEventTypeModel>> AddOvertimeEventType(OvertimeEventTypeModel model);
        Task<WebApiResponse<OvertimeEventTypeModel>> EditOvertimeEventType(OvertimeEventTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveOvertimeEventType(object key);
        Task<WebApiResponse<PagingResult<PenaltiesListModel>>> PenaltyType_Read(QuickSearchModel search);
        Task<WebApiResponse<PenaltiesListModel>> GetPenaltyType(object key);
        /// <summary>
        /// Takes and returns a List of PenaltiesListModel.
        /// </summary>
        Task<WebApiResponse<List<PenaltiesListModel>>> EditPenaltyType(List<PenaltiesListModel> model);
        Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenalitiesRequest();
        /// <summary>
        /// The method name keeps the spelling Chack.
        /// </summary>
        Task<WebApiResponse<bool>> ChackIsPenaltyTypeAttachmentMandatory(int penaltyTypeCode);
        Task<WebApiResponse<IList<OvertimeTypeModel>>> GetOvertimeType();
        Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeType(object key);
        Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeTypebyEmpId(int? employeeCode, DateTime? overtimeDate);
        /// <summary>
        /// Takes the times as strings plus a bool isNextDay, in addition to the employee code and
        /// date.
        /// </summary>
        Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeTypeByEmpCodeAndDate(int? employeeCode, DateTime? overtimeDate, string stringTimeFrom, string stringTimeTo, bool isNextDay);
        /// <summary>
        /// Takes an object key and returns a double.
        /// </summary>
        Task<WebApiResponse<double>> GetFactorbyOverTimeType(object key);
        Task<WebApiResponse<List<OvertimeTypeModel>>> GetOvertimeType_Read(QuickSearchModel search);
        Task<WebApiResponse<OvertimeTypeModel>> AddOvertimeType(OvertimeTypeModel model);
        Task<WebApiResponse<OvertimeTypeModel>> EditOvertimeType(OvertimeTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveOvertimeType(object key);
        Task<WebApiResponse<PagingResult<ApiCompleteTrackModel>>> GetTrack_Read(SerchEmpTrackModel search);
        Task<WebApiResponse<CustomWfTrackAndUserTypeModel>> GetForSaveTrack(int? id);
        /// <summary>
        /// All the nullable arguments are passed positionally after the three required ones, and
        /// the result is a string payload.
        /// </summary>
        Task<WebApiResponse<string>> CheckTrackOptions(bool IsDefault, bool IsBridge, int RequestTypeId, int? TrackId, int? GeneralRequestTypeCode, byte? VacationCode, byte? TimePermissionCode, int? letterAuthenticationCode);
        Task<WebApiResponse<ApiCompleteTrackModel>> AddTrack(ApiCompleteTrackModel model);
        Task<WebApiResponse<ApiCompleteTrackModel>> GetTrackById(int id);
        Task<WebApiResponse<ApiCompleteTrackModel>> EditTrack(ApiCompleteTrackModel model, object key);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Net.Http;
    using global::System.Threading.Tasks;
    using global::DALTATOArchitectureBase.Paging;
    using global::Models.DALTATOWebClients;
    using global::Models.Common;
    using global::BLL.Common;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;

    // ApiWorkFlowService.TracksRequestTypesAndSettings.cs
    public partial interface IApiWorkFlowService
    {
        Task<WebApiResponse<bool>> RemoveTrack(object key);
        /// <summary>
        /// Takes the track id, a nullable max-days id, the actor as an int and a nullable client
        /// date.
        /// </summary>
        Task<WebApiResponse<CustomTrackMaxDaysAndUserTypeModel>> GetAdditionalTrack(int trackId, int? trackMaxDaysId, int actionBy, DateTime? ClientDateTime);
        /// <summary>
        /// Takes the track id as object and returns a List.
        /// </summary>
        Task<WebApiResponse<List<TrackMaxDaysModel>>> TrackMaxDays_Read(object trackId);
        Task<WebApiResponse<TrackMaxDaysModel>> AddTrackMaxdays(TrackMaxDaysModel model);
        Task<WebApiResponse<TrackMaxDaysModel>> EditTrackMaxdays(TrackMaxDaysModel model, object key);
        Task<WebApiResponse<bool>> RemoveTrackMaxDays(object key);
        Task<WebApiResponse<List<ApiTrackModel>>> GetTracksByRequestTypeisOverload(int requestTypeId, bool isOverloadBudget);
        /// <summary>
        /// Needs the request type, the budget flag and a payment type code.
        /// </summary>
        Task<WebApiResponse<ApiTrackModel>> GetTrackByRequestTypeAndFinancialPaymentTypeCode(int requestTypeId, bool isOverloadBudget, int financialPaymentTypeCode);
        Task<WebApiResponse<List<ApiTrackModel>>> GetTracks();
        Task<WebApiResponse<List<ApiTrackModel>>> GetAppraisalTracksForBonusRequest(int requestTypeId);
        Task<WebApiResponse<List<ApiTrackModel>>> GetAppraisalTracksPromotionByRequestType(int requestTypeId);
        /// <summary>
        /// Takes nullable request type and track ids and a byte isClosed.
        /// </summary>
        Task<WebApiResponse<List<LevelModel>>> GetLevelsByRequestType(int? requestTypeCode, int? trackId, byte isClosed);
        /// <summary>
        /// Takes an object track id and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> CopyTrack(object trackId);
        Task<WebApiResponse<PagingResult<ApiRequestTypeModel>>> RequestType_Read(RequestSearch searchModel);
        Task<WebApiResponse<ApiRequestTypeModel>> GetByIdWithGroups(object key);
        /// <summary>
        /// Takes an int key and returns a string.
        /// </summary>
        Task<WebApiResponse<string>> GetRequestTypeHint(int key);
        Task<WebApiResponse<ApiRequestTypeModel>> AddRequestType(ApiRequestTypeModel model);
        Task<WebApiResponse<ApiRequestTypeModel>> EditRequestType(ApiRequestTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveRequestType(object key);
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypeList();
        Task<WebApiResponse<IList<RequestTypeListModel>>> GetSmartRequestTypes();
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesWithoutAcademic(object key);
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesAcademic();
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestsSettings();
        Task<WebApiResponse<ApiRequestTypeModel>> GetRequestType(object key);
        /// <summary>
        /// Takes a List and returns an IList.
        /// </summary>
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> SaveRequestsSettings(List<ApiRequestTypeModel> model);
        Task<WebApiResponse<SendEmailSetupModel>> SendNotificationEmailSetup(object key);
        Task<WebApiResponse<SendEmailSetupModel>> SaveSendNotificationEmailSetup(SendEmailSetupModel model);
        Task<WebApiResponse<IList<SubContractGroupModel>>> GetSubContractGroups();
        Task<WebApiResponse<IList<RequestTypeGroupModel>>> GetSubContractGroupsAll();
        Task<WebApiResponse<ApiRequestTypeModel>> TestSendEmailTo(ApiRequestTypeModel model);
        /// <summary>
        /// The true defaults here and on the next line are bound from this declaration when called
        /// through the interface.
        /// </summary>
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true);
        Task<WebApiResponse<IList<ApiRequestTypeModel>>> GetRequestTypesByMasterRequest(bool isMasterRequest = true);
        Task<WebApiResponse<List<ApiRequestTypeModel>>> SaveRequestTypesClosingDate(List<ApiRequestTypeModel> models);
        /// <summary>
        /// Takes a List of int privilege codes.
        /// </summary>
        Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAcademicRequestHaveReportViewPrivilege(List<int> privilegeCodeList);
        Task<WebApiResponse<int>> GetRequestTypeRepoPrint(int requestTypeId);
        /// <summary>
        /// Both config reads take a List of nullable ints.
        /// </summary>
        Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAcademicRequestsForConfig(List<int?> requestTypeIdz);
        Task<WebApiResponse<List<ApiRequestTypeModel>>> GetAllRequestsForConfig(List<int?> requestTypeIdz);
        Task<WebApiResponse<List<ApiRequestTypeModel>>> GetRequestTypeRelateDisclaimerRequests();
        Task<WebApiResponse<IList<DocumentsTypeModel>>> GetDocumentType();
        Task<WebApiResponse<List<DocumentsTypeModel>>> GetDocumentType_Read();
        /// <summary>
        /// Takes a List and returns a single model, and EditContractConfiguration does the same.
        /// </summary>
        Task<WebApiResponse<DocumentsTypeModel>> EditDocumentType(List<DocumentsTypeModel> DocumentsTypes);
        Task<WebApiResponse<List<ContractModel>>> GetContractConfiguration_Read();
        Task<WebApiResponse<ContractModel>> EditContractConfiguration(List<ContractModel> documentsTypes);
        /// <summary>
        /// Takes an int contract code and returns a List.
        /// </summary>
        Task<WebApiResponse<List<ProjectContractModel>>> GetProjectContractByContractCode(int contractCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::DALTATO.Integration;
    using global::System.Threading.Tasks;
    using global::DALTATO.Integration.Dto;
    using global::Models.Common;
    using global::System.Collections.Generic;
    using global::Models.Base;
    using global::System;
    using global::Models.Personal;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using BasisModel = global::Models.Payroll.BasicData.BasisModel;

    // ApiWorkFlowService.EmployeeTracksAndNewHireRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Takes a List of project contracts and returns a single model.
        /// </summary>
        Task<WebApiResponse<ProjectContractModel>> SaveProjectContracts(List<ProjectContractModel> projectContractList);
        Task<WebApiResponse<PagingResult<ApiEmployeeTrackModel>>> GetEmployeeTrack_Read(SerchEmpTrackModel search);
        Task<WebApiResponse<List<ApiEmployeeTrackModel>>> GetTrackByRequestType(object requestTypeId);
        /// <summary>
        /// isOverLoadBudget defaults to false when called through the interface.
        /// </summary>
        Task<WebApiResponse<ApiTrackModel>> GetEmployeeTrack(int employeeId, int requestTypeId, bool isOverLoadBudget = false);
        Task<WebApiResponse<ApiTrackModel>> GetEmployeeTrackAndCostCenter(int employeeId, int requestTypeId);
        Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetEmployeeTrackWithCostCenterAndLevel(int employeeId, int requestTypeId);
        Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetPermissionRequestTrackByType(int requestTypeId, byte? timePermissionCode);
        Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> GetForSaveWfEmployeeTrack(int? id);
        /// <summary>
        /// Returns a List of bool, and SaveEmpTrackBySection does the same.
        /// </summary>
        Task<WebApiResponse<List<bool>>> AddWfEmployeeTrack(List<ApiEmployeeTrackModel> model);
        Task<WebApiResponse<bool>> RemoveWfEmployeeTrack(object key);
        Task<WebApiResponse<bool>> AreThereEmployeesAssignedToTracks(EmpSearchWithReqCodeLst search);
        Task<WebApiResponse<List<bool>>> SaveEmpTrackBySection(EmpSearchAndemployeeTracksLst model);
        /// <summary>
        /// Takes a nullable id and a group code.
        /// </summary>
        Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> RequestTypesDetails(int? id, int requestTypeGroupCode);
        Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> RequestTypesForSectionsDetails(int requestTypeGroupCode);
        Task<WebApiResponse<EmployeeTrackModel>> GetEmpTrackOverLoadBudget(int employeeId, int requestTypeId, bool isOverLoadBudget);
        Task<WebApiResponse<IList<KeepingTypesModel>>> GetKeepingTypeList();
        Task<WebApiResponse<List<KeepingTypesModel>>> KeepingType_Read(QuickSearchModel search);
        Task<WebApiResponse<KeepingTypesModel>> GetKeepingType(object key);
        Task<WebApiResponse<KeepingTypesModel>> AddKeepingType(KeepingTypesModel model);
        Task<WebApiResponse<KeepingTypesModel>> EditKeepingType(KeepingTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveKeepingType(object key);
        Task<WebApiResponse<PagingResult<ApiNewHireRequestModel>>> GetSearchNewHireRequest(RequestSearch searchModel);
        /// <summary>
        /// The request code is nullable here and in the next two members.
        /// </summary>
        Task<WebApiResponse<List<KeepingModel>>> GetNewHireRequestKeeping(int? newHireRequestCode);
        Task<WebApiResponse<List<NewHireRequestConditionModel>>> GetNewHirePositionCondition(string positionCode, int? newHireRequestCode);
        /// <summary>
        /// Also takes a bool isForDetail.
        /// </summary>
        Task<WebApiResponse<List<NewHireRequestFilesModel>>> GetNewHireDocumentsFiles(int? newHireRequestCode, bool isForDetail);
        Task<WebApiResponse<ApiNewHireRequestModel>> AddNewHireRequest(ApiNewHireRequestModel model);
        Task<WebApiResponse<ApiNewHireRequestModel>> EditNewHireRequest(ApiNewHireRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveNewHireRequest(object key);
        Task<WebApiResponse<NewHireRequestCustomDetailsModel>> GetNewHireRequestDetails(int id);
        Task<WebApiResponse<bool>> CancelNewHireRequest(int id);
        Task<WebApiResponse<List<ApiNewHireRequestSignatureModel>>> GetNewHireRequestSignatures(int id);
        /// <summary>
        /// Takes a nullable id and a byte location code.
        /// </summary>
        Task<WebApiResponse<NewHireRequestPrepareSaveModel>> GetNewHireRequestPrepareSave(int? id, byte locationCode);
        Task<WebApiResponse<NewHireRequestLookupsModel>> GetNewHireRequestLookups();
        /// <summary>
        /// Takes the request code first and the signature code second.
        /// </summary>
        Task<WebApiResponse<NewHireRequestCustDetailForSignModel>> GetNewHireRequestForSaveSignature(int newHireRequestCode, int newHireRequestSignatureCode);
        Task<WebApiResponse<bool>> OnboardingActuallyEmployee(int id);
        /// <summary>
        /// BasisModel resolves to Models.Payroll.BasicData.BasisModel through this block's alias.
        /// </summary>
        Task<WebApiResponse<List<BasisModel>>> BasisConfiguration_Read(BasisQuickSearchModel search);
        Task<WebApiResponse<List<BasisModel>>> EditListBandSalaryConfiguration(List<BasisModel> model);
        Task<WebApiResponse<List<BasisModel>>> GetAssignmentRequestBandSalary();
        Task<WebApiResponse<PagingResult<ApiOtherEmployeeTrackModel>>> GetOtherEmployeeTrackSearch(SerchEmpTrackModel search);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ERPWeb.Helper;
    using static ERPWeb.Helper.CommonHelper;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.WorkFlow;
    using DALTATO.Integration;
    using global::Models.DALTATOWebClients;
    using global::Models.Common;
    using global::Models.Personal;
    using global::Models.WorkFlow.ApiVacationBalanceModel;
    using DALTATOArchitectureBase.Paging;

    // ApiWorkFlowService.OtherTracksOverTimeSymphonyAndVacationRequests.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// This block does not import DALTATO.Integration.Dto, so WebApiResponse is written in
        /// full. Object is System.Object.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<CustomOtherEmpTrackGetSaveModel>> GetForSaveOtherEmployeeTrack(int? id);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<bool>>> AddWfOtherEmployeeTrack(CustomSaveOtherEmployeeTrackModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveOtherEmployeeTrack(Object key);
        /// <summary>
        /// Takes an extra otherCode, and isOverloadBudget defaults to false through the interface.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeTrackWithExtraDetailModel>> GetOtherEmployeeTrackFromOtherEmp(int employeeId, int requestTypeId, int otherCode, bool isOverloadBudget=false);
        /// <summary>
        /// The vacation code is a nullable byte.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiOtherEmployeeTrackModel>> GetVacationEmployeeTrack(int employeeId, int requestTypeId, byte? vacationCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> CheckEmployeesHaveTrack(EmployeeSearch employeeSearch);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ApiEmployeeTrackModel>>> GetAllUserTrack(int? userId);
        /// <summary>
        /// The location code is a nullable byte.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeTrackModel>> GetUserRequestTrackByLocationCode(int userId, byte? locationCode, int requestTypeId);
        Task<DALTATO.Integration.Dto.WebApiResponse<CustomUserTrackRequestGetSaveModel>> GetForSaveUserRequestTrack(int? id, int userId);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> AddUserRequestTrack(ApiEmployeeTrackModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveUserRequestTrack(Object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<SecurityGroupModel>>> GetAllSecGroups(int userId);
        /// <summary>
        /// RequestSearch is written global::Models.WorkFlow-qualified here.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ApiNewHireRequestModel>>> GetNewHireRequestSignaturesByUser(global::Models.WorkFlow.RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveNewHireRequestSignature(ApiNewHireRequestSignatureModel Model);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<ReplacementEmployeeModel>>> GetReplacementEmployeesBySections(CustomReplacementEmployeeSearchModel search);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SaveReplacementEmployee(List<ReplacementEmployeeModel> replacementEmployeeList);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<string>>> GetReplacementSections(int? employeeCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<OverTimeSymphonyQueryGridModel>>> GetSearchOverTimeSymphonyRequest(global::Models.WorkFlow.RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyQueryDetailModel>> GetOverTimeSymphonyRequestDetails(long id);
        /// <summary>
        /// The id is a nullable long.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> GetForSaveOverTimeSymphony(long? id);
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> AddOverTimeSymphonyRequest(OverTimeSymphonyRequestModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestModel>> EditOverTimeSymphonyRequest(OverTimeSymphonyRequestModel model, Object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeRequestAddingModel>> GetForAddOverTimeSymphony();
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OverTimeSymphonyRequestSignatureDetailModel>>> GetAllSigByOverTimeSymphonyRequest(long id);
        Task<DALTATO.Integration.Dto.WebApiResponse<BudgetModel>> GetBudgetDetailsBysectionCode(string sectionCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeeModel>>> CancelOverTimeSymphonyRequest(long id);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveOverTimeSymphonyRequest(Object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<double>> GetEmployeeBasicSalary(int employeeCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OverTimeSymphonyRequestSignatureGridModel>>> GetOverTimeSymphonyRequestSignaturesByUser(global::Models.WorkFlow.RequestSearch searchModel);
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonyRequestSigDetailsCustomModel>> GetDetailsOverTimeSymphonyRequestSignature(long id);
        /// <summary>
        /// Both ids are nullable ints.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<OverTimeSymphonySigGetForSaveModel>> GetForSaveOverTimeSymphonySignature(int? id, int? requestId);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveOverTimeSymphonyRequestSignature(OverTimeSymphonyRequestSignatureModel Model);
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetSearchCombinedVacationRequest(global::Models.WorkFlow.RequestSearch searchModel);
        /// <summary>
        /// Add and edit return a long payload.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<long>> AddCombinedVacationRequest(ApiCombinedVacationsRequestModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<long>> EditCombinedVacationRequest(ApiCombinedVacationsRequestModel model, object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveCombinedVacationRequest(Object key);
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiCombinedVacationsRequestModel>> GetCombinedVacationRequestDetails(long id);
        /// <summary>
        /// All four arguments have defaults bound from this declaration when called through the
        /// interface.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PrepareVacationRequestModel>> PrepareVacationRequest(long? id = null, bool showVacationTime = false, bool addEmployees = false, bool fromSig = false);
        /// <summary>
        /// Takes the employee id and the start and end dates, and returns an int.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> GetVacationDayOffAndHoliday(int employeeId, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// The year is nullable.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<VacationConsumptionDto>> GetVacationConsumption(int employeeId, int? year);
        /// <summary>
        /// Takes employee code, request date, a date range and the vacation code.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<ApiEmployeeVacationBalanceByType>> GetEmployeeVacationBalanceByType(int employeeCode, DateTime requestDate, DateTime minFromDate, DateTime maxToDate, int vacationCode);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using Models.WorkFlow;
    using Models.DALTATOWebClients;
    using Models.WorkFlow.ApiDto;
    using ERPWeb.Helper;
    using Models.Base;
    using DALTATO.Integration.Dto;
    using Models.Common;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DALTATOArchitectureBase.Paging;

    // ApiWorkFlowService.VacationRequestsTypesAndManpowerBudget.cs
    public partial interface IApiWorkFlowService
    {
        Task<WebApiResponse<EmployeeInfoAndVacationBalance>> GetEmployeeVacationBalance(int employeeCode, DateTime requestDate, DateTime minFromDate, DateTime maxToDate);
        Task<WebApiResponse<VacationBalanceModel>> GetEmployeeBalance(int employeeCode, DateTime requestDate);
        /// <summary>
        /// Takes the start date as a string, fromDateStr, not as a DateTime.
        /// </summary>
        Task<WebApiResponse<CombinedVacationMaxDaysPerMonthModel>> GetVacationToDateIfHaveMaxDaysPerMonth(int vacationTypeId, string fromDateStr);
        Task<WebApiResponse<bool>> CancelVacationRequest(long id);
        Task<WebApiResponse<bool>> CheckEmpHaveFingerprint(ApiCombinedVacationsRequestModel model);
        Task<WebApiResponse<List<ApiCombinedVacationsRequestModel>>> GetRequestSignatureByClientUser(RequestSearch searchModel);
        /// <summary>
        /// The unit number is a long here but a double in both Prepare...Signature members, so a
        /// long passed to those converts implicitly to double.
        /// </summary>
        Task<WebApiResponse<List<ApiCombinedVacationsRequestSignatureModel>>> GetCombinedVacationRequestSignaturesByBranch(long unitNumber, int branchId);
        Task<WebApiResponse<List<ApiCombinedVacationsRequestModel>>> GetClientVacationSearchHistoryRequest(RequestSearch searchModel);
        Task<WebApiResponse<PrepareVacationRequestSignatureModel>> PrepareClientVacationRequestSignature(long signID, double unitNumber, int branchId);
        /// <summary>
        /// The client save and the user save both take ApiCombinedVacationsRequestSignatureModel
        /// and return an int.
        /// </summary>
        Task<WebApiResponse<int>> SaveClientVacationRequestSignature(ApiCombinedVacationsRequestSignatureModel Model);
        Task<WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetCombinedVacationRequestSignaturesByUser(RequestSearch searchModel);
        Task<WebApiResponse<int>> SaveCombinedVacationRequestSignature(ApiCombinedVacationsRequestSignatureModel Model);
        Task<WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetVacationRequest_ReadBridge(RequestSearch searchModel);
        Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetCombinedVacationRequestHistory(RequestSearch searchModel);
        Task<WebApiResponse<PrepareVacationRequestSignatureModel>> PrepareVacationRequestSignature(long signID, double unitNumber);
        /// <summary>
        /// The manpower budget family follows the master request shape, with a ke-keyed edit.
        /// </summary>
        Task<WebApiResponse<PagingResult<ManpowerBudgetRequestOutPutGridModel>>> GetManpowerBudgetRequestSearch(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetManpowerBudgetRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddManpowerBudgetRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditManpowerBudgetRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveManpowerBudgetRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetManpowerBudgetRequestDetails(int id);
        /// <summary>
        /// Takes a section code and a nullable master request code.
        /// </summary>
        Task<WebApiResponse<List<BudgetPositionModel>>> GetPositionBudgetBySection(string sectionCode, int? masterRequestCode);
        Task<WebApiResponse<IList<VacationTypeModel>>> GetVacationTypeList();
        /// <summary>
        /// Takes the id as a byte, so an int id such as the one
        /// VacationTypeController.GetVacationTypeInfo receives needs an explicit cast.
        /// </summary>
        Task<WebApiResponse<VacationTypeModel>> GetVacationTypeInfo(byte vacationTypeId);
        Task<WebApiResponse<IList<VacationTypeModel>>> GetAllVacationTypesName();
        Task<WebApiResponse<List<VacationTypeSettingModel>>> GetSearchVacationType(QuickSearchModel searchModel);
        Task<WebApiResponse<List<VacationTypeSettingModel>>> EditVacationType(List<VacationTypeSettingModel> model);
        /// <summary>
        /// Takes a byte key.
        /// </summary>
        Task<WebApiResponse<VacationTypeSettingModel>> EditVacationTypeSingle(VacationTypeSettingModel model, byte key);
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesEffectInAppraisal();
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesNotMultiSelect();
        /// <summary>
        /// Both flags are nullable and default to null through the interface.
        /// </summary>
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesAttendance(bool? isInsideVacationPlan = null);
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypeNotClosedDisplayinMovements(bool? isInsideVacationPlan = null);
        Task<WebApiResponse<List<VacationTypeModel>>> GetAllVacationTypes();
        /// <summary>
        /// Takes three bool filters.
        /// </summary>
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypeSearch(bool notMandatory, bool requestSystem, bool showVacationTime);
        /// <summary>
        /// ResignationReasonController.ResignationReason_Read uses this call and replaces a null
        /// Response with an empty list.
        /// </summary>
        Task<WebApiResponse<IList<ResignationReasonModel>>> GetResignationReasonList();
        /// <summary>
        /// Both ResignationReasonController lookups call this. The filtered one keeps only rows
        /// with HaveDifferentTrack true.
        /// </summary>
        Task<WebApiResponse<IList<ResignationReasonModel>>> GetAllResignationReason();
        /// <summary>
        /// ResignationReasonController.Edit passes the whole grid list here and reads only
        /// IsSucceded from the reply.
        /// </summary>
        Task<WebApiResponse<List<ResignationReasonModel>>> EditResignationReason(List<ResignationReasonModel> model);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Attendance;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Api;
    using global::DALTATO.Integration.Dto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;
    using global::System.Web;

    // ApiWorkFlowService.FollowRequestsRuleFiltersAndStoreTransactions.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// Takes a section code, an employee code and two nullable dates.
        /// </summary>
        Task<WebApiResponse<List<TimeCheckInOutPureDataModel>>> GetSearchChangeInOutAttendance(string sectionCode, int employeeCode, DateTime? srchFromDate, DateTime? srchToDate);
        Task<WebApiResponse<bool>> UpdateTimeCheckInOutPureData(List<TimeCheckInOutPureDataModel> listModel);
        Task<WebApiResponse<PrepareForFingerAreaEmployeeSignatureSaveModel>> GetFingerAreaEmployeeRequest(object key);
        /// <summary>
        /// The three employee follow searches take EmployeeFollowRequestSearch and return plain
        /// Lists.
        /// </summary>
        Task<WebApiResponse<List<FollowRequestVisaOutPutGridModel>>> GetSearchEmployeeVisa(EmployeeFollowRequestSearch searchModel);
        Task<WebApiResponse<List<FollowRequestAirTicketOutPutGridModel>>> GetSearchEmployeeAirTicket(EmployeeFollowRequestSearch searchModel);
        Task<WebApiResponse<List<FollowRequestSalaryAdvanceOutPutGridModel>>> GetSearchEmployeeSalaryAdvance(EmployeeFollowRequestSearch searchModel);
        Task<WebApiResponse<PagingResult<FollowRequestOutPutGridModel>>> GetSearchFollowRequest(FollowRequestSearch searchModel);
        Task<WebApiResponse<FollowRequestModel>> GetFollowRequest(object key);
        Task<WebApiResponse<FollowRequestModel>> AddFollowRequest(FollowRequestModel model);
        Task<WebApiResponse<FollowRequestModel>> EditFollowRequest(FollowRequestModel model, object key);
        Task<WebApiResponse<bool>> RemoveFollowRequest(object key);
        /// <summary>
        /// Takes a follow request code and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> DeleteResignationRequestFromFollowRequest(int followRequestCode);
        Task<WebApiResponse<int>> AddFollowRequestVisa(FollowRequestVisaModel model);
        Task<WebApiResponse<int>> AddFollowRequestAirTicket(FollowRequestAirTicketModel model);
        Task<WebApiResponse<int>> AddFollowRequestSalaryAdvance(FollowRequestSalaryAdvanceModel model);
        /// <summary>
        /// Takes CloseFollowRequestModel and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> CloseFollowRequest(CloseFollowRequestModel model);
        Task<WebApiResponse<PrepareForSalaryAdvanceSignatureSaveModel>> GetSalaryAdvanceRequest(object key);
        Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetSalaryAdvanceRequestsSignatures(int id);
        Task<WebApiResponse<RequestTypeClosingExceptionModel>> GetRequestTypeClosingException(object key);
        Task<WebApiResponse<List<RequestTypeClosingExceptionModel>>> GetRequestTypeClosingException_Read(RequestSearch search);
        /// <summary>
        /// Takes and returns a list DTO, not a single exception.
        /// </summary>
        Task<WebApiResponse<RequestTypeClosingExceptionListModelDto>> AddRequestTypeClosingException(RequestTypeClosingExceptionListModelDto dto);
        Task<WebApiResponse<bool>> RemoveRequestTypeClosingException(object key);
        Task<WebApiResponse<IList<EmployeeRuleFilterModel>>> GetEmployeeRuleFilterDropDown();
        /// <summary>
        /// Written Models.Base-qualified because this block does not import Models.Base.
        /// </summary>
        Task<WebApiResponse<List<EmployeeRuleFilterModel>>> EmployeeRuleFilter_Read(Models.Base.QuickSearchModel search);
        Task<WebApiResponse<EmployeeRuleFilterModel>> GetEmployeeRuleFilter(object key);
        Task<WebApiResponse<EmployeeRuleFilterModel>> AddEmployeeRuleFilter(EmployeeRuleFilterModel model);
        Task<WebApiResponse<EmployeeRuleFilterModel>> EditEmployeeRuleFilter(EmployeeRuleFilterModel model, object key);
        Task<WebApiResponse<bool>> RemoveEmployeeRuleFilter(object key);
        /// <summary>
        /// Ten positional filters, most of them nullable. notActiveEmpsCheckBox is a plain bool and
        /// must always be passed.
        /// </summary>
        Task<WebApiResponse<List<ChangeRequestsSignaturesModel>>> GetRequestSignatures(int? srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate);
        /// <summary>
        /// Takes the list, the request type code, the delegated user, the changer and the change
        /// date.
        /// </summary>
        Task<WebApiResponse<int>> SaveRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate);
        Task<WebApiResponse<int>> RefuseResignedEmpRequests(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int requestTypeCode);
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetStoreTransactionRequestSearch(RequestSearch search);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestById(int id);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestDetails(int id);
        /// <summary>
        /// Add and edit here take ApiMasterRequestsModel and return an int.
        /// </summary>
        Task<WebApiResponse<int>> AddStoreTransactionRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<int>> EditStoreTransactionRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<int>> DeleteStoreTransactionRequest(int id);
        Task<WebApiResponse<List<MasterRequestsSignatureModel>>> GetStoreTransactionRequestsSignatures(int id);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStoreTransactionRequestWithOutSigById(int id);
        Task<WebApiResponse<int>> CloseStoreTransactionRequest(int MasterRequestCode);
        /// <summary>
        /// Takes a signature model together with a List of detail rows.
        /// </summary>
        Task<WebApiResponse<int>> SaveStoreUserSignature(ApiMasterRequestsSignatureModel signatureModel, List<StoreTransactionRequestsDetailsModel> detailsModel);
        Task<WebApiResponse<IList<OnboardingChecklistTypeListModel>>> GetOnboardingChecklistTypeList();
        Task<WebApiResponse<List<OnboardingChecklistTypeGridModel>>> OnboardingChecklistType_Read(Models.Base.QuickSearchModel search);
        Task<WebApiResponse<OnboardingChecklistTypeModel>> GetOnboardingChecklistType(object key);
        Task<WebApiResponse<OnboardingChecklistTypeModel>> AddOnboardingChecklistType(OnboardingChecklistTypeModel model);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::Models.Base;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::System.Threading.Tasks;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System.Collections.Generic;
    using global::System;
    using global::Models.Payroll;
    using global::Models.Personal;
    using global::Models.Attendance;
    using global::Models.AdminComm;
    using global::Models.Attendance.ApiDto;
    using global::Models.DALTATOWebClients;
    using global::ERPWeb.Helper;

    // ApiWorkFlowService.OnboardingUserTypesFingerAreasAndRehire.cs
    public partial interface IApiWorkFlowService
    {
        Task<WebApiResponse<OnboardingChecklistTypeModel>> EditOnboardingChecklistType(OnboardingChecklistTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveOnboardingChecklistType(object key);
        Task<WebApiResponse<PagingResult<NewHireOnboardingChecklistGridModel>>> NewHireOnboardingChecklist_Read(QuickSearchModel search);
        Task<WebApiResponse<NewHireOnboardingChecklistModel>> GetNewHireOnboardingChecklist(object key);
        Task<WebApiResponse<NewHireOnboardingChecklistModel>> EditNewHireOnboardingChecklist(NewHireOnboardingChecklistModel model, object key);
        Task<WebApiResponse<List<NewHireOnboardingChecksModel>>> GetChecklistByNewHireRequestCode(int newHireRequestCode);
        /// <summary>
        /// GetAllUserTypeLst and GetAllUserType both return a List of ApiUserTypeModel.
        /// </summary>
        Task<WebApiResponse<List<ApiUserTypeModel>>> GetAllUserTypeLst();
        Task<WebApiResponse<List<ApiUserTypeModel>>> GetAllUserType();
        Task<WebApiResponse<ApiUserTypeModel>> GetUserTypeById(int id);
        Task<WebApiResponse<int>> AddUserType(ApiUserTypeModel model);
        Task<WebApiResponse<int>> EditUserType(ApiUserTypeModel model);
        Task<WebApiResponse<int>> DeleteUserType(int id);
        Task<WebApiResponse<List<UserTypeDisclaimerConditionModel>>> UserTypeDisclaimerCondition_Read(int userTypeCode);
        /// <summary>
        /// Takes a user type code and an int array of selected ids.
        /// </summary>
        Task<WebApiResponse<int>> SaveUserTypeDisclaimerCondition(int userTypeCode, int[] selectedIds);
        /// <summary>
        /// Both filters are nullable.
        /// </summary>
        Task<WebApiResponse<List<UserTrackNotificationModel>>> GetUsersTrackNotification(int? userId, int? requestTypeId);
        Task<WebApiResponse<int>> SaveUserTrackNotification(List<UserTrackNotificationModel> lstUserTrackNotificationModel);
        Task<WebApiResponse<List<FingerAreaModel>>> GetAllFingerArea(FingerAreaProjectsSerchModel model);
        Task<WebApiResponse<FingerAreaModel>> GetFingerAreaById(int id);
        Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesIdZInAreaByFingerAreaId(int id);
        Task<WebApiResponse<int>> AddFingerArea(FingerAreaModel model);
        Task<WebApiResponse<int>> EditFingerArea(FingerAreaModel model);
        Task<WebApiResponse<int>> DeleteFingerArea(int id);
        Task<WebApiResponse<List<FingerAreaModel>>> GetAllActiveAreaWithCode();
        Task<WebApiResponse<List<FingerAreaCodeAndShortNameModel>>> GetAllActiveAreaForLists();
        Task<WebApiResponse<List<EmployeeModel>>> GetEmployeesFilteres(EmployeeSearchModel employeeSearch);
        Task<WebApiResponse<List<EmployeeFingerAreaModel>>> GetEmployeesFilteresForEdit(EmployeeSearchModel employeeSearch);
        /// <summary>
        /// The save takes FingerAreaEmployeeModel, while the edit on the next line takes
        /// FingerAreaEmployeesPostModel.
        /// </summary>
        Task<WebApiResponse<int>> SaveFingerAreaForEmployeeLst(List<FingerAreaEmployeeModel> fingerAreaEmployeeLst);
        Task<WebApiResponse<int>> EditFingerAreaForEmployeeLst(List<FingerAreaEmployeesPostModel> fingerAreaEmployeeLst);
        Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetAllFingerAreaProject();
        Task<WebApiResponse<FingerAreaProjectsModel>> GetFingerAreaProject(int id);
        /// <summary>
        /// Answers with a bool for the given unit model.
        /// </summary>
        Task<WebApiResponse<bool>> IsFingerAreaUnitsCodeExist(FingerAreaUnitModel model);
        Task<WebApiResponse<int>> AddFingerAreaList(List<FingerAreaModel> model);
        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> GetLastSerialNo();
        Task<WebApiResponse<List<FingerAreaRegionModel>>> GetAllFingerAreaRegionSearch(FingerAreaProjectsSerchModel model);
        Task<WebApiResponse<FingerAreaRegionModel>> GetFingerAreaRegionById(int id);
        Task<WebApiResponse<int>> AddFingerAreaRegion(FingerAreaRegionModel model);
        Task<WebApiResponse<int>> EditFingerAreaRegion(FingerAreaRegionModel model);
        Task<WebApiResponse<int>> DeleteFingerAreaRegion(int id);
        Task<WebApiResponse<List<FingerAreaUnitModel>>> GetAllFingerAreaUnitByProjectCode(int fingerAreaProjectCode);
        Task<WebApiResponse<int>> AddFingerAreaUnit(FingerAreaUnitModel model);
        Task<WebApiResponse<int>> EditFingerAreaUnit(FingerAreaUnitModel model);
        Task<WebApiResponse<int>> DeleteFingerAreaUnit(int id);
        /// <summary>
        /// The rehire family uses int returns for add and edit and an object key for remove.
        /// </summary>
        Task<WebApiResponse<PagingResult<RehireEmployeeRequestOutPutGridModel>>> GetRehireEmployeeRequestSearch(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetRehireEmployeeRequestById(int id);
        Task<WebApiResponse<int>> AddRehireEmployeeRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<int>> EditRehireEmployeeRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<bool>> RemoveRehireEmployeeRequest(object key);
        Task<WebApiResponse<EmployeeRehireRequestModel>> GetEmployeeInfoForRehireRequest(int employeeCode);
        /// <summary>
        /// Takes the signature id first and the request id second.
        /// </summary>
        Task<WebApiResponse<RehireEmployeeRequestCustomDetailsSignModel>> GetRehireEmployeeRequestDetailsForSign(int signId, int requestId);
        Task<WebApiResponse<RehireEmployeeRequestDetailsModel>> GetRehireEmployeeRequestDetails(int id);
        Task<WebApiResponse<PagingResult<SyncLogExceptionModel>>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel searchModel);
        Task<WebApiResponse<PagingResult<EmploymentStatusTypesModel>>> GetEmploymentStatusTypesSearch(QuickSearchModel searchModel);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::ERPWeb.Helper;
    using global::Models.Base;
    using global::Models.Common;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading.Tasks;

    // ApiWorkFlowService.TasksCountriesTrainingHealthAndHelpdesk.cs
    public partial interface IApiWorkFlowService
    {
        /// <summary>
        /// The employment status type members use int ids and int results.
        /// </summary>
        Task<WebApiResponse<EmploymentStatusTypesSaveModel>> GetEmploymentStatusTypesById(int id);
        Task<WebApiResponse<int>> AddEmploymentStatusTypes(EmploymentStatusTypesSaveModel model);
        Task<WebApiResponse<int>> EditEmploymentStatusTypes(EmploymentStatusTypesSaveModel model);
        Task<WebApiResponse<int>> DeleteEmploymentStatusTypes(int id);
        Task<WebApiResponse<List<EmploymentStatusTypesSaveModel>>> GetAllEmploymentStatusTypes();
        Task<WebApiResponse<PagingResult<CategoryTaskModel>>> GetCategoryTaskSearch(QuickSearchModel searchModel);
        Task<WebApiResponse<CategoryTaskModel>> GetCategoryTaskById(int id);
        Task<WebApiResponse<int>> AddCategoryTask(CategoryTaskModel model);
        Task<WebApiResponse<int>> EditCategoryTask(CategoryTaskModel model);
        Task<WebApiResponse<int>> DeleteCategoryTask(int id);
        Task<WebApiResponse<List<CategoryTaskModel>>> GetAllCategoryTask();
        /// <summary>
        /// Takes an employee code and a date range.
        /// </summary>
        Task<WebApiResponse<List<CategoryTaskModel>>> GetCategoryTaskForProfile(int employeeCode, DateTime dtTaskFromDate, DateTime dtTaskToDate);
        Task<WebApiResponse<PagingResult<TaskModel>>> GetTaskSearch(TaskSearchModel searchModel);
        Task<WebApiResponse<TaskModel>> GetTaskById(int id);
        Task<WebApiResponse<int>> AddTask(TaskModel model);
        Task<WebApiResponse<int>> EditTask(TaskModel model);
        Task<WebApiResponse<int>> DeleteTask(int id);
        /// <summary>
        /// Takes the date range first, then the employee code, a nullable category and a byte
        /// sortType.
        /// </summary>
        Task<WebApiResponse<List<TaskModel>>> GetEmployeeTask(DateTime dtTaskFromDate, DateTime dtTaskToDate, int employeeCode, int? categoryTaskCode, byte sortType);
        /// <summary>
        /// PagingResult is written fully qualified here even though this block imports its
        /// namespace.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ClientCountryModel>>> GetClientCountrySearch(QuickSearchModel searchModel);
        Task<WebApiResponse<IList<ClientCountryModel>>> GetAllListClientCountry();
        Task<WebApiResponse<List<CountryConfigrationKeyModel>>> GetCountryConfigrationKeys();
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CountryConfigrationModel>>> GetCountryConfigrationSearch(QuickSearchModel searchModel);
        Task<WebApiResponse<IList<CountryConfigrationModel>>> GetAllCountryConfigration();
        Task<WebApiResponse<CountryConfigrationModel>> GetCountryConfigration(object key);
        Task<WebApiResponse<bool>> AddCountryConfigration(CountryConfigrationModel model);
        Task<WebApiResponse<bool>> EditCountryConfigration(CountryConfigrationModel model, object key);
        Task<WebApiResponse<bool>> RemoveCountryConfigration(object key);
        /// <summary>
        /// The training course family follows the master request shape, with a ke-keyed edit.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<TrainingCourseRequestGridModel>>> GetSearchTrainingCourseRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTrainingCourseRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddTrainingCourseRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditTrainingCourseRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveTrainingCourseRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetTrainingCourseRequestDetails(int id);
        /// <summary>
        /// The employee code is nullable.
        /// </summary>
        Task<WebApiResponse<List<CourseListModel>>> GetCourses(int? employeeCode);
        /// <summary>
        /// The health certificate family repeats the master request members.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<HealthCertificateRequestGridModel>>> GetSearchHealthCertificateRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetHealthCertificateRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddHealthCertificateRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditHealthCertificateRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveHealthCertificateRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetHealthCertificateRequestDetails(int id);
        Task<WebApiResponse<List<HealthCertificateRequestSaveGridViewModel>>> GetHealthCardEmployees_Read(HealthCardEmployeesSerachModel searchModel);
        /// <summary>
        /// Takes an int type code and returns a List of EmployeeLookupModel.
        /// </summary>
        Task<WebApiResponse<List<EmployeeLookupModel>>> GethealthCertificateEmployeesByUserPosition(int healthCertificateTypeCode);
        /// <summary>
        /// The helpdesk family repeats the master request members and adds GetHelpdesk by int id.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<HelpdeskRequestGridModel>>> GetSearchHelpdeskRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetHelpdeskRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddHelpdeskRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditHelpdeskRequest(ApiMasterRequestsModel model, object ke);
        Task<WebApiResponse<bool>> RemoveHelpdeskRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetHelpdeskRequestDetails(int id);
        Task<WebApiResponse<HelpdeskRequestModel>> GetHelpdesk(int id);
    }
}

namespace ERPWeb.Areas.WorkFlow
{
    using global::ERPWeb.Helper;
    using global::Models.Base;
    using global::Models.DALTATOWebClients;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using global::DALTATOArchitectureBase.Paging;
    using global::DALTATO.Integration;
    using global::DALTATO.Integration.Dto;
    using global::System.Runtime.CompilerServices;
    using global::System.Threading.Tasks;
    using global::System.Collections.Generic;
    using global::System;
    using global::System.ComponentModel.Design;
    using global::System.Net.Http;

    // ApiWorkFlowService.HealthTypesTrackerPasswordsAndLogFiles.cs
    public partial interface IApiWorkFlowService
    {
        Task<WebApiResponse<List<LookUpModel>>> GetHelpdeskTypes();
        /// <summary>
        /// Takes an int id and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> CreateWorkItem(int id);
        Task<WebApiResponse<List<Models.Personal.PositionModel>>> GetPositionsHealthCertificate();
        Task<WebApiResponse<IList<HealthCertificateTypeListModel>>> GetHealthCertificateTypeList();
        Task<WebApiResponse<PagingResult<HealthCertificateTypeModel>>> HealthCertificateType_Read(QuickSearchModel search);
        Task<WebApiResponse<HealthCertificateTypeModel>> GetHealthCertificateType(object key);
        Task<WebApiResponse<HealthCertificateTypeModel>> AddHealthCertificateType(HealthCertificateTypeModel model);
        Task<WebApiResponse<HealthCertificateTypeModel>> EditHealthCertificateType(HealthCertificateTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveHealthCertificateType(object key);
        /// <summary>
        /// Takes RequestTrackerSearchModel and returns a PagingResult.
        /// </summary>
        Task<WebApiResponse<PagingResult<RequestTrackerOutPutGridModel>>> GetRequestTrackerByUser(RequestTrackerSearchModel searchModel);
        /// <summary>
        /// Takes and returns RequestTrackerUpdateListModel.
        /// </summary>
        Task<WebApiResponse<RequestTrackerUpdateListModel>> EditRequestTracker(RequestTrackerUpdateListModel model);
        Task<WebApiResponse<List<LookupModel>>> GetFollowStatusRequestTracker();
        Task<WebApiResponse<PagingResult<BlockedPasswordsModel>>> GetBlockedPasswordsSearch(QuickSearchModel searchModel);
        Task<WebApiResponse<BlockedPasswordsModel>> GetBlockedPasswordsById(int id);
        Task<WebApiResponse<int>> AddBlockedPasswords(BlockedPasswordsModel model);
        Task<WebApiResponse<int>> EditBlockedPasswords(BlockedPasswordsModel model);
        Task<WebApiResponse<int>> DeleteBlockedPasswords(int id);
        /// <summary>
        /// Takes the password string and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> CheckIsPasswordContainsBlockedWord(string password);
        Task<WebApiResponse<PagingResult<LogExceptionFileGridModel>>> GetLogExceptionFileSearch(LogExceptionFileSearcModel searchModel);
        Task<WebApiResponse<LogExceptionFileDetailModel>> GetLogExceptionFileDetailById(int id);
        /// <summary>
        /// The parameter named id is a List of ints.
        /// </summary>
        Task<WebApiResponse<int>> SyncLogExceptionFile(List<int> id);
        Task<WebApiResponse<int>> DeleteLogExceptionFile(int id);
    }
}
