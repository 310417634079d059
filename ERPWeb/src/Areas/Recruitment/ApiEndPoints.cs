/*
 * Holds the relative path strings for the recruitment features. Each one is a segment name, a
 * slash and an action name, such as "CompanySize/GetCompanySizeList". Every member is a public
 * const string, so each concatenation is folded at compile time, and the values can be used
 * wherever C# requires a constant expression. Most groups first declare the bare segment as its
 * own constant and build each path from it, so editing that one constant moves every path in its
 * group. The class keeps no state and has no methods, and callers only read the strings.
 */
namespace ERPWeb.Areas.Recruitment
{
    /// <summary>
    /// A holder of constants only, with no instance members. Each value is read as
    /// ApiEndPoints.Name, and creating an instance gives access to nothing more.
    /// </summary>
    public class ApiEndPoints
    {
        /* Settings */
        public const string CompanySize = "CompanySize";
        /// <summary>
        /// Resolves to "CompanySize/GetCompanySizeList". The bare CompanySize constant above is
        /// public too, so a caller can use the segment on its own.
        /// </summary>
        public const string GetCompanySizeList = CompanySize + "/GetCompanySizeList";
        public const string GetCompanySizeSearch = CompanySize + "/GetCompanySizeSearch";
        /// <summary>
        /// IsFromToExist names no group itself, so only the prefix places it, giving
        /// "CompanySize/IsFromToExist".
        /// </summary>
        public const string IsFromToExist = CompanySize + "/IsFromToExist";

        public const string CompanyDomain = "CompanyDomain";
        public const string GetCompanyDomainList = CompanyDomain + "/GetCompanyDomainList";
        public const string GetCompanyDomainSearch = CompanyDomain + "/GetCompanyDomainSearch";
        /// <summary>
        /// Resolves to "CompanyDomain/IsCompanyDomainExistinJobs". Renaming the constant leaves the
        /// path unchanged, but any edit to the quoted text changes the path itself, casing
        /// included.
        /// </summary>
        public const string IsCompanyDomainExistinJobs = CompanyDomain + "/IsCompanyDomainExistinJobs";

        public const string Endorsement = "Endorsement";
        /// <summary>
        /// Endorsement has a single path, "Endorsement/GetFirstEndorsement".
        /// </summary>
        public const string GetFirstEndorsement = Endorsement + "/GetFirstEndorsement";
        
        public const string EvaluationParameter = "EvaluationParameter";
        public const string GetEvaluationParameterList = EvaluationParameter + "/GetEvaluationParameterList";
        public const string GetEvaluationParameterSearch = EvaluationParameter + "/GetEvaluationParameterSearch";
        /// <summary>
        /// The active, interview-stage and parameter-type paths share the EvaluationParameter
        /// prefix with the list and search paths, so all five resolve under "EvaluationParameter/".
        /// </summary>
        public const string GetActiveEvaluationParameters = EvaluationParameter + "/GetActiveEvaluationParameters";
        public const string GetEvaluationParameterForInterviewStage = EvaluationParameter + "/GetEvaluationParameterForInterviewStage";
        public const string GetParameterTypes = EvaluationParameter + "/GetParameterTypes";

        public const string JobCategory = "JobCategory";
        public const string GetJobCategorySearch = JobCategory + "/GetJobCategorySearch";
        /// <summary>
        /// GetAllJobsList is built on the JobCategory segment, giving "JobCategory/GetAllJobsList",
        /// not on the Job segment declared further down.
        /// </summary>
        public const string GetAllJobsList = JobCategory + "/GetAllJobsList";
        public const string GetJobCategoryList = JobCategory + "/GetJobCategoryList";

        public const string JobOfferParameter = "JobOfferParameter";
        public const string GetJobOfferParameterSearch = JobOfferParameter + "/GetJobOfferParameterSearch";
        /// <summary>
        /// GetMaxOrderNo has a general name, so only its prefix ties it to this group:
        /// "JobOfferParameter/GetMaxOrderNo".
        /// </summary>
        public const string GetMaxOrderNo = JobOfferParameter + "/GetMaxOrderNo";
        /// <summary>
        /// The underscore is part of the action text, so the path is
        /// "JobOfferParameter/SortingJobGroupParameter_Read".
        /// </summary>
        public const string SortingJobGroupParameter_Read = JobOfferParameter + "/SortingJobGroupParameter_Read";
        public const string UpdateSorting = JobOfferParameter + "/UpdateSorting";
        public const string GetActiveJobOfferParameters = JobOfferParameter + "/GetActiveJobOfferParameters";

