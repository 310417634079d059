/*
 * Holds the relative route strings that the WFAcademic area combines with a base address to reach
 * its web API. Most routes belong to request groups, each with a bare controller segment and
 * "Controller/Action" routes for search, details, by-type search and fetch without signatures.
 * Single-segment lookup names come first and last, and routes for signatures and cancelling sit
 * under MasterRequestsSignatures. Because every member is a const string, its value is compiled
 * into each caller, so renaming a route means rebuilding every assembly that uses it.
 */
namespace ERPWeb.Areas.WFAcademic
{

    /// <summary>
    /// Static with only constants, so it is never instantiated and holds no state.
    /// </summary>
    public static class ApiEndPoints
    {
        /// <summary>
        /// These three routes sit under the WfCommon segment, not under an Academic controller.
        /// </summary>
        public const string GetAcademicTrackType = "WfCommon/GetAcademicTrackType"; 
        public const string GetSubContractGroupForEmployee = "WfCommon/GetSubContractGroupForEmployee";
        public const string GetAssignmentForEmployee = "WfCommon/GetAssignmentForEmployee";        
        /// <summary>
        /// From here through AcademicScopusCategory, each route is one segment with no action part.
        /// Each value equals its constant name except the two ProfDevComm entries below.
        /// </summary>
        public const string AcademicResearchProfileType = "AcademicResearchProfileType";
        public const string AcademicAgencyNature = "AcademicAgencyNature";
        public const string AcademicAgencyType = "AcademicAgencyType";
        public const string AcademicAwardType = "AcademicAwardType";
        public const string AcademicBeneficiaryType = "AcademicBeneficiaryType";
        public const string AcademicScientificActivityType = "AcademicScientificActivityType";
        public const string AcademicSemester = "AcademicSemester";
        public const string AcademicSponserRole = "AcademicSponserRole";
        public const string AcademicSubmissionStatus = "AcademicSubmissionStatus";
        public const string AcademicThesisType = "AcademicThesisType";
        public const string AcademicRelevanceType = "AcademicRelevanceType";
        public const string AcademicPartener = "AcademicPartener";
        public const string AcademicCoExtraCurricularLocation = "AcademicCoExtraCurricularLocation";
        public const string AcademicCommitteeAuthorization = "AcademicCommitteeAuthorization";
        public const string AcademicCommitteeCategory = "AcademicCommitteeCategory";
        public const string AcademicCommitteeLevel = "AcademicCommitteeLevel";
        public const string AcademicCommitteeRole = "AcademicCommitteeRole";
        public const string AcademicCommitteeType = "AcademicCommitteeType";
        public const string AcademicCourseLevel = "AcademicCourseLevel";
        public const string AcademicCurricularActivityType = "AcademicCurricularActivityType";
        public const string AcademicCurricularActivityCategory = "AcademicCurricularActivityCategory";
        public const string AcademicFundStatus = "AcademicFundStatus";
        public const string AcademicInstitute = "AcademicInstitute";
        public const string AcademicLogistic = "AcademicLogistic";
        public const string AcademicSchoolTitleType = "AcademicSchoolTitleType";
        public const string AcademicProgramTitleType = "AcademicProgramTitleType";
        public const string AcademicNURole = "AcademicNURole";
        public const string AcademicOutcomeType = "AcademicOutcomeType";
        public const string AcademicPublicationStatus = "AcademicPublicationStatus";
        public const string AcademicPublicationType = "AcademicPublicationType";
        public const string AcademicRecurrenceType = "AcademicRecurrenceType";
        public const string AcademicPGSupervisionStatus = "AcademicPGSupervisionStatus";
        /// <summary>
        /// The name abbreviates "CommService" but the value spells out "CommunityService", so
        /// searching the code by route text will not find this constant by name.
        /// </summary>
        public const string AcademicProfDevCommServiceStatus = "AcademicProfDevCommunityServiceStatus";
        public const string AcademicProfDevCommServiceType = "AcademicProfDevCommunityServiceType";
        public const string AcademicProjectType = "AcademicProjectType";
        public const string AcademicOnCampusLocation = "AcademicOnCampusLocation";
        public const string AcademicScopusCategory = "AcademicScopusCategory";

