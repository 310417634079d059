/*
 * Declares the asynchronous operations of the performance-management area, grouped into regions:
 * catalog records (measure tools, company goals, goal types, objectives, KPI elements,
 * competencies, evaluations), appraisal settings and their periods, goal setting with forwarding
 * and approval, employee KPIs, monitoring, competency settings, approval signatures, employee
 * opinions and closing an evaluation. Every member returns a Task of WebApiResponse around its
 * payload, so a caller awaits the task and then reads the payload from that wrapper. The catalog
 * regions share one shape: a paged _Read that takes a search model, Get, Details and Remove by an
 * untyped key, Add and Edit that take and return the model, and an unpaged list getter. The later
 * regions use int codes of parent records, such as appraisalSettingCode or
 * appraisalSettingDetailCode, as their keys.
 */
using Models.BasicData;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using Models.PMS.PerformanceSystem.QuestionTemplate;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ERPWeb.Areas.PMS.IServices
{
    /// <summary>
    /// Any implementation must supply every member below with the exact generic return type,
    /// because callers depend on the WebApiResponse wrapper and on the paged or unpaged result
    /// shape each member declares.
    /// </summary>
    public interface IApiPerformanceSystemService
    {
        #region Related to measure tools
        /// <summary>
        /// Takes a PerformanceCommonSearchModel and returns one PagingResult page. The same search
        /// type is used by company goals, objectives, KPI elements, competency types, evaluation
        /// tracks and appraisal settings, so a change to that model affects every one of those
        /// searches.
        /// </summary>
        Task<WebApiResponse<PagingResult<MeasureToolModel>>> GetMeasureTools_Read(PerformanceCommonSearchModel search);
        /// <summary>
        /// The key is typed as object, so the compiler accepts any value; passing the key type that
        /// the implementation expects is up to the caller. The same holds for every Get, Details
        /// and Remove member that takes object.
        /// </summary>
        Task<WebApiResponse<MeasureToolModel>> GetMeasureTool(object key);
        /// <summary>
        /// Add and Edit take and return the same model type, so the result can replace the caller's
        /// copy, for example to pick up values set during saving.
        /// </summary>
        Task<WebApiResponse<MeasureToolModel>> AddMeasureTool(MeasureToolModel model);
        Task<WebApiResponse<MeasureToolModel>> EditMeasureTool(MeasureToolModel model);
        /// <summary>
        /// Removal reports its outcome as a bool inside the response wrapper rather than returning
        /// the removed model; every Remove member in this interface follows that rule.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveMeasureTool(object key);
        /// <summary>
        /// Unlike the _Read search, this returns the whole set as an IList with no paging and no
        /// filter, as the type list on the next member does.
        /// </summary>
        Task<WebApiResponse<IList<MeasureToolModel>>> GetMeasureToolList();
        Task<WebApiResponse<IList<MeasureToolTypeModel>>> GetMeasureToolTypeList();
        #endregion

        #region Related to CompanyGoal
        /// <summary>
        /// Same paged search shape as measure tools, using the shared PerformanceCommonSearchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompanyGoalModel>>> GetCompanyGoals_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<CompanyGoalModel>> GetCompanyGoal(object key);
        Task<WebApiResponse<CompanyGoalModel>> AddCompanyGoal(CompanyGoalModel model);
        Task<WebApiResponse<CompanyGoalModel>> EditCompanyGoal(CompanyGoalModel model);
        Task<WebApiResponse<bool>> RemoveCompanyGoal(object key);
        Task<WebApiResponse<IList<CompanyGoalModel>>> GetCompanyGoalList();

        /// <summary>
        /// A second single-record fetch beside GetCompanyGoal, taking the same untyped key and
        /// returning the same model type; the two are separate calls and neither is built on the
        /// other.
        /// </summary>
        Task<WebApiResponse<CompanyGoalModel>> GetCompanyGoalDetails(object key);

        #endregion

        #region Related to GoalType
        /// <summary>
        /// Goal types search with QuickSearchModel rather than PerformanceCommonSearchModel, as
        /// competencies, competency elements, evaluations and sub-evaluations also do, so callers
        /// must build the matching search type.
        /// </summary>
        Task<WebApiResponse<PagingResult<GoalTypeModel>>> GetGoalTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<GoalTypeModel>> GetGoalType(object key);
        Task<WebApiResponse<GoalTypeModel>> AddGoalType(GoalTypeModel model);
        Task<WebApiResponse<GoalTypeModel>> EditGoalType(GoalTypeModel model);
        Task<WebApiResponse<bool>> RemoveGoalType(object key);
        Task<WebApiResponse<IList<GoalTypeModel>>> GetGoalTypeList();
        #endregion

        #region Related to Objective
        Task<WebApiResponse<PagingResult<ObjectiveModel>>> GetObjectives_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<ObjectiveModel>> GetObjective(object key);
        Task<WebApiResponse<ObjectiveModel>> AddObjective(ObjectiveModel model);
        Task<WebApiResponse<ObjectiveModel>> EditObjective(ObjectiveModel model);
        Task<WebApiResponse<bool>> RemoveObjective(object key);
        Task<WebApiResponse<IList<ObjectiveModel>>> GetObjectiveList();
        Task<WebApiResponse<ObjectiveModel>> GetObjectiveDetails(object key);
        /// <summary>
        /// Filters by a department code passed as a string and returns a concrete List, whereas the
        /// unfiltered GetObjectiveList returns an IList.
        /// </summary>
        Task<WebApiResponse<List<ObjectiveModel>>> GetObjectiveListByDepartmentCode(string departmentCode);

        #endregion

        #region Related to KPIElement
        /// <summary>
        /// Paged KPI element search using the shared performance search model.
        /// </summary>
        Task<WebApiResponse<PagingResult<KPIElementModel>>> GetKPIElements_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<KPIElementModel>> GetKPIElement(object key);
        Task<WebApiResponse<KPIElementModel>> AddKPIElement(KPIElementModel model);
        Task<WebApiResponse<KPIElementModel>> EditKPIElement(KPIElementModel model);
        Task<WebApiResponse<bool>> RemoveKPIElement(object key);
        Task<WebApiResponse<IList<KPIElementModel>>> GetKPIElementList();
        Task<WebApiResponse<KPIElementModel>> GetKPIElementDetails(object key);
        /// <summary>
        /// Supplies the calculation-method choices as a separate list; it takes no parameter, so it
        /// does not depend on any KPI element.
        /// </summary>
        Task<WebApiResponse<IList<KPICalculationMethodModel>>> GetKPICalculationMethodList();
        /// <summary>
        /// Department-filtered variant of the KPI element list, keyed by the same string department
        /// code as the objective filter.
        /// </summary>
        Task<WebApiResponse<IList<KPIElementModel>>> GetKPIElementListByDepartmentCode(string departmentCode);
        #endregion

        #region Related to CompetencyType
        /// <summary>
        /// Competency types have the full catalog shape plus several list variants below that
        /// differ only in which related data the returned models carry.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompetencyTypeModel>>> GetCompetencyTypes_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<CompetencyTypeModel>> GetCompetencyType(object key);
        Task<WebApiResponse<CompetencyTypeModel>> AddCompetencyType(CompetencyTypeModel model);
        Task<WebApiResponse<CompetencyTypeModel>> EditCompetencyType(CompetencyTypeModel model);
        Task<WebApiResponse<bool>> RemoveCompetencyType(object key);
        Task<WebApiResponse<IList<CompetencyTypeModel>>> GetCompetencyTypeList();
        /// <summary>
        /// Returns CompetencyTypeModel like GetCompetencyTypeList; the two differ only in which
        /// call is made, so callers needing rule indicators must use this one.
        /// </summary>
        Task<WebApiResponse<IList<CompetencyTypeModel>>> GetCompetencyTypeWithRuleIndicatorsList();
        Task<WebApiResponse<IList<CompetencyRuleModel>>> GetCompetencyRuleList();
        Task<WebApiResponse<CompetencyTypeModel>> GetCompetencyTypeDetails(object key);
        /// <summary>
        /// Returns a different element type, CompetencyTypeWithRuleListModel, from the plain type
        /// list, so its results cannot be used where CompetencyTypeModel is expected.
        /// </summary>
        Task<WebApiResponse<IList<CompetencyTypeWithRuleListModel>>> GetCompetencyTypeWithRuleList();

        #endregion

        #region Related to Competency
        /// <summary>
        /// Paged competency search using QuickSearchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<CompetencyModel>>> GetCompetency_Read(QuickSearchModel search);
        Task<WebApiResponse<CompetencyModel>> GetCompetency(object key);
        Task<WebApiResponse<CompetencyModel>> AddCompetency(CompetencyModel model);
        Task<WebApiResponse<CompetencyModel>> EditCompetency(CompetencyModel model);
        Task<WebApiResponse<bool>> RemoveCompetency(object key);
        Task<WebApiResponse<IList<CompetencyModel>>> GetCompetencyList();
        Task<WebApiResponse<CompetencyModel>> GetCompetencyDetails(object key);
        #endregion

        #region Related to Competency Element
        Task<WebApiResponse<PagingResult<CompetencyElementModel>>> GetCompetencyElements_Read(QuickSearchModel search);
        Task<WebApiResponse<CompetencyElementModel>> GetCompetencyElement(object key);
        Task<WebApiResponse<CompetencyElementModel>> AddCompetencyElement(CompetencyElementModel model);
        Task<WebApiResponse<CompetencyElementModel>> EditCompetencyElement(CompetencyElementModel model);
        Task<WebApiResponse<bool>> RemoveCompetencyElement(object key);
        Task<WebApiResponse<IList<CompetencyElementModel>>> GetCompetencyElementList();
        Task<WebApiResponse<CompetencyElementModel>> GetCompetencyElementDetails(object key);
        /// <summary>
        /// Keyed by an int competency element code, unlike the object keys used by the element's
        /// own Get and Remove.
        /// </summary>
        Task<WebApiResponse<List<CompetencyElementSectionModel>>> GetCompetencyElementSection(int competencyElementCode);
        /// <summary>
        /// Sections are passed as one string together with the int element code; the interface
        /// fixes no format for that string, so the caller must build it the way the implementation
        /// reads it.
        /// </summary>
        Task<WebApiResponse<List<CompetencyElementPositionModel>>> CompetencyElementPositionsBySections(int competencyElementCode, string lstSections);
        /// <summary>
        /// Levels for one competency element, again keyed by its int code.
        /// </summary>
        Task<WebApiResponse<List<CompetencyElementLevelModel>>> CompetencyElementLevels(int competencyElementCode);
        #endregion

        #region Related to Evaluation
        /// <summary>
        /// Paged evaluation search using QuickSearchModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<EvaluationModel>>> GetEvaluations_Read(QuickSearchModel search);
        Task<WebApiResponse<EvaluationModel>> GetEvaluation(object key);
        Task<WebApiResponse<EvaluationModel>> AddEvaluation(EvaluationModel model);
        Task<WebApiResponse<EvaluationModel>> EditEvaluation(EvaluationModel model);
        Task<WebApiResponse<bool>> RemoveEvaluation(object key);
        Task<WebApiResponse<IList<EvaluationModel>>> GetEvaluationList();
        #endregion
        #region Related to SubEvaluation
        /// <summary>
        /// Sub-evaluations repeat the catalog shape of evaluations with their own model type.
        /// </summary>
        Task<WebApiResponse<PagingResult<SubEvaluationModel>>> GetSubEvaluations_Read(QuickSearchModel search);
        Task<WebApiResponse<SubEvaluationModel>> GetSubEvaluation(object key);
        Task<WebApiResponse<SubEvaluationModel>> AddSubEvaluation(SubEvaluationModel model);
        Task<WebApiResponse<SubEvaluationModel>> EditSubEvaluation(SubEvaluationModel model);
        Task<WebApiResponse<bool>> RemoveSubEvaluation(object key);
        Task<WebApiResponse<IList<SubEvaluationModel>>> GetSubEvaluationList();
        #endregion
        #region Get Selections

        /// <summary>
        /// Most members of this region take no arguments and return selection lists. LookUpModel
        /// here and LookupModel further down differ in letter case and are therefore separate
        /// types, so check which one a member returns before mapping results.
        /// </summary>
        Task<WebApiResponse<IList<LookUpModel>>> GetSection(string userSections);
        Task<WebApiResponse<IList<LookUpModel>>> GetUserType();
        Task<WebApiResponse<IList<LookUpModel>>> GetTrackUserType();
        Task<WebApiResponse<IList<LookUpModel>>> GetIndicatorType();
        Task<WebApiResponse<IList<ReportModel>>> GetReportsList();
        Task<WebApiResponse<IList<LookUpModel>>> GetAppraisalSettingEvaluationYear();
        Task<WebApiResponse<IList<LookUpModel>>> GetSubjectToEvaluateList();

        /// <summary>
        /// Department, position and security-user lists return their own model types rather than a
        /// lookup type.
        /// </summary>
        Task<WebApiResponse<IList<DepartmentModel>>> GetDepartmentsList();
        Task<WebApiResponse<IList<PositionModel>>> GetPositionsList();
        Task<WebApiResponse<IList<SecurityUserCustomModel>>> GetSecurityUserList();
        /// <summary>
        /// Narrows the security-user list by a free-text filter string.
        /// </summary>
        Task<WebApiResponse<IList<SecurityUserCustomModel>>> GetFilterSecurityUsers(string filter);
        /// <summary>
        /// The only member of this region that returns a single record, fetched by an int user
        /// code.
        /// </summary>
        Task<WebApiResponse<SecurityUserCustomModel>> GetSecurityUserById(int securityUserCode);
        /// <summary>
        /// These three department-based user queries share the same string parameter and return
        /// type, so only the choice of call decides which users come back.
        /// </summary>
        Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetSecurityUserByDepartmentCode(string departmentCode);
        Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetMangersByDepartmentCode(string departmentCode);
        Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetUserWithoutCurrentByDepartmentCode(string departmentCode);
        Task<WebApiResponse<IList<AppEvaluationTypeModel>>> GetEvaluationTypes();
        /// <summary>
        /// From here on this region returns LookupModel, the lower-case variant, not LookUpModel.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetDegrees();
        Task<WebApiResponse<IList<LookupModel>>> GetManagerEvaluatorTypesList();
        Task<WebApiResponse<IList<LookupModel>>> GetCourseList();
        Task<WebApiResponse<IList<LookupModel>>> GetElementTypeList();
        Task<WebApiResponse<IList<LookupModel>>> GetEvaluationTypeList();
        Task<WebApiResponse<IList<LookupModel>>> GetEmployeeEvaluationStatus();
        #endregion Get Selections
        #region Related to EvaluationTrack
        /// <summary>
        /// Evaluation tracks follow the catalog shape with the shared performance search model and
        /// add a Details fetch.
        /// </summary>
        Task<WebApiResponse<PagingResult<EvaluationTrackModel>>> GetEvaluationTrack_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<EvaluationTrackModel>> GetEvaluationTrack(object key);
        Task<WebApiResponse<EvaluationTrackModel>> AddEvaluationTrack(EvaluationTrackModel model);
        Task<WebApiResponse<EvaluationTrackModel>> EditEvaluationTrack(EvaluationTrackModel model);
        Task<WebApiResponse<bool>> RemoveEvaluationTrack(object key);
        Task<WebApiResponse<IList<EvaluationTrackModel>>> GetEvaluationTrackList();
        Task<WebApiResponse<EvaluationTrackModel>> GetEvaluationTrackDetails(object key);
        #endregion
        #region AppraisalSetting
        /// <summary>
        /// The paged read for appraisal settings drops the Get prefix but otherwise matches the
        /// catalog _Read shape.
        /// </summary>
        Task<WebApiResponse<PagingResult<AppraisalSettingModel>>> AppraisalSetting_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<AppraisalSettingModel>> GetAppraisalSetting(object key);
        Task<WebApiResponse<AppraisalSettingModel>> AddAppraisalSetting(AppraisalSettingModel model);
        Task<WebApiResponse<AppraisalSettingModel>> EditAppraisalSetting(AppraisalSettingModel model);
        Task<WebApiResponse<bool>> RemoveAppraisalSetting(object key);
        /// <summary>
        /// Details return AppraisalSettingForDetailModel, a different type from the
        /// AppraisalSettingModel that GetAppraisalSetting returns.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingForDetailModel>> GetAppraisalSettingDetails(object key);
        /// <summary>
        /// Takes and returns AppraisalSettingModel, as EditAppraisalSetting does; the two are
        /// separate calls with the same signature shape.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingModel>> UpdateSettingDetailView(AppraisalSettingModel model);

        /// <summary>
        /// Both filter queries are keyed by one int appraisal setting code and return the same
        /// element type; they differ only in which call is made.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingEmployeeFilterModel>>> GetAppraisalSettingEmployeeFilter(int appraisalSettingCode);
        Task<WebApiResponse<List<AppraisalSettingEmployeeFilterModel>>> GetAppSettingEmployeeOutFilter(int appraisalSettingCode);
        /// <summary>
        /// Saves a whole list of employee entries in one call and returns a list of the same
        /// element type.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingEmployeeModel>>> SaveAppraisalSettingEmployee(List<AppraisalSettingEmployeeModel> appraisalSettingEmployees);
        Task<WebApiResponse<AppraisalSettingUserResponsibleModel>> GetAppraisalSettingUserResponsible(int appraisalSettingCode);
        /// <summary>
        /// The responsible-user record is read and saved as a single model per appraisal setting
        /// code.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingUserResponsibleModel>> SaveAppraisalSettingUserResponsible(AppraisalSettingUserResponsibleModel model);

        Task<WebApiResponse<List<AppraisalSettingModel>>> GetAppraisalSettingList();
        /// <summary>
        /// Sub-evaluations attached to one appraisal setting, returned as SubEvaluationListModel
        /// rather than the catalog SubEvaluationModel.
        /// </summary>
        Task<WebApiResponse<List<SubEvaluationListModel>>> GetAppraisalSettingSubEvaluationList(int appraisalSettingCode);

        /// <summary>
        /// Paged question search with its own search model, the only paged read in the
        /// appraisal-setting region besides the setting search itself.
        /// </summary>
        Task<WebApiResponse<PagingResult<AppraisalSettingDetailQuestionModel>>> AppraisalSettingQuestions_Read(AppraisalSettingDetailQuestionSearchModel search);
        /// <summary>
        /// The question type code is nullable, so a caller may pass null and supply only the
        /// question code.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingDetailQuestionModel>>> GetQuestionTemplateForAppraisalSettingDetail(int? questionTypeCode, int appraisalSettingDetailQuestionCode);
        /// <summary>
        /// Saves a list of questions at once and returns a list of the same model type.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingDetailQuestionModel>>> SaveAppraisalSettingQuestion(List<AppraisalSettingDetailQuestionModel> models);
        /// <summary>
        /// Removal here takes an int question code rather than an object key.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAppraisalSettingQuestion(int appraisalSettingDetailQuestionCode);
        #endregion

        #region AppraisalSettingPeriod

        /// <summary>
        /// Periods are fetched, removed and detailed by object key but listed by int appraisal
        /// setting code.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingPeriodModel>> GetAppraisalSettingPeriodPeriod(object key);
        Task<WebApiResponse<AppraisalSettingPeriodModel>> AddAppraisalSettingPeriod(AppraisalSettingPeriodModel model);
        Task<WebApiResponse<AppraisalSettingPeriodModel>> EditAppraisalSettingPeriod(AppraisalSettingPeriodModel model);
        Task<WebApiResponse<bool>> RemoveAppraisalSettingPeriod(object key);
        /// <summary>
        /// This read takes an int setting code and returns a plain List, not a PagingResult, unlike
        /// the catalog searches.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingPeriodGridModel>>> AppraisalSettingPeriod_Read(int appraisalSettingCode);
        /// <summary>
        /// Returns AppraisalSettingPeriodByIdModel, which differs from the
        /// AppraisalSettingPeriodModel that the single get returns.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingPeriodByIdModel>> GetDetailsAppraisalSettingPeriod(object key);
        /// <summary>
        /// Returns period detail rows for an appraisal setting code as a separate call from the
        /// period list below it.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingPeriodDetailModel>>> GetAppraisalSettingDetailsForSavePeriod(int appraisalSettingCode);
        Task<WebApiResponse<List<AppraisalSettingPeriodListModel>>> GetAppraisalSettingPeriodList(int appraisalSettingCode);


        #endregion

        #region AppraisalGoalSetting
        /// <summary>
        /// Takes the shared performance search model but returns a plain List, so callers get no
        /// paging metadata.
        /// </summary>
        Task<WebApiResponse<List<AppraisalGoalSettingModel>>> AppraisalGoalSetting_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<AppraisalGoalSettingModel>> GetAppraisalGoalSetting(object key);
        Task<WebApiResponse<AppraisalGoalSettingModel>> AddAppraisalGoalSetting(AppraisalGoalSettingModel model);
        Task<WebApiResponse<AppraisalGoalSettingModel>> EditAppraisalGoalSetting(AppraisalGoalSettingModel model);
        Task<WebApiResponse<bool>> RemoveAppraisalGoalSetting(object key);
        Task<WebApiResponse<AppraisalGoalSettingModel>> GetAppraisalGoalSettingDetails(object key);
        /// <summary>
        /// Responsible users are saved one model at a time but read back as a list for a goal
        /// setting detail code.
        /// </summary>
        Task<WebApiResponse<AppraisalGoalSettingResponsibleModel>> SaveAppraisalGoalSettingDetailResponsible(AppraisalGoalSettingResponsibleModel model);
        Task<WebApiResponse<List<AppraisalGoalSettingResponsibleModel>>> GetAppraisalGoalSettingDetailResponsible(int appraisalGoalSettingDetailCode);
        /// <summary>
        /// The mail-sending members return only a bool, so the wrapper gives no per-recipient
        /// detail.
        /// </summary>
        Task<WebApiResponse<bool>> SendGoalMail(int appraisalGoalSettingDetailCode);
        Task<WebApiResponse<bool>> SendGoalsToDepartmentManagers(int appraisalGoalSettingDetailCode);
        /// <summary>
        /// Deletes a responsible entry by its own int code, not by the detail code used to list
        /// them.
        /// </summary>
        Task<WebApiResponse<bool>> DeleteAppraisalGoalSettingDetailResponsible(int responsibleCode);
        #endregion AppraisalGoalSetting

        #region GoalSettingDetail

        /// <summary>
        /// Goal objectives use the same unpaged List result with the shared search model as goal
        /// settings.
        /// </summary>
        Task<WebApiResponse<List<AppraisalGoalObjectiveModel>>> AppraisalGoalObjective_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetAppraisalGoalObjective(object key);
        Task<WebApiResponse<AppraisalGoalObjectiveModel>> AddAppraisalGoalObjective(AppraisalGoalObjectiveModel model);
        Task<WebApiResponse<AppraisalGoalObjectiveModel>> EditAppraisalGoalObjective(AppraisalGoalObjectiveModel model);
        Task<WebApiResponse<bool>> RemoveAppraisalGoalObjective(object key);
        Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetAppraisalGoalObjectiveDetails(object key);

        /// <summary>
        /// Keyed by the goal setting code, not by an objective key.
        /// </summary>
        Task<WebApiResponse<bool>> SendGoalObjectiveMail(int appraisalGoalSettingCode);
        #endregion GoalSettingDetail

        #region GoalSettingDetailKPI
        /// <summary>
        /// Objective KPIs are saved as a list and read back as a list keyed by an int objective
        /// detail code.
        /// </summary>
        Task<WebApiResponse<List<AppraisalGoalObjectiveKPIModel>>> SaveAppraisalGoalObjectiveKPI(List<AppraisalGoalObjectiveKPIModel> model);
        Task<WebApiResponse<List<AppraisalGoalObjectiveKPIModel>>> GetAppraisalGoalObjectiveKPI(int appraisalGoalObjectiveDetailCode);

        /// <summary>
        /// Takes a goal detail code and a department code and returns a single objective model.
        /// </summary>
        Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetDataForAdd(int appraisalGoalDetailCode, string departmentCode);
        #endregion GoalSettingDetailKPI

        #region ForwardGoalObjectiveWeight
        /// <summary>
        /// Forwarding is split into separate calls: save the forward record, update its status,
        /// change the target user and read the current target user id.
        /// </summary>
        Task<WebApiResponse<AppraisalGoalObjectiveForwardModel>> SaveForwardGoalObjective(AppraisalGoalObjectiveForwardModel model);
        Task<WebApiResponse<bool>> SaveForwardStatus(int appraisalGoalObjectiveCode);

        Task<WebApiResponse<bool>> UpdateForwardUser(int appraisalGoalObjectiveCode, int forwardToUserId);

        /// <summary>
        /// Returns the target user id as a plain int inside the wrapper.
        /// </summary>
        Task<WebApiResponse<int>> GetForwardUserId(int appraisalGoalObjectiveCode);

        #endregion ForwardGoalObjectiveWeight

        #region ApproveGoalObjective

        #region ApproveAppraisalObjective

        /// <summary>
        /// Same unpaged search shape as goal objectives, with the approve model type.
        /// </summary>
        Task<WebApiResponse<List<ApproveAppraisalObjectiveModel>>> ApproveAppraisalObjective_Read(PerformanceCommonSearchModel search);
        Task<WebApiResponse<ApproveAppraisalObjectiveModel>> GetApproveAppraisalObjective(object key);
        Task<WebApiResponse<ApproveAppraisalObjectiveModel>> AddApproveAppraisalObjective(ApproveAppraisalObjectiveModel model);
        Task<WebApiResponse<ApproveAppraisalObjectiveModel>> EditApproveAppraisalObjective(ApproveAppraisalObjectiveModel model);
        Task<WebApiResponse<bool>> RemoveApproveAppraisalObjective(object key);
        Task<WebApiResponse<ApproveAppraisalObjectiveModel>> GetApproveAppraisalObjectiveDetails(object key);
        /// <summary>
        /// Mirrors GetDataForAdd, with the same two parameters, but returns the approve model type.
        /// </summary>
        Task<WebApiResponse<ApproveAppraisalObjectiveModel>> ApproveAppraisalObjectiveDataForAdd(int appraisalGoalDetailCode, string departmentCode);

        #endregion ApproveAppraisalObjective

        #region ApproveAppraisalObjectiveDetail

        /// <summary>
        /// Despite the Get prefix of a single fetch, this returns a list of approve models for one
        /// goal objective code.
        /// </summary>
        Task<WebApiResponse<List<ApproveAppraisalObjectiveModel>>> GetByAppraisalGoalObjectiveCode(int appraisalGoalObjectiveCode);
        /// <summary>
        /// Handles one detail model per call, while the next member takes a whole list.
        /// </summary>
        Task<WebApiResponse<ApproveAppraisalObjectiveDetailModel>> ApproveAppraisalObjectiveDetail(ApproveAppraisalObjectiveDetailModel model);
        Task<WebApiResponse<List<ApproveAppraisalObjectiveDetailModel>>> SaveApproveAppraisalObjectiveDetailList(List<ApproveAppraisalObjectiveDetailModel> model);

        #endregion ApproveAppraisalObjectiveDetail

        #region ApproveAppraisalObjectiveWeight

        /// <summary>
        /// Weights are sent as a list of save models and come back as a list of the same type.
        /// </summary>
        Task<WebApiResponse<List<ApproveAppraisalObjectiveSaveWeightModel>>> SaveWeightForGoal(List<ApproveAppraisalObjectiveSaveWeightModel> model);
        #endregion ApproveAppraisalObjectiveWeight

        #endregion ApproveGoalObjective

        #region AppraisalEmployeeKPI

        /// <summary>
        /// Unpaged employee KPI search using the shared performance search model.
        /// </summary>
        Task<WebApiResponse<List<AppraisalEmployeeKPIGridModel>>> AppraisalEmployeeKPI_Read(PerformanceCommonSearchModel search);
        /// <summary>
        /// KPI lists are keyed by a department code string together with an appraisal setting code.
        /// </summary>
        Task<WebApiResponse<List<AppraisalGoalObjectiveKPIListModel>>> GetAppraisalObjectiveKPI(string departmentCode, int appraisalSettingCode);
        Task<WebApiResponse<List<AppraisalSubEvaluationListModel>>> GetAllSubEvaluationKpiByAppSettingCode(int appraisalSettingCode);
        /// <summary>
        /// All four int codes are required, so a caller must already hold the setting,
        /// sub-evaluation, KPI element and objective detail codes.
        /// </summary>
        Task<WebApiResponse<List<AppraisalEmployeeKPIModel>>> GetSubEvaluationEmployeeKpi(int appraisalSettingCode, int subEvaluationCode, int kpiElementCode, int objectiveDetailCode);
        /// <summary>
        /// Adds employee KPIs through one master model and returns the same master type.
        /// </summary>
        Task<WebApiResponse<AppraisalEmployeeKPIMasterAddModel>> AddAppraisalEmployeeKPI(AppraisalEmployeeKPIMasterAddModel model);

        Task<WebApiResponse<List<AppraisalEmployeeSubVerifyKPIWeightModel>>> GetEmployeeVerifyKPIWeight(int appraisalSettingCode);
        /// <summary>
        /// Saves weights through a master add model; the parameter name starts with a capital
        /// letter, unlike the other parameters in this interface.
        /// </summary>
        Task<WebApiResponse<VerifyKPIWeightMasterAddModel>> SaveVerifyKPIWeight(VerifyKPIWeightMasterAddModel VerifyKPIWeightMasterAdd);
        /// <summary>
        /// Submits by department code and appraisal setting code and reports only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SubmitEmployeeKPI(string departmentCode, int appraisalSettingCode);
        #endregion AppraisalEmployeeKPI


        #region MonitorAppraisal

        /// <summary>
        /// The monitoring calls narrow step by step: goals of a setting, departments of a goal
        /// setting detail, objectives of a department, KPIs of an objective detail and employees of
        /// one KPI.
        /// </summary>
        Task<WebApiResponse<List<MonitorAppraisalSettingGoalModel>>> GetAllAppraisalSettingGoals(int appraisalSettingCode);

        Task<WebApiResponse<List<MonitorDepartmentModel>>> GetGoalDepartments(int appraisalGoalSettingDetailCode);

        /// <summary>
        /// Needs the goal setting detail code, the department code and the appraisal setting code
        /// together.
        /// </summary>
        Task<WebApiResponse<List<MonitorObjectiveModel>>> GetDepartmentObjectives(int appraisalGoalSettingDetailCode, string departmentCode, int appraisalSettingCode);

        Task<WebApiResponse<List<MonitorObjectiveKPIModel>>> GetObjectiveKPIs(int appraisalGoalObjectiveDetailCode);

        /// <summary>
        /// Employees are selected by objective detail code plus KPI element code.
        /// </summary>
        Task<WebApiResponse<List<MonitorGetKPIEmployeeModel>>> GetKPIEmployees(int appraisalGoalObjectiveDetailCode, int kPIElementCode);

        Task<WebApiResponse<bool>> SendEmployeesMail(int appraisalGoalSettingCode);
        /// <summary>
        /// Returns the list of monitorable settings with no parameter.
        /// </summary>
        Task<WebApiResponse<List<MonitorAppraisalSettingListModel>>> GetMonitorAppraisalSettingList();
        #endregion
        #region CheckReferenceKPI
        /// <summary>
        /// The appraisal setting code is nullable, so the read can be called without one.
        /// </summary>
        Task<WebApiResponse<List<CheckReferenceKPIGridModel>>> CheckReferenceKPI_Read(int? appraisalSettingCode);
        /// <summary>
        /// Saves a list of reference checks and returns a list of the same type.
        /// </summary>
        Task<WebApiResponse<List<CheckReferenceKPIAddModel>>> SaveACheckReferenceKPI(List<CheckReferenceKPIAddModel> model);
        /// <summary>
        /// Evaluation categories for one appraisal setting code.
        /// </summary>
        Task<WebApiResponse<List<EvaluationCategoryListModel>>> GetEvaluationCategories(int appraisalSettingCode);
        #endregion

        #region AppEmployeeEvaluation

        /// <summary>
        /// Type is a required byte, while evaluation status and employee id are nullable and may be
        /// passed as null.
        /// </summary>
        Task<WebApiResponse<List<AppEmployeeEvaluationGridModel>>> EmployeeEvaluation_Read(int appraisalSettingCode, byte type, byte? evaluationStatus, int? employeeId);
        Task<WebApiResponse<AppEmployeeEvaluationGetModel>> GetEmployeeToEvaluate(int appraisalEmployeeSubEvaluationCode);
        Task<WebApiResponse<List<AppEmployeeEvaluationAddModel>>> SaveEmployeeToEvaluate(List<AppEmployeeEvaluationAddModel> model);
        /// <summary>
        /// Takes an employee code, while the self-evaluation variants below take no employee code
        /// at all.
        /// </summary>
        Task<WebApiResponse<CompetencyEvaluationMasterModel>> GetCompetencyTypeEvaluation(int appraisalSettingDetailCode,int periodCode, int employeeCode, int competencyCategoryType);
        Task<WebApiResponse<List<CompetencyEvaluationModel>>> GetEmployeeCompetencyEvaluation(int competencySettingCode, int employeeCode,int periodCode);
        /// <summary>
        /// Same as the competency-type evaluation call above but without employeeCode.
        /// </summary>
        Task<WebApiResponse<CompetencyEvaluationMasterModel>> GetCompetencyTypeSelfEvaluation(int appraisalSettingDetailCode, int periodCode, int competencyCategoryType);
        /// <summary>
        /// Self variant of the employee competency evaluation, again without employeeCode.
        /// </summary>
        Task<WebApiResponse<List<CompetencyEvaluationModel>>> GetCompetencySelfEvaluation(int competencySettingCode, int periodCode);

        /// <summary>
        /// All five parameters are required ints and select one survey for an employee.
        /// </summary>
        Task<WebApiResponse<EmployeeAppraisalSurveyModel>> GetSurveyQuestionAnswer(int employeeCode, int appraisalSettingDetailCode, int subEvaluationCode, int evaluationType, int competencyCategoryType);
        #endregion AppEmployeeEvaluation

        #region CompetencySetting
        /// <summary>
        /// Competency settings are searched by appraisal setting code and loaded by appraisal
        /// setting detail code.
        /// </summary>
        Task<WebApiResponse<List<CompetencySettingGridModel>>> GetCompetencySettingSearch(int appraisalSettingCode);
        Task<WebApiResponse<CompetencySettingByIdMasterModel>> GetCompetencySetting(int appraisalSettingDetailCode);
        Task<WebApiResponse<List<CompetencySettingModel>>> SaveCompetencySetting(List<CompetencySettingModel> model);
        /// <summary>
        /// Submission is keyed by the detail code and reports only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SubmitSubCompetencySetting(int appraisalSettingDetailCode);

        /// <summary>
        /// The type setting is loaded by competency setting code and its detail by type setting
        /// code, a parent-to-child chain of codes.
        /// </summary>
        Task<WebApiResponse<CompetencyTypeSettingByIdMasterModel>> GetCompetencyTypeSetting(int appraisalCompetencySettingCode);
        Task<WebApiResponse<List<CompetencyTypeSettingModel>>> SaveCompetencyTypeSetting(List<CompetencyTypeSettingModel> model);
        Task<WebApiResponse<CompetencyTypeSettingDetailByIdMasterModel>> GetCompetencyTypeSettingDetail(int appraisalCompetencyTypeSettingCode);
        Task<WebApiResponse<List<CompetencyTypeSettingDetailModel>>> SaveCompetencyTypeSettingDetail(List<CompetencyTypeSettingDetailModel> model);
        /// <summary>
        /// Saves manager evaluation detail rows as a list and returns the same element type.
        /// </summary>
        Task<WebApiResponse<List<CompetencyTypeSettingManagerDetailModel>>> SaveCompetencyManagerEvaluationSettingDetail(List<CompetencyTypeSettingManagerDetailModel> model);

        /// <summary>
        /// Attendance settings are loaded by competency setting code and saved as a list.
        /// </summary>
        Task<WebApiResponse<CompetencySettingAttendanceByIdMasterModel>> GetCompetencySettingAttendance(int appraisalCompetencySettingCode);
        Task<WebApiResponse<List<CompetencySettingAttendanceModel>>> SaveCompetencySettingAttendance(List<CompetencySettingAttendanceModel> model);

        Task<WebApiResponse<List<LookupModel>>> GetAttendanceRulesTypes();

        /// <summary>
        /// Returns periods for a sub-evaluation detail, reusing AppraisalSettingPeriodListModel
        /// from the period region.
        /// </summary>
        Task<WebApiResponse<List<AppraisalSettingPeriodListModel>>> GetSubEvaluationPeriods(int appraisalSettingDetailCode);

        #region CompetencyParticipation


        /// <summary>
        /// Participant user types for competency settings, returned as LookupModel.
        /// </summary>
        Task<WebApiResponse<List<LookupModel>>> GetCompetencySettingUserType();
        
        
        Task<WebApiResponse<CompetencyManagerEvaluationModel>> GetCompetencyManagerEvaluation(int competencyTypeSettingDetailCode);
        /// <summary>
        /// Takes and returns CompetencyManagerEvaluationAddModel, the add type, not the model that
        /// the get above returns.
        /// </summary>
        Task<WebApiResponse<CompetencyManagerEvaluationAddModel>> SaveCompetencyManagerEvaluation(CompetencyManagerEvaluationAddModel model);
        /// <summary>
        /// Both appraisal-level saves take and return AppraisalSettingManagerEvaluationModel and
        /// differ only in which call is made.
        /// </summary>
        Task<WebApiResponse<AppraisalSettingManagerEvaluationModel>> SaveAppraisalSettingManagerEvaluation(AppraisalSettingManagerEvaluationModel model);
        Task<WebApiResponse<AppraisalSettingManagerEvaluationModel>> SaveAllCompetencyManagerEvaluation(AppraisalSettingManagerEvaluationModel model);
        Task<WebApiResponse<bool>> RemoveCompetencyManagerUser(int id);
        /// <summary>
        /// The manager user code is nullable, so it may be passed as null together with the
        /// required type setting detail code.
        /// </summary>
        Task<WebApiResponse<List<CompetencyManagerUserEmployeeListModel>>> GetCompetencyManagerUserEmployees(int competencyTypeSettingDetailCode, int? competencyManagerUserCode);
        Task<WebApiResponse<List<CompetencyManagerUserListModel>>> GetListCompetencyManagerUsers(int competencyTypeSettingDetailCode);
        /// <summary>
        /// Same nullable manager code, but keyed by appraisal setting detail code instead of type
        /// setting detail code.
        /// </summary>
        Task<WebApiResponse<List<CompetencyManagerUserEmployeeListModel>>> GetAppraisalSettingManagerUserEmployees(int appraisalSettingDetailCode, int? competencyManagerUserCode);
        Task<WebApiResponse<List<CompetencySettingShowEmployeeGridModel>>> GetAllCompetencySettingShowEmployeeSearch(int appraisalSettingDetailCode);
        /// <summary>
        /// Loads one employee's competency setting view from a detail code plus an employee code.
        /// </summary>
        Task<WebApiResponse<CompetencySettingShowEmployeeMasterModel>> GetCompetencySettingEmployee(int appraisalSettingDetailCode, int employeeCode);
        /// <summary>
        /// Saves an employee's competency evaluation through one master save model.
        /// </summary>
        Task<WebApiResponse<CompetencyEvaluationMasterSaveModel>> SaveEmployeeCompetencyEvaluation(CompetencyEvaluationMasterSaveModel model);
        #endregion CompetencyParticipation


        #endregion CompetencySetting

        #region CompetencyApprovalSignature

        /// <summary>
        /// Approval searches take their own search model, which the employee opinion search below
        /// also uses.
        /// </summary>
        Task<WebApiResponse<List<CompetencyApprovalSignatureIndexModel>>> GetCompetencyApprovalSearch(CompetencyApprovalSearchModel search);
        Task<WebApiResponse<CompetencyTypeEvaluationMasterModel>> GetApprovalCompetencyEvaluationType(int competencyApprovalSignCode);
        /// <summary>
        /// Needs both an approval code and a competency setting code to return element details.
        /// </summary>
        Task<WebApiResponse<List<CompetencyEvaluationDetailModel>>> GetApprovalCompetenciesWithEmlement(int competencyApprovalCode, int competencySettingCode);
        Task<WebApiResponse<CompetencyApprovalSaveModel>> SaveCompetencyApprovalSignature(CompetencyApprovalSaveModel model);
        /// <summary>
        /// Saves survey answers as a list and reports only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SaveEmployeeEvaluationSurveyAnswer(List<EmployeeEvaluationSurveyAnswerModel> questionLst);


        #endregion

        #region EmployeeOpinion

        /// <summary>
        /// Shares CompetencyApprovalSearchModel with the approval signature search but returns
        /// opinion index rows.
        /// </summary>
        Task<WebApiResponse<List<EmployeeOpinionIndexModel>>> GetAllEmployeeOpinionSearch(CompetencyApprovalSearchModel search);
        Task<WebApiResponse<EmployeeOpinionPrepareModel>> GetPrepareEmployeeOpinion(int competencyApprovalCode);
        /// <summary>
        /// Takes the approval code and an int evaluator value.
        /// </summary>
        Task<WebApiResponse<List<EmpOpinionCompetencyEvaluationDetailModel>>> GetEmployeeOpinionCompetenciesEmlements(int competencyApprovalCode, int evaluator);
        /// <summary>
        /// Saves a list of opinions and returns only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SaveEmployeeOpinion(List<EmployeeOpinionEvaluationSaveModel> listOpinion);

        #endregion

        #region Close evaluation

        /// <summary>
        /// Reads evaluations to close for one setting, period and sub-evaluation; none of the three
        /// codes is nullable.
        /// </summary>
        Task<WebApiResponse<List<CloseEvaluationModel>>> GetCloseEvaluation_Read(int appraisalSettingCode, int appraisalSettingPeriodCode, int subEvaluationCode);

        /// <summary>
        /// Takes the same three codes as the read above and reports only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SaveClosedEvaluation(int appraisalSettingCode, int appraisalSettingPeriodCode, int subEvaluationCode);
        #endregion
    }
}