        public const string JobOfferParameterGroup = "JobOfferParameterGroup";
        public const string GetJobOfferParameterGroupSearch = JobOfferParameterGroup + "/GetJobOfferParameterGroupSearch";

        public const string JobRole = "JobRole";
        public const string GetJobRoleSearch = JobRole + "/GetJobRoleSearch";

        public const string JobType = "JobType";
        public const string GetJobTypeSearch = JobType + "/GetJobTypeSearch";

        public const string RejectHiring = "RejectHiring";
        public const string GetReasonsRejectHiringsSearch = RejectHiring + "/GetReasonsRejectHiringsSearch";

        public const string RecruitRequiredFile = "RecruitRequiredFile";
        public const string GetRecruitRequiredFilesSearch = RecruitRequiredFile + "/GetRecruitRequiredFilesSearch";

        public const string VisaStatus = "VisaStatus";
        public const string GetVisaStatusSearch = VisaStatus + "/GetVisaStatusSearch";

        public const string WorkSite = "WorkSite";
        public const string GetWorkSiteList = WorkSite + "/GetWorkSiteList";
        public const string GetWorkSiteSearch = WorkSite + "/GetWorkSiteSearch";

        /* Recruit job steps  */
       
        public const string JobApplySteps = "JobApplySteps";
        /// <summary>
        /// The action text does not repeat the constant's name. This resolves to
        /// "JobApplySteps/GetPersonalInterviewStagessSearch", and that string, not the name, is
        /// what callers get.
        /// </summary>
        public const string GetJobApplyStepsSearch = JobApplySteps + "/GetPersonalInterviewStagessSearch";

        /* Question Setting  */
      
        public const string QuestionTemplate = "QuestionTemplate";
        /// <summary>
        /// The search and question-type list paths for templates, both under "QuestionTemplate/".
        /// </summary>
        public const string GetQuestionTemplatesSearch = QuestionTemplate + "/GetQuestionTemplatesSearch";
        public const string GetAllQuestionTypesList = QuestionTemplate + "/GetAllQuestionTypesList";

        /// <summary>
        /// Each of the six question kinds here (closed, numeric range, date range, multi-choice,
        /// rating, ranking) gets a Get, an Add and an Edit path under "QuestionTemplate/", all
        /// named by one pattern, for example "QuestionTemplate/AddRatingQuestion".
        /// </summary>
        public const string GetClosedQuestion = QuestionTemplate + "/GetClosedQuestion";
        public const string AddClosedQuestion = QuestionTemplate + "/AddClosedQuestion";
        public const string EditClosedQuestion = QuestionTemplate + "/EditClosedQuestion";

        public const string GetNumRangeQuestion = QuestionTemplate + "/GetNumRangeQuestion";
        public const string AddNumRangeQuestion = QuestionTemplate + "/AddNumRangeQuestion";
        public const string EditNumRangeQuestion = QuestionTemplate + "/EditNumRangeQuestion";

        public const string GetDateRangeQuestion = QuestionTemplate + "/GetDateRangeQuestion";
        public const string AddDateRangeQuestion = QuestionTemplate + "/AddDateRangeQuestion";
        public const string EditDateRangeQuestion = QuestionTemplate + "/EditDateRangeQuestion";

        public const string GetMultiChoiceQuestion = QuestionTemplate + "/GetMultiChoiceQuestion";
        public const string AddMultiChoiceQuestion = QuestionTemplate + "/AddMultiChoiceQuestion";
        public const string EditMultiChoiceQuestion = QuestionTemplate + "/EditMultiChoiceQuestion";

        /// <summary>
        /// The one template path outside the Get/Add/Edit triples, still under "QuestionTemplate/".
        /// </summary>
        public const string GetQuestionsSurveyWithoutCategories = QuestionTemplate + "/GetQuestionsSurveyWithoutCategories";

