/*
 * Declares an asynchronous contract for recruitment data. Every member returns a Task of
 * WebApiResponse wrapping a list, a PagingResult page, a single model, a bool, an int, a string or
 * a byte array. Many lookup sections repeat one shape: an unfiltered list, a paged _Read that
 * takes a search model, a get by object key, Add, Edit with a model and a separate key, and Remove
 * returning bool. Later sections cover job postings, candidates, interviews, offers and dashboard
 * figures, mostly keyed by int codes. The signatures declare no shared state and no required call
 * order.
 */
using Models.ERP;
using Models.Recruitment;
using Models.Base;
using Models.BasicData;
using Models.Common;
using Models.Logging;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Personal;
using PositionModel = Models.Personal.PositionModel;


namespace ERPWeb.Areas.Recruitment.IServices
{
    /// <summary>
    /// Every member is awaited and the value is then read from the WebApiResponse wrapper. No
    /// signature takes a CancellationToken, so an awaited call cannot be cancelled through this
    /// interface.
    /// </summary>
    public interface IApiRecruitmentService
    {
        #region CompanySize

        /// <summary>
        /// Shares its name with the single-item overload that takes an object key. The compiler
        /// picks the overload by argument count, so any one argument, including null, binds to the
        /// key overload.
        /// </summary>
        Task<WebApiResponse<IList<CompanySizeModel>>> GetCompanySizes();
        /// <summary>
        /// Paged variant: a QuickSearchModel goes in and a PagingResult of CompanySizeModel comes
        /// back, instead of the whole list.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompanySizeModel>>> GetCompanySizes_Read(QuickSearchModel search);
        Task<WebApiResponse<CompanySizeModel>> GetCompanySizes(object key);
        /// <summary>
        /// Add returns a CompanySizeModel inside the response, so the caller gets a model back and
        /// not only a status.
        /// </summary>
        Task<WebApiResponse<CompanySizeModel>> AddCompanySize(CompanySizeModel model);
        /// <summary>
        /// The key is passed apart from the model and typed object, so a key of the wrong type
        /// still compiles and any mismatch shows up only at run time.
        /// </summary>
        Task<WebApiResponse<CompanySizeModel>> EditCompanySize(CompanySizeModel model, object key);
        /// <summary>
        /// The outcome of a removal comes back only as a bool inside the response.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveCompanySize(object key);
        /// <summary>
        /// Has the same parameterless signature and return type as GetCompanySizes(), so callers
        /// choose between them by name alone.
        /// </summary>
        Task<WebApiResponse<IList<CompanySizeModel>>> GetCompanySizeList();
        /// <summary>
        /// Takes both ends of a size range as ints plus a nullable company size code, so the check
        /// can be made with or without a code, and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> IsFromToExist(int fromSize, int toSize, int? companySizeCode);

        #endregion

        #region CompanyDomain

        /// <summary>
        /// CompanyDomainModel uses the same list, paged read, keyed get, add, edit and remove shape
        /// as the company size section.
        /// </summary>
        Task<WebApiResponse<IList<CompanyDomainModel>>> GetCompanyDomains();
        Task<WebApiResponse<PagingResult<CompanyDomainModel>>> GetCompanyDomains_Read(QuickSearchModel search);
        Task<WebApiResponse<CompanyDomainModel>> GetCompanyDomains(object key);
        Task<WebApiResponse<CompanyDomainModel>> AddCompanyDomain(CompanyDomainModel model);
        Task<WebApiResponse<CompanyDomainModel>> EditCompanyDomain(CompanyDomainModel model, object key);
        Task<WebApiResponse<bool>> RemoveCompanyDomain(object key);
        Task<WebApiResponse<IList<CompanyDomainModel>>> GetCompanyDomainList();
        /// <summary>
        /// Keyed by object like RemoveCompanyDomain, so the same key value can be passed to both,
        /// and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> IsCompanyDomainExistinJobs(object key);

        #endregion

        #region Endorsement

        /// <summary>
        /// Endorsement has add and edit but no remove or list call.
        /// </summary>
        Task<WebApiResponse<EndorsementModel>> AddEndorsement(EndorsementModel model);
        Task<WebApiResponse<EndorsementModel>> EditEndorsement(EndorsementModel model, object key);
        /// <summary>
        /// Takes no key and returns a single EndorsementModel, not a list.
        /// </summary>
        Task<WebApiResponse<EndorsementModel>> GetFirstEndorsement();
        #endregion

        #region EvaluationParameter
        /// <summary>
        /// EvaluationParameterModel gets the common lookup shape plus the filtered reads below.
        /// </summary>
        Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameters();
        Task<WebApiResponse<PagingResult<EvaluationParameterModel>>> GetEvaluationParameters_Read(QuickSearchModel search);
        Task<WebApiResponse<EvaluationParameterModel>> GetEvaluationParameters(object key);
        Task<WebApiResponse<EvaluationParameterModel>> AddEvaluationParameter(EvaluationParameterModel model);
        Task<WebApiResponse<EvaluationParameterModel>> EditEvaluationParameter(EvaluationParameterModel model, object key);
        Task<WebApiResponse<bool>> RemoveEvaluationParameter(object key);
        Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameterList();
        /// <summary>
        /// Parameterless like GetEvaluationParameterList, so any filtering lives in the
        /// implementation and not in the signature.
        /// </summary>
        Task<WebApiResponse<IList<EvaluationParameterModel>>> GetActiveEvaluationParameters();
        /// <summary>
        /// parameterTypeCode is nullable while personalInterviewStageCode is required, so a stage
        /// must always be given and the type may be passed as null.
        /// </summary>
        Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameterForInterviewStage(int? parameterTypeCode, int personalInterviewStageCode);
        Task<WebApiResponse<IList<ParameterTypeModel>>> GetParameterTypes();