        /// <summary>
        /// The constant drops the "Request" suffix that its value carries. The same holds for
        /// AcademicPublication, AcademicScientificActivity and the other bare group constants that
        /// follow.
        /// </summary>
        public const string AcademicResearchProfile = "AcademicResearchProfileRequest";
        /// <summary>
        /// Routes in this group share the AcademicResearchProfileRequest segment held by
        /// AcademicResearchProfile. Changing that controller segment means editing each of these
        /// strings, since none is built from the constant.
        /// </summary>
        public const string GetResearchProfileByEmpCodeAndType = "AcademicResearchProfileRequest/GetResearchProfileByEmpCodeAndType";
        public const string SearchResearchProfileRequestByType = "AcademicResearchProfileRequest/SearchResearchProfileRequestByType";
        public const string SearchAcademicResearchProfile = "AcademicResearchProfileRequest/SearchAcademicResearchProfileRequest";
        public const string AcademicResearchProfileGetDetails = "AcademicResearchProfileRequest/GetDetails";
        /// <summary>
        /// Signature routes use their own MasterRequestsSignatures segment rather than the segment
        /// of any one request type.
        /// </summary>
        public const string GetMasterRequestsSignatures = "MasterRequestsSignatures/GetMasterRequestsSignatures";
        public const string GetRequestSignaturesByUser = "MasterRequestsSignatures/GetRequestSignaturesByUser";
        /// <summary>
        /// Unlike its siblings in later groups, this name carries no entity word, yet its value
        /// belongs to the research profile controller.
        /// </summary>
        public const string GetWithOutSigById = "AcademicResearchProfileRequest/GetWithOutSigById";

        //publication statistics
        public const string GetPublicationsStatistics = "AcademicPublicationRequest/GetPublicationsStatistics";

        /// <summary>
        /// Cancelling and saving a signature also go through MasterRequestsSignatures, alongside
        /// the two signature reads above.
        /// </summary>
        public const string CancelRequest = "MasterRequestsSignatures/CancelRequest";
        public const string SaveSignature = "MasterRequestsSignatures/SaveSignature";

        /// <summary>
        /// The publication group repeats the research profile pattern: a bare segment, then search,
        /// by-type search, details and WithOutSigById routes.
        /// </summary>
        public const string AcademicPublication = "AcademicPublicationRequest";
        public const string SearchAcademicPublication = "AcademicPublicationRequest/SearchAcademicPublicationRequest";
        public const string SearchAcademicPublicationRequestByType = "AcademicPublicationRequest/SearchAcademicPublicationRequestByType";
        public const string AcademicPublicationGetDetails = "AcademicPublicationRequest/GetDetails";
        public const string GetPublicationWithOutSigById = "AcademicPublicationRequest/GetWithOutSigById";

        /// <summary>
        /// Each group from here on follows the same layout, though the order of its routes varies
        /// from group to group.
        /// </summary>
        public const string AcademicScientificActivity = "AcademicScientificActivityRequest";
        public const string SearchAcademicScientificActivity = "AcademicScientificActivityRequest/SearchAcademicScientificActivityRequest";
        public const string AcademicScientificActivityGetDetails = "AcademicScientificActivityRequest/GetDetails";
        /// <summary>
        /// The name ends in ForProfile but the value ends in RequestByType. The ForProfile
        /// constants of the committee, community service, award, sponser, co-curricular,
        /// supervision and expansion groups follow the same mismatch.
        /// </summary>
        public const string SearchScientificActivityRequestForProfile = "AcademicScientificActivityRequest/SearchScientificActivityRequestByType";
        public const string GetScientificActivityWithOutSigById = "AcademicScientificActivityRequest/GetWithOutSigById";

        /// <summary>
        /// The committee group puts its WithOutSigById route before its by-type search.
        /// </summary>
        public const string AcademicCommittee = "AcademicCommitteeRequest";
        public const string SearchAcademicCommittee = "AcademicCommitteeRequest/SearchAcademicCommitteeRequest";
        public const string AcademicCommitteeGetDetails = "AcademicCommitteeRequest/GetDetails";
        public const string GetCommitteeWithOutSigById = "AcademicCommitteeRequest/GetWithOutSigById";
        /// <summary>
        /// This ForProfile name also starts with "Get", though its value is a search action.
        /// </summary>
        public const string GetSearchCommitteeRequestForProfile = "AcademicCommitteeRequest/SearchCommitteeRequestByType";

        /// <summary>
        /// These values spell out "CommunityService" in full, matching the two lookup values above
        /// rather than their abbreviated names.
        /// </summary>
        public const string AcademicProfDevCommunityService = "AcademicProfDevCommunityServiceRequest";
        public const string SearchAcademicProfDevCommunityService = "AcademicProfDevCommunityServiceRequest/SearchAcademicProfDevCommunityServiceRequest";
        public const string AcademicProfDevCommunityServiceGetDetails = "AcademicProfDevCommunityServiceRequest/GetDetails";
        public const string SearchProfDevCommunityServiceRequestForProfile = "AcademicProfDevCommunityServiceRequest/SearchProfDevCommunityServiceRequestByType";
        public const string GethProfDevCommunityServiceWithOutSigById = "AcademicProfDevCommunityServiceRequest/GetWithOutSigById";

