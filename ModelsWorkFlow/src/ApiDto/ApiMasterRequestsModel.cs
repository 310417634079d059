/*
 * Carries a master request between the work flow API and its screens: the common request fields
 * (creator, employee, track, request type, Gregorian and Hijri dates, approval state), its
 * attached files and signature steps, and a property for each kind of detail data a request can
 * carry. CreateFactory builds a new request for a user, SetFactoryBeforeEdit stamps a loaded
 * request with its editor and resolves the track name in the user's language, and
 * CreateFactoryForCancelRequest turns a loaded request into a Return request pointing back to it.
 * Each method writes only the fields it names, so every other loaded value stays as it was.
 */
using System;
using System.Collections.Generic;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow.Enums;

namespace Models.WorkFlow.ApiDto
{
    public class ApiMasterRequestsModel
    {
        public bool CantEdit { get; set; }
        public string CostCenter { get; set; }
        public ConslidatedPurchasesRequestModel ConslidatedPurchasesRequest { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int DepartmentApproval { get; set; }
        public bool DisplayFromSig { get; set; }
        /// <summary>
        /// Nullable: CreateFactory copies whatever employee code it is given, including null for a
        /// request not tied to an employee.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public string EmployeeCodes { get; set; }
        public string FileName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int? LocationCode { get; set; }
        /// <summary>
        /// Holds a MasterRequestMainType value as an int; CreateFactory sets Add and the cancel
        /// factory sets Return.
        /// </summary>
        public int MainType { get; set; }
        /// <summary>
        /// The cancel factory clears it, so the code of the request being cancelled moves to
        /// CancelRequestNumber and is no longer held here.
        /// </summary>
        public int? MasterRequestCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        /// <summary>
        /// Nullable; the cancel factory sets it to false on the new Return request, while
        /// CreateFactory leaves it null.
        /// </summary>
        public bool? Canceled { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public string Notes { get; set; }
        public bool ProvideWorkflowAtAnyTime { get; set; }
        /// <summary>
        /// CreateFactory sets it equal to the creation date; the cancel factory leaves it as
        /// loaded.
        /// </summary>
        public DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int RequestTypeCode { get; set; }
        public double TimeSheetAmount { get; set; }
        public short TimeSheetCalculatedByCode { get; set; }
        public double TimeSheetTotalAmount { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        /// <summary>
        /// CreateFactory starts it as an empty list, so files can be added to a new request without
        /// a null check; the other methods leave whatever was loaded.
        /// </summary>
        public List<ApiMasterRequestsFileModel> WfMasterRequestsFiles { get; set; }
        /// <summary>
        /// Of this same type, so a request can hold another request nested inside it.
        /// </summary>
        public ApiMasterRequestsModel ParentRequestNavigation { get; set; }
        /// <summary>
        /// Read by SetFactoryBeforeEdit to refresh TrackCode and TrackName; when it is null those
        /// two keep their loaded values.
        /// </summary>
        public ApiTrackModel TrackCodeNavigation { get; set; }
        public RequestTypeModel RequestTypeCodeNavigation { get; set; }
        public SecurityUserModel CreatedByNavigation { get; set; }
        public EmployeeModel EmployeeInfo { get; set; }
        public EmployeeModel EmployeeCodeNavigation { get; set; }
        public List<ApiMasterRequestsSignatureModel> WfMasterRequestsSignatures { get; set; }
        public List<MasterRequestsSignatureFileModel> MasterRequestsSignatureFiles { get; set; }
        /// <summary>
        /// Each property from here on holds detail data of one kind of request, alongside lists of
        /// related items such as MonthlyEffectTypeList, BonusTypeList, ContractList and
        /// ResidencyFees.
        /// </summary>
        public MonthlyEffectsRequestModel MonthlyEffectsRequestNavigations { get; set; }
        public EmployeeDelegationRequestModel EmployeeDelegationRequestNavigations { get; set; }
        public List<MonthlyEffectTypeApiModel> MonthlyEffectTypeList { get; set; }
        public BonusRequestModel BonusesRequestNavigations { get; set; }
        public List<BonusTypeModel> BonusTypeList { get; set; }
        public GeneralsRequestModel GeneralsRequestNavigations { get; set; }
        public TaskForceRequestModel TaskForceRequestNavigations { get; set; }
        public NewSectionDepartRequestModel NewSectionDepartRequest { get; set; }
        public ScholarshipRequestModel ScholarshipRequest { get; set; }
        public RenewContractRequestModel RenewContractRequestNavigations { get; set; }
        public List<ContractModel> ContractList { get; set; }
        public StoreTransactionRequestsModel StoreTransactionRequestNavigations { get; set; }
        public VehiclesRequestModel VehiclesRequestNavigations { get; set; }
        public PurchasesRequestModel PurchasesRequest { get; set; }
        public RehireEmployeeRequestModel WF_RehireEmployeeRequestNavigation { get; set; }
        public NewJobRequestModel NewJobRequestNavigations { get; set; }
        public ReimbursementRequestModel ReimbursementRequest { get; set; }
        public FinancialPaymentRequestModel FinancialPaymentRequestNavigations { get; set; }
        public HelpdeskRequestModel HelpdeskRequestNavigation { get; set; }
        public SocialCareRequestModel SocialCareRequestNavigations { get; set; }
        public TransferRequestModel TransferRequestNavigations { get; set; }
        public TrainingCourseRequestModel TrainingCourseRequestNavigation { get; set; }
        public ApiResidenceRequestViewModel ResidenceRequestNavigations { get; set; }
        public List<TypeResidencyFeesModel> ResidencyFees { get; set; }
        public TimeSheetRequestDetailModel TimeSheetRequestDetail { get; set; }
        public AssignmentRequestModel AssignmentRequestNavigations { get; set; }
        public BackToWorkRequestModel BackToWorkRequest { get; set; }
        public ChangeSectionDepartRequestModel ChangeSectionDepartRequest { get; set; }
        public FinancialPaymentHrRequestModel FinancialPaymentHrRequestNavigations { get; set; }
        /// <summary>
        /// The academic records use types from the AcademicDto namespace, one property per record
        /// kind.
        /// </summary>
        public AcademicDto.AcademicAwardModel AcademicAward { get; set; }
        public AcademicDto.AcademicPublicationModel AcademicPublication { get; set; }
        public AcademicDto.AcademicCommitteeModel AcademicCommittee { get; set; }
        public AcademicDto.AcademicSponserModel AcademicSponser { get; set; }
        public AcademicDto.AcademicPgSupervisionModel AcademicPgsupervision { get; set; }
        public AcademicDto.AcademicResearchProfileModel AcademicResearchProfile { get; set; }
        public AcademicDto.AcademicScientificActivityModel AcademicScientificActivity { get; set; }
        public AcademicDto.AcademicProfessionalDevelopmentCommunityServiceModel AcademicProfessionalDevelopmentCommunityService { get; set; }
        public AcademicDto.AcademicStructInstCapBuildExpansionModel AcademicStructInstCapBuildExpansion { get; set; }
        public AcademicDto.AcademicCoExtraCurricularActivityModel AcademicCoExtraCurricularActivity { get; set; }
        public HireCandidateRequestModel WF_HireCandidateRequest { get; set; }
        public ManpowerBudgetRequestModel WF_ManpowerBudgetRequestNavigations { get; set; }
        public HealthCertificateRequestModel HealthCertificateRequestNavigations { get; set; }
        /// <summary>
        /// A list, unlike most detail properties here, so one request can carry several target
        /// rows.
        /// </summary>
        public List<TargetRequestModel> TargetRequestNavigations { get; set; }
        public IntroductionLetterRequestModel IntroductionLetterRequest { get; set; }
        public MedicalInquiryRequestModel MedicalInquiryRequest { get; set; }
        public MedicalInsuranceRegisterRequestModel MedicalInsuranceRequest { get; set; }
        public JobOfferRequestModel JobOfferRequest { get; set; }

        /// <summary>
        /// A new request of the user (and employee) for the given client date: pending, created now.
        /// </summary>
        public static ApiMasterRequestsModel CreateFactory(int userCode, int? employeeCode, DateTime clientDateTime, string clientHijriDate)
        {
            // MasterRequestCode, TrackCode and RequestTypeCode stay at their defaults (null and 0)
            // for the caller to fill. For example, CreateFactory(7, null, d, h) gives CreatedBy 7,
            // EmployeeCode null, CreationDate and RequestDate d, and both Hijri texts h.
            return new ApiMasterRequestsModel
            {
                CreatedBy = userCode,
                EmployeeCode = employeeCode,
                CreationDate = clientDateTime,
                CreationDateHijri = clientHijriDate,
                RequestDate = clientDateTime,
                RequestDateHijri = clientHijriDate,
                MainType = (int)MasterRequestMainType.Add,
                WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel>()
            };
        }

        /// <summary>
        /// Stamps the stored request with who edits it and when, before it is shown for editing;
        /// the track name is taken in the user's language.
        /// </summary>
        public void SetFactoryBeforeEdit(int userCode, DateTime clientDateTime, string clientHijriDate, Languages language)
        {
            // Only the modification fields change; CreatedBy and CreationDate keep the values
            // loaded from the stored request.
            ModifiedBy = userCode;
            ModificationDate = clientDateTime;
            ModificationDateHijri = clientHijriDate;
            if (TrackCodeNavigation != null)
            {
                // A track without TrackId keeps the existing code: TrackId null with TrackCode 12
                // leaves 12, while TrackId 5 gives 5.
                TrackCode = TrackCodeNavigation.TrackId ?? TrackCode;
                // Arabic gets TrackName and every other language gets TrackNameEn; a null name on
                // the track is copied as it is.
                TrackName = language == Languages.Arabic ? TrackCodeNavigation.TrackName : TrackCodeNavigation.TrackNameEn;
            }
        }

        /// <summary>
        /// Makes this model the request that cancels (returns) request <paramref name="requestId"/>:
        /// a new request of main type Return pointing back to it through CancelRequestNumber.
        /// </summary>
        public void CreateFactoryForCancelRequest(int requestId, int userCode, DateTime clientDateTime, string clientHijriDate)
        {
            CancelRequestNumber = requestId;
            MasterRequestCode = null;
            MainType = (int)MasterRequestMainType.Return;
            // Marks the Return request itself as not cancelled; this method does not touch the
            // request it points to.
            Canceled = false;
            // Only the creation fields are reset; RequestDate, ModifiedBy and every detail
            // property keep what was loaded from the cancelled request.
            CreatedBy = userCode;
            CreationDate = clientDateTime;
            CreationDateHijri = clientHijriDate;
        }
    }
}