        public const string GetRatingQuestion = QuestionTemplate + "/GetRatingQuestion";
        public const string AddRatingQuestion = QuestionTemplate + "/AddRatingQuestion";
        public const string EditRatingQuestion = QuestionTemplate + "/EditRatingQuestion";

        public const string GetRankingQuestion = QuestionTemplate + "/GetRankingQuestion";
        public const string AddRankingQuestion = QuestionTemplate + "/AddRankingQuestion";
        public const string EditRankingQuestion = QuestionTemplate + "/EditRankingQuestion";
        

        /* Candidates data in ApplyForJob  */
        
        public const string RecruitJobCandidates = "RecruitJobCandidates";
        /// <summary>
        /// Candidate paths under "RecruitJobCandidates/", from listing and detail reads through
        /// saving, question and answer lookups and evaluation mail.
        /// </summary>
        public const string GetCandidates = RecruitJobCandidates + "/GetCandidates";
        /// <summary>
        /// The underscore is kept in the action text: "RecruitJobCandidates/Candidates_Read".
        /// </summary>
        public const string Candidates_Read = RecruitJobCandidates + "/Candidates_Read";
        public const string GetCandidateDetails = RecruitJobCandidates + "/GetCandidateDetails";
        public const string GetMaxTotalGrade = RecruitJobCandidates + "/GetMaxTotalGrade";
        public const string SaveRecruitJobCandidate = RecruitJobCandidates + "/SaveRecruitJobCandidate";
        public const string GetLstRecruitJobQuestion = RecruitJobCandidates + "/GetLstRecruitJobQuestion";
        public const string GetLstRecruitJobAnswer = RecruitJobCandidates + "/GetLstRecruitJobAnswer";
        public const string GetJobName = RecruitJobCandidates + "/GetJobName";
        public const string GetCandidateName = RecruitJobCandidates + "/GetCandidateName";
        public const string SentEmailRecruitEvaluation = RecruitJobCandidates + "/SentEmailRecruitEvaluation";
        public const string CandidateQuestionAnswer = RecruitJobCandidates + "/CandidateQuestionAnswer";
        /// <summary>
        /// Resolves to "RecruitJobCandidates/CheckOfflineCandidateAddDataInOnlineRec".
        /// </summary>
        public const string CheckOfflineCandidateAddDataInOnlineRec = RecruitJobCandidates + "/CheckOfflineCandidateAddDataInOnlineRec";

        /* Candidates Invitation for evaluation   */

        public const string CandidateInvitation = "CandidateInvitation";
        /// <summary>
        /// Invitation paths under "CandidateInvitation/". The Get and Post send-invitation
        /// constants differ only in their action text.
        /// </summary>
        public const string GetCandidateInvitation = CandidateInvitation + "/GetCandidateInvitation";
        public const string GetCandidateInvitationSearch = CandidateInvitation + "/GetCandidateInvitationSearch";

        public const string GetSendInvitation = CandidateInvitation + "/GetSendInvitation";
        public const string PostSendInvitation = CandidateInvitation + "/PostSendInvitation";
        public const string GetByAppliedJob = CandidateInvitation + "/GetByAppliedJob";
        public const string GetSecurityUserBranchForReqJob = CandidateInvitation + "/GetSecurityUserBranchForReqJob";
        /// <summary>
        /// Resolves to "CandidateInvitation/UpdateJobApplyingStageSendToManger", with the action
        /// text used exactly as written.
        /// </summary>
        public const string UpdateJobApplyingStageSendToManger = CandidateInvitation + "/UpdateJobApplyingStageSendToManger";

        /* Hire Candidates */

        public const string HireCandidates = "HireCandidates";
        /// <summary>
        /// Hiring paths under "HireCandidates/", covering reads of hiring details and candidates,
        /// saving, and the hired-flag update.
        /// </summary>
        public const string GetHiringDetails = HireCandidates + "/GetHiringDetails";
        public const string GetCandidatesForHire = HireCandidates + "/GetCandidatesForHire";
        public const string SaveHiringDetails = HireCandidates + "/SaveHiringDetails";
        public const string UpdateCandidateIsHired = HireCandidates + "/UpdateCandidateIsHired";

        /* Job Offer */