        /// <summary>
        /// The award group follows the same five-route layout.
        /// </summary>
        public const string AcademicAward = "AcademicAwardRequest";
        public const string SearchAcademicAward = "AcademicAwardRequest/SearchAcademicAwardRequest";
        public const string AcademicAwardGetDetails = "AcademicAwardRequest/GetDetails";
        public const string SearchAwardRequestForProfile = "AcademicAwardRequest/SearchAwardRequestByType";
        public const string GetAwardWithOutSigById = "AcademicAwardRequest/GetWithOutSigById";

        /// <summary>
        /// In the sponser group, WithOutSigById comes before the by-type search.
        /// </summary>
        public const string AcademicSponser = "AcademicSponserRequest";
        public const string SearchAcademicSponser = "AcademicSponserRequest/SearchAcademicSponserRequest";
        public const string AcademicSponserGetDetails = "AcademicSponserRequest/GetDetails";
        public const string GetSponserWithOutSigById = "AcademicSponserRequest/GetWithOutSigById";
        public const string SearchSponserRequestForProfile = "AcademicSponserRequest/SearchSponserRequestByType";

        /// <summary>
        /// The co-curricular group keeps the search, details, by-type and WithOutSigById order.
        /// </summary>
        public const string AcademicCoExtraCurricularActivity = "AcademicCoExtraCurricularActivityRequest";
        public const string SearchAcademicCoExtraCurricularActivity = "AcademicCoExtraCurricularActivityRequest/SearchAcademicCoExtraCurricularActivityRequest";
        public const string AcademicCoExtraCurricularActivityGetDetails = "AcademicCoExtraCurricularActivityRequest/GetDetails";
        public const string SearchCoExtraCurricularActivityRequestForProfile = "AcademicCoExtraCurricularActivityRequest/SearchCoExtraCurricularActivityRequestByType";
        public const string GetCoExtraCurricularActivityWithOutSigById = "AcademicCoExtraCurricularActivityRequest/GetWithOutSigById";

        /// <summary>
        /// This group lists four routes together. Its by-type search appears separately after the
        /// approved publication route.
        /// </summary>
        public const string AcademicPGSupervision = "AcademicPGSupervisionRequest";
        public const string SearchAcademicPGSupervision = "AcademicPGSupervisionRequest/SearchAcademicPGSupervisionRequest";
        public const string AcademicPGSupervisionGetDetails = "AcademicPGSupervisionRequest/GetDetails";
        public const string GetPGSupervisionWithOutSigById = "AcademicPGSupervisionRequest/GetWithOutSigById";

        /// <summary>
        /// This route sits among the supervision routes, but its value belongs to the
        /// AcademicPublicationRequest segment.
        /// </summary>
        public const string GetApprovedPublicationRequestByEmpCode = "AcademicPublicationRequest/GetApprovedPublicationRequestByEmpCode";
        public const string SearchPGSupervisionRequestForProfile = "AcademicPGSupervisionRequest/SearchPGSupervisionRequestByType";

        /// <summary>
        /// The expansion group has the full five-route layout under one segment.
        /// </summary>
        public const string AcademicStructInstCapBuildExpansion = "AcademicStructInstCapBuildExpansionRequest";
        public const string SearchAcademicStructInstCapBuildExpansion = "AcademicStructInstCapBuildExpansionRequest/SearchAcademicStructInstCapBuildExpansionRequest";
        public const string AcademicStructInstCapBuildExpansionGetDetails = "AcademicStructInstCapBuildExpansionRequest/GetDetails";
        public const string GetStructInstCapBuildExpansionWithOutSigById = "AcademicStructInstCapBuildExpansionRequest/GetWithOutSigById";
        public const string SearchStructInstCapBuildExpansionRequestForProfile = "AcademicStructInstCapBuildExpansionRequest/SearchStructInstCapBuildExpansionRequestByType";

        /// <summary>
        /// These last three are single-segment routes like the lookup block at the top, not request
        /// groups.
        /// </summary>
        public const string AcademicActivityType = "AcademicActivityType";
        public const string AcademicExpansionItem = "AcademicExpansionItem";
        public const string AcademicAuthorOrder = "AcademicAuthorOrder";
    }
}