        #endregion

        #region JobCategory
        /// <summary>
        /// JobCategoryModel lookup with the common shape.
        /// </summary>
        Task<WebApiResponse<IList<JobCategoryModel>>> GetJobCategorys();
        Task<WebApiResponse<PagingResult<JobCategoryModel>>> GetJobCategorys_Read(QuickSearchModel search);
        Task<WebApiResponse<JobCategoryModel>> GetJobCategorys(object key);
        Task<WebApiResponse<JobCategoryModel>> AddJobCategory(JobCategoryModel model);
        Task<WebApiResponse<JobCategoryModel>> EditJobCategory(JobCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveJobCategory(object key);
        /// <summary>
        /// Sits in the job category section but returns JobModel items, not JobCategoryModel.
        /// </summary>
        Task<WebApiResponse<IList<JobModel>>> GetAllJobsList();
        Task<WebApiResponse<IList<JobCategoryModel>>> GetJobCategoryList();

        #endregion

        #region JobOfferParameter
        /// <summary>
        /// JobOfferParameterModel lookup with the common shape, plus ordering calls below.
        /// </summary>
        Task<WebApiResponse<IList<JobOfferParameterModel>>> GetJobOfferParameters();
        Task<WebApiResponse<PagingResult<JobOfferParameterModel>>> GetJobOfferParameters_Read(QuickSearchModel search);
        Task<WebApiResponse<JobOfferParameterModel>> GetJobOfferParameters(object key);
        Task<WebApiResponse<JobOfferParameterModel>> AddJobOfferParameter(JobOfferParameterModel model);
        Task<WebApiResponse<JobOfferParameterModel>> EditJobOfferParameter(JobOfferParameterModel model, object key);
        Task<WebApiResponse<bool>> RemoveJobOfferParameter(object key);
        /// <summary>
        /// Takes one group code and returns an int, so the result is scoped to a single parameter
        /// group.
        /// </summary>
        Task<WebApiResponse<int>> GetMaxOrderNo(int jobOfferParameterGroupCode);
        /// <summary>
        /// This paged read is driven by SearchSortingJobOfferParameterGroup instead of the
        /// QuickSearchModel used by the section's other _Read call.
        /// </summary>
        Task<WebApiResponse<PagingResult<JobOfferParameterModel>>> SortingJobGroupParameter_Read(SearchSortingJobOfferParameterGroup searchSortingJobOfferParameterGroup);
        /// <summary>
        /// Sends the whole list in one call and returns an int. It needs a concrete List, so an
        /// IList from GetActiveJobOfferParameters must be converted first.
        /// </summary>
        Task<WebApiResponse<int>> UpdateJobParameterSort(List<JobOfferParameterModel> lstJobOfferParameter);
        Task<WebApiResponse<IList<JobOfferParameterModel>>> GetActiveJobOfferParameters();



        #endregion

        #region JobOfferParameterGroup
        /// <summary>
        /// Groups have only the six common members here, with no separate list or ordering calls.
        /// </summary>
        Task<WebApiResponse<IList<JobOfferParameterGroupModel>>> GetJobOfferParameterGroups();
        Task<WebApiResponse<PagingResult<JobOfferParameterGroupModel>>> GetJobOfferParameterGroups_Read(QuickSearchModel search);
        Task<WebApiResponse<JobOfferParameterGroupModel>> GetJobOfferParameterGroups(object key);
        Task<WebApiResponse<JobOfferParameterGroupModel>> AddJobOfferParameterGroup(JobOfferParameterGroupModel model);
        Task<WebApiResponse<JobOfferParameterGroupModel>> EditJobOfferParameterGroup(JobOfferParameterGroupModel model, object key);
        Task<WebApiResponse<bool>> RemoveJobOfferParameterGroup(object key);

        #endregion

        #region JobRole
        /// <summary>
        /// JobRoleModel lookup with the common six-member shape.
        /// </summary>
        Task<WebApiResponse<IList<JobRoleModel>>> GetJobRoles();
        Task<WebApiResponse<PagingResult<JobRoleModel>>> GetJobRoles_Read(QuickSearchModel search);
        Task<WebApiResponse<JobRoleModel>> GetJobRoles(object key);
        Task<WebApiResponse<JobRoleModel>> AddJobRole(JobRoleModel model);
        Task<WebApiResponse<JobRoleModel>> EditJobRole(JobRoleModel model, object key);
        Task<WebApiResponse<bool>> RemoveJobRole(object key);

        #endregion

        #region JobType
        /// <summary>
        /// JobTypeModel lookup with the common six-member shape.
        /// </summary>
        Task<WebApiResponse<IList<JobTypeModel>>> GetJobTypes();
        Task<WebApiResponse<PagingResult<JobTypeModel>>> GetJobTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<JobTypeModel>> GetJobTypes(object key);
        Task<WebApiResponse<JobTypeModel>> AddJobType(JobTypeModel model);
        Task<WebApiResponse<JobTypeModel>> EditJobType(JobTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveJobType(object key);
        #endregion

        #region RejectHiring
        /// <summary>
        /// The members are named ReasonsRejectHiring while the model type is RejectHiringModel. The
        /// usual six-member shape applies.
        /// </summary>
        Task<WebApiResponse<IList<RejectHiringModel>>> GetReasonsRejectHirings();
        Task<WebApiResponse<PagingResult<RejectHiringModel>>> GetReasonsRejectHirings_Read(QuickSearchModel search);
        Task<WebApiResponse<RejectHiringModel>> GetReasonsRejectHirings(object key);
        Task<WebApiResponse<RejectHiringModel>> AddReasonsRejectHiring(RejectHiringModel model);
        Task<WebApiResponse<RejectHiringModel>> EditReasonsRejectHiring(RejectHiringModel model, object key);
        Task<WebApiResponse<bool>> RemoveReasonsRejectHiring(object key);

        #endregion

        #region RecruitRequiredFile
        Task<WebApiResponse<IList<RecruitRequiredFileModel>>> GetRecruitRequiredFiles();
        /// <summary>
        /// Paged read that pairs with the parameterless GetRecruitRequiredFiles list.
        /// </summary>
        Task<WebApiResponse<PagingResult<RecruitRequiredFileModel>>> GetRecruitRequiredFiless_Read(QuickSearchModel search);
        Task<WebApiResponse<RecruitRequiredFileModel>> GetRecruitRequiredFiles(object key);
        Task<WebApiResponse<RecruitRequiredFileModel>> AddRecruitRequiredFiles(RecruitRequiredFileModel model);
        Task<WebApiResponse<RecruitRequiredFileModel>> EditRecruitRequiredFiles(RecruitRequiredFileModel model, object key);
        Task<WebApiResponse<bool>> RemoveRecruitRequiredFiles(object key);

        #endregion

        #region VisaStatus
        /// <summary>
        /// GetVisaStatus is overloaded: with no arguments it returns a list, and with one object
        /// key it returns a single model.
        /// </summary>
        Task<WebApiResponse<IList<VisaStatusModel>>> GetVisaStatus();
        Task<WebApiResponse<PagingResult<VisaStatusModel>>> GetVisaStatuss_Read(QuickSearchModel search);
        Task<WebApiResponse<VisaStatusModel>> GetVisaStatus(object key);
        Task<WebApiResponse<VisaStatusModel>> AddVisaStatus(VisaStatusModel model);
        Task<WebApiResponse<VisaStatusModel>> EditVisaStatus(VisaStatusModel model, object key);
        Task<WebApiResponse<bool>> RemoveVisaStatus(object key);
        #endregion

        #region WorkSite
        /// <summary>
        /// WorkSiteModel lookup with the common shape plus a separate parameterless
        /// GetWorkSiteList.
        /// </summary>
        Task<WebApiResponse<IList<WorkSiteModel>>> GetWorkSites();
        Task<WebApiResponse<PagingResult<WorkSiteModel>>> GetWorkSites_Read(QuickSearchModel search);
        Task<WebApiResponse<WorkSiteModel>> GetWorkSites(object key);
        Task<WebApiResponse<WorkSiteModel>> AddWorkSite(WorkSiteModel model);
        Task<WebApiResponse<WorkSiteModel>> EditWorkSite(WorkSiteModel model, object key);
        Task<WebApiResponse<bool>> RemoveWorkSite(object key);
        Task<WebApiResponse<IList<WorkSiteModel>>> GetWorkSiteList();
        #endregion
        #region QuestionType
        /// <summary>
        /// Question types have only a list read here, with no add, edit or remove.
        /// </summary>
        Task<WebApiResponse<IList<QuestionTypeModel>>> GetAllQuestionTypesList();
        #endregion

        #region QuestionTemplate
        Task<WebApiResponse<IList<QuestionTemplateModel>>> GetQuestionTemplates();
        /// <summary>
        /// This paged read takes QuestionTemplateSearchModel instead of QuickSearchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<QuestionTemplateModel>>> GetQuestionTemplates_Read(QuestionTemplateSearchModel search);
        Task<WebApiResponse<QuestionTemplateModel>> GetQuestionTemplates(object key);
        Task<WebApiResponse<QuestionTemplateModel>> AddQuestionTemplate(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditQuestionTemplate(QuestionTemplateModel model, object key);
        Task<WebApiResponse<bool>> RemoveQuestionTemplate(object key);


        #endregion

        #region ClosedQuestion
        /// <summary>
        /// Each question kind from closed through ranking has a typed read keyed by an int id. Add
        /// and edit take and return the shared QuestionTemplateModel, so only the read side is
        /// kind-specific.
        /// </summary>
        Task<WebApiResponse<ClosedQuestionTemplateModel>> GetClosedQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddClosedQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditClosedQuestion(QuestionTemplateModel model, object key);
        #endregion

        #region NumRangeQuestion
        /// <summary>
        /// The read uses an int id, while Edit still takes its key as object like the rest of the
        /// interface.
        /// </summary>
        Task<WebApiResponse<NumRangeQuestionTemplateModel>> GetNumRangeQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddNumRangeQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditNumRangeQuestion(QuestionTemplateModel model, object key);
        #endregion

        #region DateRangeQuestion
        Task<WebApiResponse<DateRangeQuestionTemplateModel>> GetDateRangeQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddDateRangeQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditDateRangeQuestion(QuestionTemplateModel model, object key);
        #endregion

        #region MultiChoiceQuestion
        Task<WebApiResponse<MultiChoiceQuestionTemplateModel>> GetMultiChoiceQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddMultiChoiceQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditMultiChoiceQuestion(QuestionTemplateModel model, object key);
        #endregion

        #region RatingQuestion
        Task<WebApiResponse<RatingQuestionTemplateModel>> GetRatingQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddRatingQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditRatingQuestion(QuestionTemplateModel model, object key);
        /// <summary>
        /// Placed with the rating questions; takes an int id and returns a concrete List of
        /// QuestionTemplateModel.
        /// </summary>
        Task<WebApiResponse<List<QuestionTemplateModel>>> GetQuestionsSurveyWithoutCategories(int id);
        #endregion

        #region RankingQuestion
        Task<WebApiResponse<RankingQuestionTemplateModel>> GetRankingQuestion(int id);
        Task<WebApiResponse<QuestionTemplateModel>> AddRankingQuestion(QuestionTemplateModel model);
        Task<WebApiResponse<QuestionTemplateModel>> EditRankingQuestion(QuestionTemplateModel model, object key);
        #endregion

        #region PersonalInterviewStages
        /// <summary>
        /// PersonalInterviewStagesModel lookup with the common six-member shape.
        /// </summary>
        Task<WebApiResponse<IList<PersonalInterviewStagesModel>>> GetPersonalInterviewStages();
        Task<WebApiResponse<PagingResult<PersonalInterviewStagesModel>>> GetPersonalInterviewStages_Read(QuickSearchModel search);
        Task<WebApiResponse<PersonalInterviewStagesModel>> GetPersonalInterviewStages(object key);
        Task<WebApiResponse<PersonalInterviewStagesModel>> AddPersonalInterviewStage(PersonalInterviewStagesModel model);
        Task<WebApiResponse<PersonalInterviewStagesModel>> EditPersonalInterviewStage(PersonalInterviewStagesModel model, object key);
        Task<WebApiResponse<bool>> RemovePersonalInterviewStage(object key);

        #endregion

        #region CandidatesApply

        Task<WebApiResponse<IList<RecruitJobCandidatesModel>>> GetCandidates();
        /// <summary>
        /// Uses RecruitJobCandidatesSearch, the same search type passed to GetCandidatesForHire,
        /// GetCandidatesForJobOffer and both applied-jobs reads.
        /// </summary>
        Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> Candidates_Read(RecruitJobCandidatesSearch search);
        /// <summary>
        /// Keyed by foreignerUserCode and returns a RecruitEmployeeModel, so the user code, not an
        /// employee code, is the lookup key.
        /// </summary>
        Task<WebApiResponse<RecruitEmployeeModel>> GetCandidateDetails(int foreignerUserCode);
        Task<WebApiResponse<bool>> CheckOfflineCandidateAddDataInOnlineRec(int foreignerUserCode);

        /// <summary>
        /// Needs both the user code and the recruit job code, because the result is tied to one
        /// candidate on one job.
        /// </summary>
        Task<WebApiResponse<CandidateDetailsWithGeneralQuestionDataModel>> CandidateDetailsWithGeneralQuestion(int foreignerUserCode, int recruitJobCode);
        /// <summary>
        /// Keyed by recruitJobCode only, so the int result is per job, not per candidate.
        /// </summary>
        Task<WebApiResponse<int>> GetMaxTotalGrade(int recruitJobCode);
        Task<WebApiResponse<List<RecruitJobQuestionModel>>> GetLstRecruitJobQuestion(int recruitJobCode);
        /// <summary>
        /// The question list is per job, while answers need both the user code and the job code.
        /// </summary>
        Task<WebApiResponse<List<JobQuestionAnswerModel>>> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode);
        /// <summary>
        /// Takes a list and returns a list of the same type, so a batch of evaluations goes in one
        /// call.
        /// </summary>
        Task<WebApiResponse<List<ApplyForJobApiModel>>> SaveEvaluationstatus(List<ApplyForJobApiModel> models);
        /// <summary>
        /// Takes user and apply-for-job codes, a nullable byte generalTypeCode and an int
        /// evaluationStatus, and returns an int. The nullable byte lets the caller leave the type
        /// out.
        /// </summary>
        Task<WebApiResponse<int>> SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode, byte? generalTypeCode, int evaluationStatus);
        Task<WebApiResponse<CandidateQuestionAnswerModel>> CandidateQuestionAnswer(int foreignerUserCode, int recruitJobCode);
        #endregion

        #region CandidatesApplyInvitation

        Task<WebApiResponse<IList<CandidateApplyingStagesModel>>> GetCandidateInvitation();
        Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidateInvitationSearch(CandidateApplyingStagesSearch search);
        /// <summary>
        /// Read side of the invitation pair: three int codes go in and a
        /// JobApplyingStageDetailModel comes back, the same type PostSendInvitation takes.
        /// </summary>
        Task<WebApiResponse<JobApplyingStageDetailModel>> GetSendInvitation(int jobApplyingStageCode, int personalInterviewStageCode, int userCode);
        Task<WebApiResponse<JobApplyingStageDetailModel>> PostSendInvitation(JobApplyingStageDetailModel model);

        #endregion

        #region CandidatesApplyForHire

        Task<WebApiResponse<JobOfferModel>> SaveJobOffer(JobOfferModel model);
        Task<WebApiResponse<JobOfferModel>> UpdateJobOfferSendEmail(JobOfferModel model);
        /// <summary>
        /// Takes a single int and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> CancelJobOffer(int model);
        Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> GetCandidatesForHire(RecruitJobCandidatesSearch search);
        Task<WebApiResponse<ApplyForJobApiModel>> GetByAppliedJob(int recruitJobCode, int foreignerUserCode);
        /// <summary>
        /// Keyed by applyForJobCode. SaveHiringDetails takes and returns the same
        /// HirinigDetailsModel type.
        /// </summary>
        Task<WebApiResponse<HirinigDetailsModel>> GetHiringDetails(int applyForJobCode);
        Task<WebApiResponse<HirinigDetailsModel>> SaveHiringDetails(HirinigDetailsModel model);
        /// <summary>
        /// Takes the whole ApplyForJobApiModel rather than a code, and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> UpdateCandidateIsHired(ApplyForJobApiModel model);
        Task<WebApiResponse<bool>> UpdateJobApplyingStageSendToManger(int jobApplyingStageCode);
        #endregion

        #region RecruitJob

        /// <summary>
        /// Returns ClientBranchModel items for one recruit job code.
        /// </summary>
        Task<WebApiResponse<List<ClientBranchModel>>> GetSecurityUserBranchForReqJob(int recruitJobCode);
        Task<WebApiResponse<PagingResult<RecruitJobModel>>> GetRecruitJobDetialSearch(RecruitJobSearch search);
        Task<WebApiResponse<List<JobDocumentsTypesModel>>> GetRecruitJobDocumentTypes(int recruitJobCode);
        /// <summary>
        /// Takes the job code and an int array of selected ids in one call, and the int result is
        /// the only feedback.
        /// </summary>
        Task<WebApiResponse<int>> SaveJobDocumentTypes(int recruitJobCode, int[] selectedIds);

        /// <summary>
        /// GetRecruitJob and GetByIdJobOfferRequest both take an object key and both return
        /// RecruitJobModel.
        /// </summary>
        Task<WebApiResponse<RecruitJobModel>> GetRecruitJob(object key);
        Task<WebApiResponse<RecruitJobModel>> GetByIdJobOfferRequest(object key);
        Task<WebApiResponse<IList<ApplyForJobModel>>> GetApplyForJobListByRecruitJobCode(int recruitJobCode);
        Task<WebApiResponse<IList<RecruitJobStagesModel>>> GetPersonalInterviewStagesRecJob(int recruitJobCode);
        Task<WebApiResponse<RecruitJobModel>> AddRecruitJob(RecruitJobModel model);
        Task<WebApiResponse<RecruitJobModel>> EditRecruitJob(RecruitJobModel model, object key);

        /// <summary>
        /// Publishing takes an int code while RemoveRecruitJob takes an object key, so callers pass
        /// the matching type to each.
        /// </summary>
        Task<WebApiResponse<int>> RecruitJobPublishOnline(int recruitJobCode);
        Task<WebApiResponse<bool>> RemoveRecruitJob(object key);
        Task<WebApiResponse<string>> GetRecruitJobPositionName(int recruitJobCode);
        Task<WebApiResponse<bool>> IsRecJobSubmitedInApplyForJob(int recruitJobCode);

        Task<WebApiResponse<IList<RecruitJobOnlineColumnModel>>> GetRecruitJobOnlineColumns(int recruitJobCode);
        /// <summary>
        /// Takes and returns IList&lt;RecruitJobOnlineColumnModel&gt;, the type
        /// GetRecruitJobOnlineColumns returns, so a list that was read can be edited and passed
        /// back.
        /// </summary>
        Task<WebApiResponse<IList<RecruitJobOnlineColumnModel>>> SaveFieldsDisplayOnline(IList<RecruitJobOnlineColumnModel> lstRecruitJobOnlineColumn);
        #endregion

        #region GetJobs

        Task<WebApiResponse<IList<RecruitJobModel>>> GetOnlineJobs();
        Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUser();
        Task<WebApiResponse<ForeignerUserModel>> GetForeignerUserById(int foreignerUserId);
        /// <summary>
        /// For the same int id as GetForeignerUserById it returns
        /// ApiForeignerUserAndCandidatesCustom instead of ForeignerUserModel.
        /// </summary>
        Task<WebApiResponse<ApiForeignerUserAndCandidatesCustom>> GetForeignerUserAndDetailsById(int foreignerUserId);
        Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUserByRecruitJobCode(int recruitJobCode);
        /// <summary>
        /// Needs both the recruit job code and the foreigner user code. GetForeignerJobStagesSearch
        /// takes the same pair and returns a List instead of an IList.
        /// </summary>
        Task<WebApiResponse<IList<ForeignerJobStagesModel>>> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode);
        Task<WebApiResponse<ApplyForJobApiModel>> GetApplyForJobById(int applyJobCode);