        public const string JobOffer = "JobOffer";
        /// <summary>
        /// Job offer paths under "JobOffer/", from candidate and parameter reads through code
        /// lookup, saving, mail update, cancelling and attachment reads.
        /// </summary>
        public const string GetCandidatesForJobOffer = JobOffer + "/GetCandidatesForJobOffer";
        public const string GetJobOffer = JobOffer + "/GetJobOffer";
        public const string GetOfferDetailsById = JobOffer + "/GetOfferDetailsById";
        public const string GetJobOfferParameters = JobOffer + "/GetJobOfferParameters";
        public const string GetCandidateJobOfferData = JobOffer + "/GetCandidateJobOfferData";
        public const string GetMaxJobOfferCode = JobOffer + "/GetMaxJobOfferCode";
        public const string SaveJobOffer = JobOffer + "/SaveJobOffer";
        public const string UpdateJobOfferSendEmail = JobOffer + "/UpdateJobOfferSendEmail";
        public const string CancelJobOffer = JobOffer + "/CancelJobOffer";
        public const string CandidateDetailsWithGeneralQuestion = JobOffer + "/CandidateDetailsWithGeneralQuestion";
        public const string GetJobOfferAttachmentFile = JobOffer + "/GetJobOfferAttachmentFile";

        /* Recruit Job */

        public const string RecruitJob = "RecruitJob";
        /// <summary>
        /// Paths under "RecruitJob/" for job requests, search, interview stages, publishing and
        /// online display columns.
        /// </summary>
        public const string GetByIdJobOfferRequest = RecruitJob + "/GetByIdJobOfferRequest";
        public const string GetRecruitJobSearch = RecruitJob + "/GetRecruitJobSearch";
        /// <summary>
        /// Resolves to "RecruitJob/GetPersonalInterviewStagesRecJob", a different segment from the
        /// JobApplySteps path that also names personal interview stages.
        /// </summary>
        public const string GetPersonalInterviewStagesRecJob = RecruitJob + "/GetPersonalInterviewStagesRecJob";
        public const string GetApplyForJobListByRecruitJobCode = RecruitJob + "/GetApplyForJobListByRecruitJobCode";
        public const string PublishOnline = RecruitJob + "/PublishOnline";
        public const string GetRecruitJobPositionName = RecruitJob + "/GetRecruitJobPositionName";
        public const string IsRecJobSubmitedInApplyForJob = RecruitJob + "/IsRecJobSubmitedInApplyForJob";
        public const string GetRecruitJobOnlineColumns = RecruitJob + "/GetRecruitJobOnlineColumns";
        public const string SaveFieldsDisplayOnline = RecruitJob + "/SaveFieldsDisplayOnline";
        public const string GetOnlineJobs = RecruitJob + "/GetOnlineJobs";
    
        // Services
        public const string GetForeignerUser = RecruitJob + "/GetForeignerUser";
        /// <summary>
        /// The constants after the Services comment still build on RecruitJob, for example
        /// "RecruitJob/GetForeignerUserByCode", so that comment adds no segment of its own.
        /// </summary>
        public const string GetForeignerUserByCode = RecruitJob + "/GetForeignerUserByCode";
        public const string GetForeignerUserAndCandidateDetailsByCode = RecruitJob + "/GetForeignerUserAndCandidateDetailsByCode";
        /// <summary>
        /// Resolves to "RecruitJob/GetForeignerUserByRecruitJobCode". The same action text also
        /// appears under RecruitJobStages further down, so the prefix alone tells the two apart.
        /// </summary>
        public const string GetForeignerUserByRecruitJobCode = RecruitJob + "/GetForeignerUserByRecruitJobCode";
        public const string GetForeignerJobStage = RecruitJob + "/GetForeignerJobStage";
        public const string GetApplyForJobById = RecruitJob + "/GetApplyForJobById";
        public const string GetRecruitJobPositionCodeList = RecruitJob + "/GetRecruitJobPositionCodeList";
        public const string GetRecruitJobCountry = RecruitJob + "/GetRecruitJobCountry";
        public const string GetRecruitJobEducations = RecruitJob + "/GetRecruitJobEducations";
        public const string GetRecruitJobNationalities = RecruitJob + "/GetRecruitJobNationalities";
        public const string GetJobDetails = RecruitJob + "/GetJobDetails";
        public const string GetRecruitJobDocumentTypes = RecruitJob + "/GetRecruitJobDocumentTypes";
        /// <summary>
        /// SaveJobDocumentTypes is the one Save path in the RecruitJob services group:
        /// "RecruitJob/SaveJobDocumentTypes".
        /// </summary>
        public const string SaveJobDocumentTypes = RecruitJob + "/SaveJobDocumentTypes";
        
