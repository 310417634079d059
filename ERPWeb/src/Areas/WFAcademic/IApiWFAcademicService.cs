/*
 * Declares the asynchronous contract for the academic workflow area. It covers many lookup tables
 * that share a list, get, add, edit and remove shape, a group of request kinds that are searched,
 * read, saved, edited and removed, and the handling of request signatures. Every method returns a
 * Task whose value is wrapped in WebApiResponse, so callers await the call and then read the model
 * out of the wrapper. Lookup tables and requests are read by an object key, while request details
 * and signature lists are read by an int id. The single property exposes an integration manager
 * that code holding the interface can set.
 */
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WFAcademic
{
    /// <summary>
    /// A class implementing this interface must supply every member below, including both accessors
    /// of the property, because none of them has a default body. Adding a member here stops each
    /// implementing class from compiling until it adds that member too.
    /// </summary>
    public interface IApiWFAcademicService
    {
        /// <summary>
        /// The property is declared with both get and set, so any code that holds only the
        /// interface can replace the integration manager on a live instance. The leading underscore
        /// is part of the member name, and implementers must match it exactly.
        /// </summary>
        DALTATO.Integration.IIntegrationManager _integrationManager { get; set; }

        #region AcademicTrackType        
        /// <summary>
        /// This method returns List rather than the IList used by the lookup lists further down.
        /// Both arguments are int and sit in the order employeeCode, then requestType, so a swapped
        /// call still compiles and only shows up in the result.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.AcademicDto.AcademicTrackTypeModel>>> GetAcademicTrackType(int employeeCode, int requestType);
       
        /// <summary>
        /// Sub-contract groups are narrowed by employee code, request type id and a DateTime.
        /// DateTime is a value type, so the date reaches the implementation exactly as passed,
        /// including any time of day and Kind it carries. The model type comes from
        /// Models.WorkFlow, not from AcademicDto.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.SubContractGroupModel>>> GetSubContractGroupForEmployee(int employeeCode, int requestTypeId, DateTime requestDate);
        
        /// <summary>
        /// Both parameters are int and are told apart only by their position. The second is named
        /// as a sub-contract group code, the kind of item GetSubContractGroupForEmployee returns a
        /// list of.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.AssignmentModel>>> GetAssignmentForEmployee(int employeeCode, int subContractGroupCode);

        #endregion

        #region AcademicResearchProfileType        
        /// <summary>
        /// The lookup tables from here on share one shape. A parameterless Get returns the whole
        /// list as IList, and a Get of the same name taking object returns one model. Because the
        /// key is typed object, a call with any single argument, including null or a string, binds
        /// to the key overload, and an unsuitable key type can only surface at run time.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel>>> GetAcademicResearchProfileType();

        /// <summary>
        /// A single model comes back inside WebApiResponse. The signature does not fix what a key
        /// with no matching row yields, so callers check the wrapper before they use the value.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel>> GetAcademicResearchProfileType(object key);

        /// <summary>
        /// Although the parameter is named researchProfileTypeCode, it is a whole
        /// AcademicResearchProfileTypeModel, and the call returns a model of the same type inside
        /// the wrapper.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel>> AddAcademicResearchProfileType(Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel researchProfileTypeCode);

        /// <summary>
        /// Edit receives the changed model and, separately, the key of the row to change. The
        /// signature does not tie the two together, so the caller passes both and keeps them
        /// consistent.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel>> EditAcademicResearchProfileType(Models.WorkFlow.AcademicDto.AcademicResearchProfileTypeModel model, object key);

        /// <summary>
        /// Remove reports its outcome as WebApiResponse&lt;bool&gt; instead of returning the
        /// removed model, so a caller learns only the flag and whatever else the wrapper carries.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAcademicResearchProfileType(object key);
        #endregion

        #region AcademicAgencyNature        
        /// <summary>
        /// The agency nature table has the same five-member set as research profile types. The list
        /// overload takes no paging or filter arguments, so a caller cannot narrow or page the
        /// result through this call.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel>>> GetAcademicAgencyNature();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel>> GetAcademicAgencyNature(object key);

        /// <summary>
        /// The argument named agencyNatureCode is typed as the full AcademicAgencyNatureModel, so
        /// it carries the whole record to add, not just a code.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel>> AddAcademicAgencyNature(Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel agencyNatureCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel>> EditAcademicAgencyNature(Models.WorkFlow.AcademicDto.AcademicAgencyNatureModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicAgencyNature(object key);
        #endregion

        #region AcademicAgencyType        
        /// <summary>
        /// Agency types are kept apart from agency natures by their own model type. The compiler
        /// therefore rejects passing an AcademicAgencyNatureModel to any of these five members.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel>>> GetAcademicAgencyType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel>> GetAcademicAgencyType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel>> AddAcademicAgencyType(Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel agencyTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel>> EditAcademicAgencyType(Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicAgencyType(object key);
        #endregion

        #region AcademicAwardType        
        /// <summary>
        /// The award type lookup follows the standard five-member shape. The award request search
        /// further down filters by an int named awardType instead of taking this model.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicAwardTypeModel>>> GetAcademicAwardType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAwardTypeModel>> GetAcademicAwardType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAwardTypeModel>> AddAcademicAwardType(Models.WorkFlow.AcademicDto.AcademicAwardTypeModel awardTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAwardTypeModel>> EditAcademicAwardType(Models.WorkFlow.AcademicDto.AcademicAwardTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicAwardType(object key);
        #endregion

        #region AcademicBeneficiaryType        
        /// <summary>
        /// Beneficiary types follow the same list, get, add, edit and remove pattern. Each call
        /// returns its own model type wrapped in WebApiResponse.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel>>> GetAcademicBeneficiaryType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel>> GetAcademicBeneficiaryType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel>> AddAcademicBeneficiaryType(Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel beneficiaryTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel>> EditAcademicBeneficiaryType(Models.WorkFlow.AcademicDto.AcademicBeneficiaryTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicBeneficiaryType(object key);
        #endregion

        #region AcademicScientificActivityType        
        /// <summary>
        /// Scientific activity types are the lookup counterpart of the scientific activity requests
        /// further down. That request search filters by an int named scientificActivityType instead
        /// of this model.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel>>> GetAcademicScientificActivityType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel>> GetAcademicScientificActivityType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel>> AddAcademicScientificActivityType(Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel scientificActivityTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel>> EditAcademicScientificActivityType(Models.WorkFlow.AcademicDto.AcademicScientificActivityTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicScientificActivityType(object key);
        #endregion

        #region AcademicSemester        
        /// <summary>
        /// Semesters are read and changed through the same five members. The single-item read still
        /// takes object, not int, so the semester key's type is not checked at compile time.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicSemesterModel>>> GetAcademicSemester();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSemesterModel>> GetAcademicSemester(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSemesterModel>> AddAcademicSemester(Models.WorkFlow.AcademicDto.AcademicSemesterModel semesterCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSemesterModel>> EditAcademicSemester(Models.WorkFlow.AcademicDto.AcademicSemesterModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicSemester(object key);
        #endregion

        #region AcademicSponserRole        
        /// <summary>
        /// The spelling Sponser is part of both the method names and the model type name, and
        /// callers and implementers must keep it exactly as written.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicSponserRoleModel>>> GetAcademicSponserRole();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSponserRoleModel>> GetAcademicSponserRole(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSponserRoleModel>> AddAcademicSponserRole(Models.WorkFlow.AcademicDto.AcademicSponserRoleModel sponserRoleCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSponserRoleModel>> EditAcademicSponserRole(Models.WorkFlow.AcademicDto.AcademicSponserRoleModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicSponserRole(object key);
        #endregion

        #region AcademicSubmissionStatus        
        /// <summary>
        /// Submission statuses use the standard lookup shape. Add and Edit both return the model
        /// type rather than a bool, while Remove returns a bool.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel>>> GetAcademicSubmissionStatus();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel>> GetAcademicSubmissionStatus(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel>> AddAcademicSubmissionStatus(Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel submissionStatusCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel>> EditAcademicSubmissionStatus(Models.WorkFlow.AcademicDto.AcademicSubmissionStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicSubmissionStatus(object key);
        #endregion

        #region AcademicThesisType        
        /// <summary>
        /// Thesis types follow the same shape. The Add parameter is named thesisTypeCode but is
        /// typed as AcademicThesisTypeModel.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicThesisTypeModel>>> GetAcademicThesisType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicThesisTypeModel>> GetAcademicThesisType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicThesisTypeModel>> AddAcademicThesisType(Models.WorkFlow.AcademicDto.AcademicThesisTypeModel thesisTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicThesisTypeModel>> EditAcademicThesisType(Models.WorkFlow.AcademicDto.AcademicThesisTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicThesisType(object key);
        #endregion

        #region AcademicRelevanceType        
        /// <summary>
        /// Relevance types follow the same five-member contract, with an object key for Get, Edit
        /// and Remove.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel>>> GetAcademicRelevanceType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel>> GetAcademicRelevanceType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel>> AddAcademicRelevanceType(Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel relevanceTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel>> EditAcademicRelevanceType(Models.WorkFlow.AcademicDto.AcademicRelevanceTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicRelevanceType(object key);
        #endregion

        #region AcademicCoExtraCurricularLocation        
        /// <summary>
        /// The method names use the short form CoExtraCL, while the model type is spelled out as
        /// AcademicCoExtraCurricularLocationModel. Search by both names when tracing callers.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel>>> GetAcademicCoExtraCL();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel>> GetAcademicCoExtraCL(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel>> AddAcademicCoExtraCL(Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel coExtraCLCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel>> EditAcademicCoExtraCL(Models.WorkFlow.AcademicDto.AcademicCoExtraCurricularLocationModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCoExtraCL(object key);
        #endregion

        #region AcademicCommitteeAuthorization        
        /// <summary>
        /// Five committee lookup sets follow: authorization, category, level, role and type. Each
        /// has its own model type, so a model from one set cannot be passed to another set's Add or
        /// Edit.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel>>> GetAcademicCommitteeAuthorization();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel>> GetAcademicCommitteeAuthorization(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel>> AddAcademicCommitteeAuthorization(Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel committeeAuthorizationCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel>> EditAcademicCommitteeAuthorization(Models.WorkFlow.AcademicDto.AcademicCommitteeAuthorizationModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCommitteeAuthorization(object key);
        #endregion

        #region AcademicCommitteeCategory        
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel>>> GetAcademicCommitteeCategory();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel>> GetAcademicCommitteeCategory(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel>> AddAcademicCommitteeCategory(Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel committeeCategoryCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel>> EditAcademicCommitteeCategory(Models.WorkFlow.AcademicDto.AcademicCommitteeCategoryModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCommitteeCategory(object key);
        #endregion

        #region AcademicCommitteeLevel        
        /// <summary>
        /// Committee levels use the standard shape. The Edit key stays a separate argument from the
        /// model, as in the other committee sets.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel>>> GetAcademicCommitteeLevel();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel>> GetAcademicCommitteeLevel(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel>> AddAcademicCommitteeLevel(Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel committeeLevelCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel>> EditAcademicCommitteeLevel(Models.WorkFlow.AcademicDto.AcademicCommitteeLevelModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCommitteeLevel(object key);
        #endregion

        #region AcademicCommitteeRole        
        /// <summary>
        /// Committee roles follow the same contract. Remove takes only the key and returns a bool
        /// inside the wrapper.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel>>> GetAcademicCommitteeRole();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel>> GetAcademicCommitteeRole(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel>> AddAcademicCommitteeRole(Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel committeeRoleCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel>> EditAcademicCommitteeRole(Models.WorkFlow.AcademicDto.AcademicCommitteeRoleModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCommitteeRole(object key);
        #endregion

        #region AcademicCommitteeType        
        /// <summary>
        /// Committee types are the last of the committee lookups. The committee request profile
        /// search further down filters by an int named committeeType.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel>>> GetAcademicCommitteeType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel>> GetAcademicCommitteeType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel>> AddAcademicCommitteeType(Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel committeeTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel>> EditAcademicCommitteeType(Models.WorkFlow.AcademicDto.AcademicCommitteeTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCommitteeType(object key);
        #endregion

        #region AcademicCourseLevel        
        /// <summary>
        /// The Add parameter is named courseLeveCode, and it is a whole AcademicCourseLevelModel
        /// rather than a code.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCourseLevelModel>>> GetAcademicCourseLevel();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCourseLevelModel>> GetAcademicCourseLevel(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCourseLevelModel>> AddAcademicCourseLevel(Models.WorkFlow.AcademicDto.AcademicCourseLevelModel courseLeveCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCourseLevelModel>> EditAcademicCourseLevel(Models.WorkFlow.AcademicDto.AcademicCourseLevelModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCourseLevel(object key);
        #endregion

        #region AcademicCurricularActivityType        
        /// <summary>
        /// Curricular activity types are followed by curricular activity categories. The two are
        /// separate models with separate members.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel>>> GetAcademicCurricularActivityType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel>> GetAcademicCurricularActivityType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel>> AddAcademicCurricularActivityType(Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel curricularActivityTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel>> EditAcademicCurricularActivityType(Models.WorkFlow.AcademicDto.AcademicCurricularActivityTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCurricularActivityType(object key);
        #endregion

        #region AcademicCurricularActivityCategory        
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel>>> GetAcademicCurricularActivityCategory();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel>> GetAcademicCurricularActivityCategory(object key);

        /// <summary>
        /// The model parameter here is named awardTypeCode, but its type is
        /// AcademicCurricularActivityCategoryModel, and the compiler binds by type, not by name.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel>> AddAcademicCurricularActivityCategory(Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel awardTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel>> EditAcademicCurricularActivityCategory(Models.WorkFlow.AcademicDto.AcademicCurricularActivityCategoryModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicCurricularActivityCategory(object key);
        #endregion

        #region AcademicFundStatus        
        /// <summary>
        /// Fund statuses use the standard lookup shape. The sponsor request profile search further
        /// down takes an int named fundStatus.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicFundStatusModel>>> GetAcademicFundStatus();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicFundStatusModel>> GetAcademicFundStatus(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicFundStatusModel>> AddAcademicFundStatus(Models.WorkFlow.AcademicDto.AcademicFundStatusModel fundStatusCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicFundStatusModel>> EditAcademicFundStatus(Models.WorkFlow.AcademicDto.AcademicFundStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicFundStatus(object key);
        #endregion

        #region AcademicInstitute        
        /// <summary>
        /// Institutes are read and changed through the usual five members. The PG supervision
        /// profile search further down filters by an int named instituteCode.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicInstituteModel>>> GetAcademicInstitute();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicInstituteModel>> GetAcademicInstitute(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicInstituteModel>> AddAcademicInstitute(Models.WorkFlow.AcademicDto.AcademicInstituteModel instituteCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicInstituteModel>> EditAcademicInstitute(Models.WorkFlow.AcademicDto.AcademicInstituteModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicInstitute(object key);
        #endregion

        #region AcademicLogistic        
        /// <summary>
        /// Logistic entries follow the same list, single-item, add, edit and remove contract.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicLogisticModel>>> GetAcademicLogistic();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicLogisticModel>> GetAcademicLogistic(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicLogisticModel>> AddAcademicLogistic(Models.WorkFlow.AcademicDto.AcademicLogisticModel logisticCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicLogisticModel>> EditAcademicLogistic(Models.WorkFlow.AcademicDto.AcademicLogisticModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicLogistic(object key);
        #endregion

        #region AcademicProgramTitleType        
        /// <summary>
        /// The Add parameter name starts with a capital letter, ProgramTitleTypeCode. This affects
        /// only named-argument calls, which must use that exact spelling.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel>>> GetAcademicProgramTitleType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel>> GetAcademicProgramTitleType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel>> AddAcademicProgramTitleType(Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel ProgramTitleTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel>> EditAcademicProgramTitleType(Models.WorkFlow.AcademicDto.AcademicProgramTitleTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicProgramTitleType(object key);
        #endregion

        #region AcademicSchoolTitleType        
        /// <summary>
        /// School title types mirror program title types, with their own model type and the same
        /// capitalized Add parameter style.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel>>> GetAcademicSchoolTitleType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel>> GetAcademicSchoolTitleType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel>> AddAcademicSchoolTitleType(Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel SchoolTitleTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel>> EditAcademicSchoolTitleType(Models.WorkFlow.AcademicDto.AcademicSchoolTitleTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicSchoolTitleType(object key);
        #endregion

        #region AcademicNURole        
        /// <summary>
        /// NURole is used exactly as it stands in both the method names and the model type name.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicNURoleModel>>> GetAcademicNURole();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicNURoleModel>> GetAcademicNURole(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicNURoleModel>> AddAcademicNURole(Models.WorkFlow.AcademicDto.AcademicNURoleModel nURoleCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicNURoleModel>> EditAcademicNURole(Models.WorkFlow.AcademicDto.AcademicNURoleModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicNURole(object key);
        #endregion

        #region AcademicOutcomeType        
        /// <summary>
        /// Outcome types follow the standard lookup contract and are keyed by object.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel>>> GetAcademicOutcomeType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel>> GetAcademicOutcomeType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel>> AddAcademicOutcomeType(Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel outcomeTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel>> EditAcademicOutcomeType(Models.WorkFlow.AcademicDto.AcademicOutcomeTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicOutcomeType(object key);
        #endregion

        #region AcademicPublicationStatus        
        /// <summary>
        /// Publication statuses follow the standard five-member shape and are distinct from
        /// publication types below.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel>>> GetAcademicPublicationStatus();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel>> GetAcademicPublicationStatus(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel>> AddAcademicPublicationStatus(Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel publicationStatusCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel>> EditAcademicPublicationStatus(Models.WorkFlow.AcademicDto.AcademicPublicationStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicPublicationStatus(object key);
        #endregion

        #region AcademicPublicationType        
        /// <summary>
        /// The publication request profile search further down filters by an int named
        /// publicationTypeCode instead of this model.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel>>> GetAcademicPublicationType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel>> GetAcademicPublicationType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel>> AddAcademicPublicationType(Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel publicationTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel>> EditAcademicPublicationType(Models.WorkFlow.AcademicDto.AcademicPublicationTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicPublicationType(object key);
        #endregion

        #region AcademicRecurrenceType        
        /// <summary>
        /// Recurrence types follow the same list, get, add, edit and remove pattern.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel>>> GetAcademicRecurrenceType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel>> GetAcademicRecurrenceType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel>> AddAcademicRecurrenceType(Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel recurrenceTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel>> EditAcademicRecurrenceType(Models.WorkFlow.AcademicDto.AcademicRecurrenceTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicRecurrenceType(object key);
        #endregion

        #region AcademicPGSupervisionStatus        
        /// <summary>
        /// PG supervision statuses are a lookup separate from the PG supervision requests further
        /// down, and they have their own model type.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel>>> GetAcademicPGSupervisionStatus();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel>> GetAcademicPGSupervisionStatus(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel>> AddAcademicPGSupervisionStatus(Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel pGSupervisionStatusCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel>> EditAcademicPGSupervisionStatus(Models.WorkFlow.AcademicDto.AcademicPGSupervisionStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicPGSupervisionStatus(object key);
        #endregion

        #region AcademicProfDevCommServiceStatus        
        /// <summary>
        /// Two ProfDevCommService lookups follow, one for statuses and one for types. The community
        /// service profile search further down takes an int named serviceType.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel>>> GetAcademicProfDevCommServiceStatus();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel>> GetAcademicProfDevCommServiceStatus(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel>> AddAcademicProfDevCommServiceStatus(Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel profDevCommServiceStatusCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel>> EditAcademicProfDevCommServiceStatus(Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceStatusModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicProfDevCommServiceStatus(object key);
        #endregion

        #region AcademicProfDevCommServiceType        
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel>>> GetAcademicProfDevCommServiceType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel>> GetAcademicProfDevCommServiceType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel>> AddAcademicProfDevCommServiceType(Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel profDevCommServiceTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel>> EditAcademicProfDevCommServiceType(Models.WorkFlow.AcademicDto.AcademicProfDevCommServiceTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicProfDevCommServiceType(object key);
        #endregion

        #region AcademicProjectType        
        /// <summary>
        /// Project types use the standard contract. Add and Edit return the model type inside the
        /// wrapper.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicProjectTypeModel>>> GetAcademicProjectType();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProjectTypeModel>> GetAcademicProjectType(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProjectTypeModel>> AddAcademicProjectType(Models.WorkFlow.AcademicDto.AcademicProjectTypeModel projectTypeCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicProjectTypeModel>> EditAcademicProjectType(Models.WorkFlow.AcademicDto.AcademicProjectTypeModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicProjectType(object key);
        #endregion

        #region AcademicOnCampusLocation        
        /// <summary>
        /// On-campus locations are a separate lookup from the CoExtraCL locations above, with a
        /// different model type.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel>>> GetAcademicOnCampusLocation();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel>> GetAcademicOnCampusLocation(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel>> AddAcademicOnCampusLocation(Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel onCampusLocationCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel>> EditAcademicOnCampusLocation(Models.WorkFlow.AcademicDto.AcademicOnCampusLocationModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicOnCampusLocation(object key);
        #endregion

        #region AcademicScopusCategory        
        /// <summary>
        /// Scopus categories follow the same five-member lookup shape. The Add parameter is named
        /// ScopusCategoryCode.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel>>> GetAcademicScopusCategory();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel>> GetAcademicScopusCategory(object key);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel>> AddAcademicScopusCategory(Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel ScopusCategoryCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel>> EditAcademicScopusCategory(Models.WorkFlow.AcademicDto.AcademicScopusCategoryModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicScopusCategory(object key);
        #endregion


        #region ResearchProfile
        /// <summary>
        /// From here on, every request kind is carried as ApiMasterRequestsModel. Searches take a
        /// RequestSearch and return PagingResult&lt;ApiMasterRequestsModel&gt;, the same paged type
        /// that every request search in this interface returns.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchResearchProfileRequest(RequestSearch searchModel);
        /// <summary>
        /// Research profiles can be read by identifier in two ways: this method takes an object
        /// key, while GetResearchProfileRequestDetails takes an int id. They are separate members,
        /// so an implementer may return different content from each.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfile(object key);
        /// <summary>
        /// Saving a research profile returns a list of EmployeeModel rather than a request. This
        /// differs from the MasterRequestPostResponseModel that the scientific activity and
        /// committee saves return, so callers here read employees from the wrapper.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> SaveResearchProfile(ApiMasterRequestsModel model);
        /// <summary>
        /// Edit takes the model and a separate object key, and it returns the same employee list
        /// type as the save.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> EditResearchProfile(ApiMasterRequestsModel model, object key);
        /// <summary>
        /// Removing a research profile request yields only a bool inside the wrapper, and it takes
        /// an object key rather than an int id.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveResearchProfileRequest(object key);
        /// <summary>
        /// This is the one research profile read that takes a typed int id rather than object.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfileRequestDetails(int id);
        /// <summary>
        /// The signature rows for one request id come back as a List of
        /// ApiMasterRequestsSignatureModel. SaveSignature below accepts the same model type.
        /// </summary>
        Task<WebApiResponse<List<Models.WorkFlow.ApiDto.ApiMasterRequestsSignatureModel>>> GetMasterRequestsSignatures(int id);

        /// <summary>
        /// This method has the same parameter and return types as GetResearchProfile, so the
        /// compiler cannot steer a caller to the right one. The choice rests on the member name
        /// alone.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetWithOutSigById(object key);
        /// <summary>
        /// Cancel takes the whole request model with no separate key, so the model is the only
        /// place the request's identity can travel. It returns an employee list like
        /// SaveResearchProfile.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> CancelRequest(ApiMasterRequestsModel model);
        /// <summary>
        /// The parameter is an int named employCode, and the result is AcademicResearchProfileModel
        /// rather than the request model used in the rest of this group.
        /// </summary>
        Task<WebApiResponse<AcademicResearchProfileModel>> GetPublicationsStatistics(int employCode);
        /// <summary>
        /// All three parameters are int, in the order profile type, employee code, user id. A
        /// swapped call still compiles. For example, (2, 1050, 7) passes type 2, employee 1050 and
        /// user 7, while (1050, 2, 7) would ask for type 1050 for employee 2.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfileByEmpCodeAndType(int researchProfileType, int empCode, int userId);
        /// <summary>
        /// The profile variant adds an int type filter next to the RequestSearch. The filter is its
        /// own argument, not a field set on searchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchResearchProfileRequestForProfile(RequestSearch searchModel, int researchProfileTypeCode);

        #endregion
        #region RequestSignatures
        /// <summary>
        /// Signatures are paged with the same RequestSearch used by the request searches. No user
        /// id parameter appears, so any per-user narrowing comes from searchModel or from the
        /// implementation.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>>> GetRequestSignaturesByUser(RequestSearch searchModel);
        /// <summary>
        /// SaveSignature returns an int inside the wrapper rather than the saved model, and the
        /// signature does not say what that int denotes.
        /// </summary>
        Task<WebApiResponse<int>> SaveSignature(ApiMasterRequestsSignatureModel model);

        #endregion

        #region Publications
        /// <summary>
        /// The publication search and its profile variant share the RequestSearch input and the
        /// PagingResult output. The profile variant adds an int publicationTypeCode.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPublicationRequest(RequestSearch searchModel);
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPublicationRequestForProfile(RequestSearch searchModel, int publicationTypeCode);
       


        /// <summary>
        /// A single publication is read by object key, and its full details are read through the
        /// int-id method further down.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPublication(object key);
        /// <summary>
        /// Publications use Add where research profiles use Save, but like research profiles and
        /// awards they return a list of EmployeeModel.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> AddPublication(ApiMasterRequestsModel model);
        /// <summary>
        /// Edit repeats the model-plus-key pattern and returns the same employee list type as
        /// AddPublication.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> EditPublication(ApiMasterRequestsModel model, object key);
        /// <summary>
        /// This method shares its parameter and return types with GetPublication. Only the name
        /// tells the two apart.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPublicationWithOutSigById(object key);
        /// <summary>
        /// Remove takes an object key and reports success as a bool in the wrapper.
        /// </summary>
        Task<WebApiResponse<bool>> RemovePublicationRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPublicationRequestDetails(int id);
        #endregion



        #region AcademicScientificActivity
        /// <summary>
        /// Scientific activity requests use the shared search input and paged output, but their
        /// Save and Edit return MasterRequestPostResponseModel instead of employee lists.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchScientificActivityRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivity(object key);
        /// <summary>
        /// The save result type differs from the research profile and publication saves, so code
        /// written against one group's save result cannot be reused as is for this group.
        /// </summary>
        Task<WebApiResponse<MasterRequestPostResponseModel>> SaveScientificActivity(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditScientificActivity(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveScientificActivityRequest(object key);
        /// <summary>
        /// Details are read by int id, unlike the object-keyed GetScientificActivity.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivityRequestDetails(int id);

        /// <summary>
        /// The second argument is an int named scientificActivityType, passed beside the
        /// RequestSearch rather than inside it.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchScientificActivityRequestForProfile(RequestSearch searchModel, int scientificActivityType);

        Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivityWithOutSigById(object key);
        #endregion


        #region AcademicCommittee
        /// <summary>
        /// Committee requests use Add, not Save, and return MasterRequestPostResponseModel from
        /// both Add and Edit.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCommitteeRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddCommitteeRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditCommitteeRequest(ApiMasterRequestsModel model, object key);
        /// <summary>
        /// This method takes the same object key and returns the same model type as
        /// GetCommitteeRequest, so the two are chosen by name.
        /// </summary>
        Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemoveCommitteeRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeRequestDetails(int id);

        /// <summary>
        /// The profile search for committees filters by an int named committeeType.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCommitteeRequestForProfile(RequestSearch searchModel, int committeeType);
        #endregion


        #region AcademicPartnet        
        /// <summary>
        /// The spelling Partener is kept in the method names and the model type name. This lookup
        /// sits between request groups but follows the five-member lookup shape.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicPartenerModel>>> GetAcademicPartener();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPartenerModel>> GetAcademicPartener(object key);

        /// <summary>
        /// The argument named partenerCode is the whole AcademicPartenerModel to add.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPartenerModel>> AddAcademicPartener(Models.WorkFlow.AcademicDto.AcademicPartenerModel partenerCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicPartenerModel>> EditAcademicPartener(Models.WorkFlow.AcademicDto.AcademicPartenerModel model, object key);

        Task<WebApiResponse<bool>> RemoveAcademicPartener(object key);
        #endregion


        #region AcademicProfDevCommunityService
        /// <summary>
        /// The community service request group returns MasterRequestPostResponseModel from Save and
        /// Edit, like the scientific activity group.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchProfDevCommunityServiceRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityService(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> SaveProfDevCommunityService(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditProfDevCommunityService(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveProfDevCommunityServiceRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityServiceRequestDetails(int id);

        /// <summary>
        /// The profile search filters by an int named serviceType, given beside the RequestSearch.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchProfDevCommunityServiceRequestForProfile(RequestSearch searchModel, int serviceType);

        Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityServiceWithOutSigById(object key);
        #endregion


        #region AcademicAward
        /// <summary>
        /// Award requests are searched, read and saved like the other request kinds, but Save and
        /// Edit return employee lists.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchAwardRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardRequest(object key);
        /// <summary>
        /// The save result is a List of EmployeeModel, the same shape as SaveResearchProfile and
        /// AddPublication.
        /// </summary>
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> SaveAwardRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<List<Models.Personal.EmployeeModel>>> EditAwardRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveAwardRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardRequestDetails(int id);


        /// <summary>
        /// The profile search takes an int named awardType as its extra filter.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchAwardRequestForProfile(RequestSearch searchModel, int awardType);

        Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardWithOutSigById(object key);
        #endregion



        #region AcademicSponser
        /// <summary>
        /// Sponsor requests use Add and Edit with MasterRequestPostResponseModel results, and they
        /// keep the Sponser spelling.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchSponserRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetSponser(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddSponser(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditSponser(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetSponserWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemoveSponserRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetSponserRequestDetails(int id);

        /// <summary>
        /// The profile filter here is an int named fundStatus rather than a sponsor type.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchSponserRequestForProfile(RequestSearch searchModel, int fundStatus);
        #endregion


        #region AcademicCoExtraCurricularActivity
        /// <summary>
        /// The co-extra-curricular activity request group uses Add and Edit, both returning
        /// MasterRequestPostResponseModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCoExtraCurricularActivityRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddCoExtraCurricularActivityRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditCoExtraCurricularActivityRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<bool>> RemoveCoExtraCurricularActivityRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityRequestDetails(int id);

        /// <summary>
        /// The profile search takes an int named curricularActivityTypeCode.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCoExtraCurricularActivityRequestForProfile(RequestSearch searchModel, int curricularActivityTypeCode);


        Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityWithOutSigById(object key);
        #endregion


        #region AcademicPGSupervision
        /// <summary>
        /// PG supervision requests follow the Add and Edit pattern with
        /// MasterRequestPostResponseModel results.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPGSupervisionRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervision(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddPGSupervision(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditPGSupervision(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervisionWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemovePGSupervisionRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervisionRequestDetails(int id);


        /// <summary>
        /// This method returns a plain List rather than a PagingResult, so its result carries no
        /// paging information. Its arguments are userId then employyCode, and both are int, so
        /// their order is not checked by the compiler.
        /// </summary>
        Task<WebApiResponse<List<ApiMasterRequestsModel>>> GetPublicationRequestByEmployee(int userId, int employyCode);

        /// <summary>
        /// The profile search for PG supervision filters by an int named instituteCode.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPGSupervisionRequestForProfile(RequestSearch searchModel, int instituteCode);
        #endregion


        #region AcademicStructInstCapBuildExpansion
        /// <summary>
        /// StructInstCapBuildExpansion requests use the same search, get, add, edit, remove and
        /// details set as the other request kinds.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchStructInstCapBuildExpansionRequest(RequestSearch searchModel);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionRequest(object key);
        Task<WebApiResponse<MasterRequestPostResponseModel>> AddStructInstCapBuildExpansionRequest(ApiMasterRequestsModel model);
        Task<WebApiResponse<MasterRequestPostResponseModel>> EditStructInstCapBuildExpansionRequest(ApiMasterRequestsModel model, object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionWithOutSigById(object key);
        Task<WebApiResponse<bool>> RemoveStructInstCapBuildExpansionRequest(object key);
        Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionRequestDetails(int id);

        /// <summary>
        /// The profile search takes an int named activityTypeCode.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchStructInstCapBuildExpansionRequestForProfile(RequestSearch searchModel, int activityTypeCode);
        #endregion

        #region AcademicActivityType        
        /// <summary>
        /// Activity types expose only the list read. No get-by-key, add, edit or remove members
        /// exist for them, so changes to this table cannot go through this interface.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicActivityTypeModel>>> GetAcademicActivityType();

        #endregion

        #region AcademicExpansionItem        
        /// <summary>
        /// Expansion items, like activity types, offer only the parameterless list.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicExpansionItemModel>>> GetAcademicExpansionItem();

        #endregion

        #region AcademicAuthorOrder        
        /// <summary>
        /// Author orders return to the full five-member lookup set, with an object key for the
        /// single read, Edit and Remove.
        /// </summary>
        Task<WebApiResponse<IList<Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel>>> GetAcademicAuthorOrder();

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel>> GetAcademicAuthorOrder(object key);

        /// <summary>
        /// The Add parameter is named AuthorOrderCode with a leading capital, and it is the whole
        /// AcademicAuthorOrderModel.
        /// </summary>
        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel>> AddAcademicAuthorOrder(Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel AuthorOrderCode);

        Task<WebApiResponse<Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel>> EditAcademicAuthorOrder(Models.WorkFlow.AcademicDto.AcademicAuthorOrderModel model, object key);

        /// <summary>
        /// This is the last Remove in the contract, and it follows the same shape as the others: an
        /// object key in, a bool in the wrapper out.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAcademicAuthorOrder(object key);


        #endregion

    }
}