        #endregion

        #region JobOffer

        /// <summary>
        /// Returns strings, not ints, for a recruit job.
        /// </summary>
        Task<WebApiResponse<List<string>>> GetRecruitJobPositionCodeList(int recruitJobCode);
        Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> GetCandidatesForJobOffer(RecruitJobCandidatesSearch search);
        /// <summary>
        /// Returns a list for one job and user pair, so more than one offer can come back.
        /// GetMaxJobOfferCode takes the same pair and returns a single int.
        /// </summary>
        Task<WebApiResponse<List<JobOfferModel>>> GetJobOffer(int recruitJobCode, int foreignerUserCode);
        Task<WebApiResponse<JobOfferModel>> GetOfferDetailsById(int jobOfferCode);
        Task<WebApiResponse<List<RecruitJobOfferParameterModel>>> GetJobOfferParametersByRecruitJobCode(int recruitJobCode);
        Task<WebApiResponse<CandidateJobOfferDataDto>> GetCandidateJobOfferData(int recruitJobCode, int foreignerUserCode);
        Task<WebApiResponse<int>> GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode);
        /// <summary>
        /// Country, educations and nationalities each come back as one string per recruit job code,
        /// not as a list.
        /// </summary>
        Task<WebApiResponse<string>> GetRecruitJobCountry(int recruitJobCode);
        Task<WebApiResponse<string>> GetRecruitJobEducations(int recruitJobCode);
        Task<WebApiResponse<string>> GetRecruitJobNationalities(int recruitJobCode);