        /* Interview Result */

        public const string InterviewResult = "InterviewResult";
        /// <summary>
        /// Interview result paths under "InterviewResult/".
        /// </summary>
        public const string GetInvitationResult = InterviewResult + "/GetInvitationResult";
        public const string SaveInterviewResult = InterviewResult + "/SaveInterviewResult";
        public const string GetCandidatesForInterviewResult = InterviewResult + "/GetCandidatesForInterviewResult";
        public const string GetInterviewDetails = InterviewResult + "/GetInterviewDetails";

        /* Recruit Job question   */
        public const string RecruitJobQuestion = "RecruitJobQuestion";
        /// <summary>
        /// Question paths scoped to a recruit job, under "RecruitJobQuestion/".
        /// </summary>
        public const string GetRecruitJobQuestionSearch = RecruitJobQuestion + "/GetRecruitJobQuestionSearch";
        public const string GetQuestionTemplateForRecruitJob = RecruitJobQuestion + "/GetQuestionTemplateForRecruitJob";
        public const string CheckRecruitJobAnswerExist = RecruitJobQuestion + "/CheckRecruitJobAnswerExist";


        /// <summary>
        /// Only Get paths exist here, for four kinds (closed, numeric range, date range,
        /// multi-choice), for example "RecruitJobQuestion/GetRecruitJobClosedQuestion". The
        /// constant names add a RecruitJob prefix to keep them apart from the QuestionTemplate
        /// names.
        /// </summary>
        public const string GetRecruitJobClosedQuestion = RecruitJobQuestion + "/GetRecruitJobClosedQuestion";
        public const string GetRecruitJobNumRangeQuestion = RecruitJobQuestion + "/GetRecruitJobNumRangeQuestion";
        public const string GetRecruitJobDateRangeQuestion = RecruitJobQuestion + "/GetRecruitJobDateRangeQuestion";
        public const string GetRecruitJobMultiChoiceQuestion = RecruitJobQuestion + "/GetRecruitJobMultiChoiceQuestion";
        public const string GetRecruitJobQuestionsCount = RecruitJobQuestion + "/GetRecruitJobQuestionsCount";
       
     

        /* Recruit Job stage  */
        public const string RecruitJobStages = "RecruitJobStages";
        /// <summary>
        /// Stage paths under "RecruitJobStages/".
        /// </summary>
        public const string GetForeignerJobStagesSearch = RecruitJobStages + "/GetForeignerJobStagesSearch";
        public const string UpdateForeignerJobStages = RecruitJobStages + "/UpdateForeignerJobStages";
        /// <summary>
        /// The constant's name does not match its action text. It resolves to
        /// "RecruitJobStages/GetForeignerUserByRecruitJobCode", which shares its action with
        /// GetForeignerUserByRecruitJobCode but differs in segment.
        /// </summary>
        public const string GetForeignerUserForRecruitJobStage = RecruitJobStages + "/GetForeignerUserByRecruitJobCode";
        public const string GetUsersForRecruitMent = RecruitJobStages + "/GetUsersForRecruitMent";

        /* Candidates status in apply for jobs  */
        public const string CandidatesStatus = "CandidatesStatus";
        /// <summary>
        /// Resolves to "CandidatesStatus/GetCandidatesAppliedJobsByRecJob". The CVBank group below
        /// has a similar action, GetAppliedJobsByRecJob, under its own segment.
        /// </summary>
        public const string GetCandidatesAppliedJobsByRecJob = CandidatesStatus + "/GetCandidatesAppliedJobsByRecJob";
        public const string GetCandidateApplyingStages = CandidatesStatus + "/GetCandidateApplyingStages";

        /* Recruit Employee Data */
        public const string RecruitEmployeeData = "RecruitEmployeeData";
        /// <summary>
        /// Candidate profile paths under "RecruitEmployeeData/", for contacts, references,
        /// experience, education, skills, trainings and certificates.
        /// </summary>
        public const string GetRecruitEmployeeContacts = RecruitEmployeeData + "/GetRecruitEmployeeContacts";
        public const string GetRecruitEmployeeReferences = RecruitEmployeeData + "/GetRecruitEmployeeReferences";
        public const string GetRecruitEmployeeExperiances = RecruitEmployeeData + "/GetRecruitEmployeeExperiances";
        /// <summary>
        /// The single-record experience read, "RecruitEmployeeData/GetEmployeeExperiance", sits
        /// beside the list read above it.
        /// </summary>
        public const string GetEmployeeExperiance = RecruitEmployeeData + "/GetEmployeeExperiance";
        public const string GetRecruitEmployeeEducations = RecruitEmployeeData + "/GetRecruitEmployeeEducations";
        public const string GetRecruitEmployeeSkills = RecruitEmployeeData + "/GetRecruitEmployeeSkills";
        public const string GetRecruitEmployeeTrainings = RecruitEmployeeData + "/GetRecruitEmployeeTrainings";
        public const string GetRecruitEmployeeCertificates = RecruitEmployeeData + "/GetRecruitEmployeeCertificates";
        /// <summary>
        /// Account actions also live under this segment, for example
        /// "RecruitEmployeeData/ForgotPassword".
        /// </summary>
        public const string EditForeignerUser = RecruitEmployeeData + "/EditForeignerUser";
        public const string ForgotPassword = RecruitEmployeeData + "/ForgotPassword";
        public const string GetRecruitEmployeeByForeignerUser = RecruitEmployeeData + "/GetRecruitEmployeeByForeignerUser";

        /* Undeclared Position Requests */
        public const string UndeclaredPosition = "UndeclaredPosition";
        /// <summary>
        /// Paths under "UndeclaredPosition/".
        /// </summary>
        public const string GetAllRecruitEmployeeUndeclaredPosition = UndeclaredPosition + "/GetAllRecruitEmployeeUndeclaredPosition";
        public const string CandidatesUndeclaredPosition = UndeclaredPosition + "/CandidatesUndeclaredPosition";
        public const string ApplyForJobOfUndeclaredPosition = UndeclaredPosition + "/ApplyForJobOfUndeclaredPosition";
        public const string GetUndeclaredPosition = UndeclaredPosition + "/GetUndeclaredPosition";


        /* Recruitment Term And Condition */
        public const string RecruitmentTermAndCondition = "RecruitmentTermAndCondition";
        /// <summary>
        /// Terms paths under "RecruitmentTermAndCondition/".
        /// </summary>
        public const string GetTermAndCondition = RecruitmentTermAndCondition + "/GetTermAndCondition";
        /// <summary>
        /// Resolves to "RecruitmentTermAndCondition/UpdateApproveTermsAndConditionsForAllUser".
        /// </summary>
        public const string UpdateApproveTermsAndConditionsForAllUser = RecruitmentTermAndCondition + "/UpdateApproveTermsAndConditionsForAllUser";
        public const string GetApproveTermsAndConditions = RecruitmentTermAndCondition + "/GetApproveTermsAndConditions";

        /* CV Bank */
        public const string CVBank = "CVBank";
        /// <summary>
        /// The experience add and edit paths for the CV bank, under "CVBank/".
        /// </summary>
        public const string AddEmployeeExperianceCv = CVBank + "/AddEmployeeExperianceCv";
        public const string EditEmployeeExperianceCv = CVBank + "/EditEmployeeExperianceCv";
        public const string GetCVBankSearch = CVBank + "/GetCVBankSearch";
        /// <summary>
        /// Resolves to "CVBank/GetAppliedJobsByRecJob".
        /// </summary>
        public const string GetAppliedJobsByRecJob = CVBank + "/GetAppliedJobsByRecJob";



        /* Interview Schedule */
        public const string GetCandidatesForInterviewSchedule = "InterviewSchedule/GetCandidatesForInterviewSchedule";
        /// <summary>
        /// This group has no segment constant, so each literal carries "InterviewSchedule/" itself.
        /// Changing the segment means editing all three strings.
        /// </summary>
        public const string GetInterviewSchedule = "InterviewSchedule/GetInterviewSchedule";
        public const string SaveInterviewSchedule = "InterviewSchedule/SaveInterviewSchedule";
        