        #endregion

        #region JobInterview

        #region ./RecDashboard

        /// <summary>
        /// Takes an int id, while GetRecruitJob takes an object key; both return RecruitJobModel.
        /// </summary>
        Task<WebApiResponse<RecruitJobModel>> GetJobDetails(int id);
        /// <summary>
        /// Returns file content as a byte array inside the response, and needs fileCode, fileName
        /// and the isSignatureFile flag together.
        /// </summary>
        Task<WebApiResponse<byte[]>> JobOfferShowFiles(int fileCode, string fileName, bool isSignatureFile);
        #endregion

        #region ./InterviewResult

        /// <summary>
        /// Uses CandidateApplyingStagesSearch, the same search type as
        /// GetCandidateInvitationSearch, GetCandidateApplyingStages and
        /// GetCandidatesForInterviewSchedule.
        /// </summary>
        Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search);
        /// <summary>
        /// This call and GetInterviewDetails both take four int codes in the order applying stage,
        /// user, interview stage, job, so the arguments must be passed in that order.
        /// </summary>
        Task<WebApiResponse<InvitationResultDataDtoModel>> GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode);
        Task<WebApiResponse<InterviewDetailslModel>> GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode);
        #endregion

        #endregion

        #region RecruitJobExamination

        #region ./RecruitJobQuestion


        Task<WebApiResponse<PagingResult<RecruitJobQuestionModel>>> GetRecruitJobQuestionSearch(RecruitJobQuestionSearch search);
        Task<WebApiResponse<RecruitJobQuestionModel>> GetRecruitJobQuestion(object key);
        /// <summary>
        /// Takes jobQuestionTypeCode and recruitJobCode and answers with a bool.
        /// </summary>
        Task<WebApiResponse<bool>> CheckRecruitJobAnswerExist(int jobQuestionTypeCode, int recruitJobCode);
        /// <summary>
        /// questionTypeCode is nullable, so templates can be requested for a job without giving a
        /// type.
        /// </summary>
        Task<WebApiResponse<List<RecruitJobQuestionModel>>> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode);
        /// <summary>
        /// These job-specific reads take both the recruit job question code and the template code,
        /// unlike the template reads that take one id.
        /// </summary>
        Task<WebApiResponse<ClosedQuestionTemplateModel>> GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        Task<WebApiResponse<NumRangeQuestionTemplateModel>> GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        Task<WebApiResponse<DateRangeQuestionTemplateModel>> GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        Task<WebApiResponse<MultiChoiceQuestionTemplateModel>> GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        /// <summary>
        /// Adds a list of questions in one call and returns a list.
        /// </summary>
        Task<WebApiResponse<List<RecruitJobQuestionModel>>> AddRecruitJobQuestions(List<RecruitJobQuestionModel> models);
        Task<WebApiResponse<RecruitJobQuestionModel>> EditRecruitJobQuestion(RecruitJobQuestionModel model, object key);
        Task<WebApiResponse<bool>> RemoveRecruitJobQuestion(object key);
        Task<WebApiResponse<int>> GetRecruitJobQuestionsCount(int recruitJobCode);
        #endregion

        #region ./UndeclaredPosition

        /// <summary>
        /// Takes the job code and the user code directly rather than a search model, and returns a
        /// List of ForeignerJobStagesModel.
        /// </summary>
        Task<WebApiResponse<List<ForeignerJobStagesModel>>> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode);
        /// <summary>
        /// Takes and returns List&lt;ForeignerJobStagesModel&gt;, so the list from the read above
        /// can be changed and sent back.
        /// </summary>
        Task<WebApiResponse<List<ForeignerJobStagesModel>>> UpdateForeignerJobStages(List<ForeignerJobStagesModel> model);
        #endregion

        #region ./CandidateApplyForInterviewResult
        /// <summary>
        /// Uses the same JobApplyingStageDetailModel type as the invitation calls.
        /// </summary>
        Task<WebApiResponse<JobApplyingStageDetailModel>> SaveInterviewResult(JobApplyingStageDetailModel model);
        /// <summary>
        /// recruitJobCode is nullable here, unlike most job-keyed calls in this interface.
        /// </summary>
        Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUserForRecruitJobStage(int? recruitJobCode);
        Task<WebApiResponse<IList<SecurityUserModel>>> GetUsersForRecruitMent();
        Task<WebApiResponse<PagingResult<ApplyForJobApiModel>>> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearch search);
        Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidateApplyingStages(CandidateApplyingStagesSearch search);
        /// <summary>
        /// Each employee read from here through GetRecruitEmployeeCertificates takes an int
        /// employeeCode and returns a List. Only GetEmployeeExperiance takes a single record code
        /// and returns one model.
        /// </summary>
        Task<WebApiResponse<List<RecruitEmployeeContactModel>>> GetRecruitEmployeeContacts(int employeeCode);
        Task<WebApiResponse<List<RecruitEmployeeReferenceModel>>> GetRecruitEmployeeReferences(int employeeCode);
        Task<WebApiResponse<List<RecruitEmployeeExperianceModel>>> GetRecruitEmployeeExperiances(int employeeCode);
        Task<WebApiResponse<RecruitEmployeeExperianceModel>> GetEmployeeExperiance(int recruitExperianceCode);
        Task<WebApiResponse<List<RecruitEmployeeEducationModel>>> GetRecruitEmployeeEducations(int employeeCode);
        Task<WebApiResponse<List<RecruitEmployeeSkillModel>>> GetRecruitEmployeeSkills(int employeeCode);
        Task<WebApiResponse<List<RecruitEmployeeTrainingModel>>> GetRecruitEmployeeTrainings(int employeeCode);
        Task<WebApiResponse<List<RecruitEmployeeCertificateModel>>> GetRecruitEmployeeCertificates(int employeeCode);
        /// <summary>
        /// Edit takes the model plus an object key, like the lookup edits.
        /// </summary>
        Task<WebApiResponse<ForeignerUserModel>> EditForeignerUser(ForeignerUserModel model, object key);
        #endregion

        #endregion

        #region CandidatePortel

        /// <summary>
        /// Takes and returns ForgotPasswordApiModel.
        /// </summary>
        Task<WebApiResponse<ForgotPasswordApiModel>> ForgotPassword(ForgotPasswordApiModel model);
        #region ./Undeclared Position
        /// <summary>
        /// Keyed by recruitEmployeeCode and returns a list of undeclared-position rows.
        /// </summary>
        Task<WebApiResponse<List<RecruitEmployeeUndeclaredPositionModel>>> GetAllRecruitEmployeeUndeclaredPosition(int recruitEmployeeCode);
        Task<WebApiResponse<PagingResult<RecruitEmployeeModel>>> CandidatesUndeclaredPosition(CandidatesUndeclaredPositionSearch search);
        /// <summary>
        /// Returns the same CandidatesUndeclaredPositionSearch type it receives, unlike the paged
        /// read above, which returns a PagingResult.
        /// </summary>
        Task<WebApiResponse<CandidatesUndeclaredPositionSearch>> ApplyForJobOfUndeclaredPosition(CandidatesUndeclaredPositionSearch search);
        /// <summary>
        /// PositionModel resolves to Models.Personal.PositionModel through the using alias, which
        /// takes precedence over any same-named type reachable through the imported namespaces.
        /// </summary>
        Task<WebApiResponse<List<PositionModel>>> GetUndeclaredPosition();
        Task<WebApiResponse<TermAndConditionModel>> GetTermAndCondition();
        /// <summary>
        /// The edit takes only the model, with no separate key.
        /// </summary>
        Task<WebApiResponse<TermAndConditionModel>> EditRecruitmentTermAndCondition(TermAndConditionModel model);
        Task<WebApiResponse<List<ForeignerUserModel>>> GetApproveTermsAndConditions();

        #endregion
        #endregion

        #region RecruitCVbank
        /// <summary>
        /// Reads a CV bank entry by foreigner user code rather than by object key.
        /// </summary>
        Task<WebApiResponse<ApiRecruitEmployeeModel>> GetRecruitEmployeeByForeignerUser(int foreignerUserCode);
        Task<WebApiResponse<IList<ApiRecruitEmployeeModel>>> GetCVBank();
        Task<WebApiResponse<PagingResult<ApiRecruitEmployeeModel>>> GetCVBanks_Read(CVBankSearchModel search);
        Task<WebApiResponse<ApiRecruitEmployeeModel>> GetCVBanks(object key);
        /// <summary>
        /// Offline CV add and edit take only the model and return an int, unlike the lookup Add and
        /// Edit members, which return the model.
        /// </summary>
        Task<WebApiResponse<int>> AddOfflineCv(ApiRecruitEmployeeModel model);
        Task<WebApiResponse<int>> EditOfflineCv(ApiRecruitEmployeeModel model);
        /// <summary>
        /// Experience add and edit also return an int rather than the model.
        /// </summary>
        Task<WebApiResponse<int>> AddEmployeeExperianceCv(RecruitEmployeeExperianceModel model);
        Task<WebApiResponse<int>> EditEmployeeExperianceCv(RecruitEmployeeExperianceModel model);
        Task<WebApiResponse<bool>> RemoveCVBank(object key);
        #endregion

        #region ApplyForJob
        /// <summary>
        /// Has the same RecruitJobCandidatesSearch input and
        /// PagingResult&lt;ApplyForJobApiModel&gt; output as GetCandidatesAppliedJobsByRecJob.
        /// </summary>
        Task<WebApiResponse<PagingResult<ApplyForJobApiModel>>> GetAppliedJobsByRecJob(RecruitJobCandidatesSearch search);
        #endregion

        #region CandidateInterviewSchedule
        Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearch search);
        Task<WebApiResponse<InterviewScheduleViewDataModel>> GetInterviewScheduleResult(int jobApplyingStageCode);
        /// <summary>
        /// Takes a list of schedules but returns a single InterviewScheduleModel.
        /// </summary>
        Task<WebApiResponse<InterviewScheduleModel>> SaveInterviewSchedule(List<InterviewScheduleModel> listInterviewSchedule);
        #endregion

        #region Configration
        /// <summary>
        /// Paged over SecurityUserSearch, and each row is a ResponsibleForEvaluationStagesModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<ResponsibleForEvaluationStagesModel>>> GetAllUsersSearchEvaluationStages(SecurityUserSearch search);
        /// <summary>
        /// The checked state is passed explicitly with the user code, and the int result is the
        /// only feedback.
        /// </summary>
        Task<WebApiResponse<int>> ToggleUserEvaluationResponsibility(int userCode, bool isChecked);
        #endregion

        #region Lookups
        /// <summary>
        /// All lookups are parameterless and return LookupModel lists, except GetSymbol, which
        /// returns SymbolModel.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetKillerQuestionStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetEvaluationStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetResultStatus();
        Task<WebApiResponse<IList<SymbolModel>>> GetSymbol();
        Task<WebApiResponse<IList<LookupModel>>> GetRatingNumber();
        Task<WebApiResponse<IList<LookupModel>>> GetAiApprovalStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetRecruitJobOfferStatus();
        #endregion

        #region Position 
        /// <summary>
        /// Returns JobCustomModel items, while the position search and the single read return
        /// JobModel.
        /// </summary>
        Task<WebApiResponse<List<JobCustomModel>>> GetAllPosition();

        Task<WebApiResponse<PagingResult<JobModel>>> GetAllPositionsearch(QuickSearchModel model);

        /// <summary>
        /// The only position read keyed by a string id. EditPosition takes just the model and
        /// returns an int.
        /// </summary>
        Task<WebApiResponse<JobModel>> GetPositionById(string id);

        Task<WebApiResponse<int>> EditPosition(JobModel model);

        #endregion

        #region RecDashboard
        /// <summary>
        /// The job code is nullable, so statistics can be requested without naming a job.
        /// </summary>
        Task<WebApiResponse<List<RecDashboardModel>>> GetAcceptedAndRejectedStatistics(int? srchRecruitJobCode);
        /// <summary>
        /// Both the job code and the stage code are nullable.
        /// </summary>
        Task<WebApiResponse<List<RecDashboardModel>>> GetAcceptedAndRejectedInStageStatistics(int? srchRecruitJobCode, int? personalInterviewStagesCode);
        Task<WebApiResponse<List<RecDashboardModel>>> GetHaveOfferStatistics(int? srchRecruitJobCode);
        Task<WebApiResponse<List<RecDashboardModel>>> GetHiredStatistics(int? srchRecruitJobCode);
        /// <summary>
        /// The candidate lists take a required int srchFieldCode plus a nullable job code, and the
        /// stage variant also takes a nullable stage code.
        /// </summary>
        Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidatesWithJobOffer(int srchFieldCode, int? srchRecruitJobCode);
        Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidateAcceptedAndRejectedInJobs(int srchFieldCode, int? srchRecruitJobCode);
        Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidatesHired(int srchFieldCode, int? srchRecruitJobCode);
        Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidateAcceptedAndRejectedInStage(int srchFieldCode, int? recruitJobCode, int? personalInterviewStagesCode);
        /// <summary>
        /// Returns a stage name as a string for a required int stage code.
        /// </summary>
        Task<WebApiResponse<string>> GetPersonalInterviewStageName(int personalInterviewStageCode);
        #endregion

        #region Configration/EvaluationStages
        /// <summary>
        /// Same parameters as GetEvaluationParameterForInterviewStage but returns a List instead of
        /// an IList.
        /// </summary>
        Task<WebApiResponse<List<EvaluationParameterModel>>> GetEvaluationInterviewStage(int? parameterTypeCode, int personalInterviewStageCode);
        #endregion

        /// <summary>
        /// Saves the whole list in one call and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> SaveEvaluationInterview(List<EvaluationInterviewStageModel> lstEvaluationInterviewStage);
        /// <summary>
        /// Removes by int id and returns an int, unlike the lookup Remove members, which take an
        /// object key and return a bool.
        /// </summary>
        Task<WebApiResponse<int>> RemoveEvaluationInterviewStage(int id);
    }
}