        /* Responsible For Evaluation Stages */
        public const string GetAllUsersSearchEvaluationStages = "ResponsibleForEvaluationStages/GetAllSearch";
        /// <summary>
        /// Holds only the segment, "ResponsibleForEvaluationStages", with no action part. The
        /// search path above spells the same segment out again, as
        /// "ResponsibleForEvaluationStages/GetAllSearch", so the two literals must be kept in step
        /// by hand.
        /// </summary>
        public const string ToggleUserEvaluationResponsibility = "ResponsibleForEvaluationStages";

        /* Recruitment Common */
        public const string RecruitmentCommon = "RecruitmentCommon";
        /// <summary>
        /// Shared status and lookup paths under "RecruitmentCommon/", for example
        /// "RecruitmentCommon/GetKillerQuestionStatus".
        /// </summary>
        public const string GetKillerQuestionStatus = RecruitmentCommon + "/GetKillerQuestionStatus";
        public const string GetEvaluationStatus = RecruitmentCommon + "/GetEvaluationStatus";
        public const string GetResultStatus = RecruitmentCommon + "/GetResultStatus";
        public const string GetSymbol = RecruitmentCommon + "/GetSymbol";
        public const string GetRatingNumber = RecruitmentCommon + "/GetRatingNumber";
        public const string GetAiApprovalStatus = RecruitmentCommon + "/GetAiApprovalStatus";
        /// <summary>
        /// Resolves to "RecruitmentCommon/GetRecruitJobOfferStatus", a separate segment from the
        /// JobOffer group.
        /// </summary>
        public const string GetRecruitJobOfferStatus = RecruitmentCommon + "/GetRecruitJobOfferStatus";

        /* Job Position */
        public const string Job = "Job";
        /// <summary>
        /// Resolves to "Job/GetAllPosition".
        /// </summary>
        public const string GetAllPosition = Job + "/GetAllPosition";
        /// <summary>
        /// The constant's name does not match its action text. It resolves to "Job/GetAllSearch".
        /// </summary>
        public const string GetAllPositionSearch = Job + "/GetAllSearch";

        /*  Recruitment Dashboard*/
        public const string RecruitmentDashboard = "RecruitmentDashboard";
        /// <summary>
        /// Statistics paths under "RecruitmentDashboard/". The constants ending in Statistics and
        /// the candidate-list constants below them are separate actions.
        /// </summary>
        public const string GetAcceptedAndRejectedStatistics = RecruitmentDashboard + "/GetAcceptedAndRejectedStatistics";
        public const string GetAcceptedAndRejectedInStageStatistics = RecruitmentDashboard + "/GetAcceptedAndRejectedInStageStatistics";
        public const string GetHaveOfferStatistics = RecruitmentDashboard + "/GetHaveOfferStatistics";
        public const string GetHiredStatistics = RecruitmentDashboard + "/GetHiredStatistics";
        public const string GetCandidatesWithJobOffer = RecruitmentDashboard + "/GetCandidatesWithJobOffer";
        public const string GetCandidateAcceptedAndRejectedInJobs = RecruitmentDashboard + "/GetCandidateAcceptedAndRejectedInJobs";
        public const string GetCandidatesHired = RecruitmentDashboard + "/GetCandidatesHired";
        /// <summary>
        /// Resolves to "RecruitmentDashboard/GetCandidateAcceptedAndRejectedInStage".
        /// </summary>
        public const string GetCandidateAcceptedAndRejectedInStage = RecruitmentDashboard + "/GetCandidateAcceptedAndRejectedInStage";
        
        /* Evaluation_Interview_Stage */
        public const string EvaluationInterviewStage = "EvaluationInterviewStage";
        /// <summary>
        /// Stage lookups under "EvaluationInterviewStage/".
        /// </summary>
        public const string GetEvaluationInterviewStage = EvaluationInterviewStage + "/GetEvaluationInterviewStage";
        /// <summary>
        /// Resolves to "EvaluationInterviewStage/GetPersonalInterviewStageName".
        /// </summary>
        public const string GetPersonalInterviewStageName = EvaluationInterviewStage + "/GetPersonalInterviewStageName";

    }
}
