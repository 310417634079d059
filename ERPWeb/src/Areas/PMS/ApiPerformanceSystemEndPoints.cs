/*
 * Gathers the PMS area's Controller/Action path strings as static read-only properties, one block
 * per controller segment, covering measure tools, goals, objectives, KPIs, competencies,
 * evaluations, appraisal settings, goal and objective workflow, monitoring and closing. Each
 * property is an expression-bodied getter, so its string is produced on every read instead of
 * being fixed at compile time like the consts in ApiEndPoints. Most values are literals, but parts
 * of the PMSCommon, AppraisalSetting and CompetencySetting groups append "/Action" to a base
 * property, so editing that base moves every member built from it.
 */
namespace ERPWeb.Areas.PMS
{
    /// <summary>
    /// Because these are properties rather than consts, none of them can appear where C# needs a
    /// constant, such as attribute arguments, switch case labels or default parameter values.
    /// </summary>
    public class ApiPerformanceSystemEndPoints
    {
        #region 

        /// <summary>
        /// Bare controller segment with no action; the members after it spell the MeasureTool
        /// prefix out literally instead of reading this property, so changing it alone leaves their
        /// paths untouched.
        /// </summary>
        public static string MeasureTool => "MeasureTool";
        public static string GetMeasureToolSearch => "MeasureTool/GetMeasureToolSearch";
        public static string GetMeasureToolList => "MeasureTool/GetMeasureToolList";   
        #endregion

        #region 
        /// <summary>
        /// Uses the same MeasureTool controller segment as the block above even though it sits in a
        /// region of its own.
        /// </summary>
        public static string GetMeasureToolTypeList => "MeasureTool/GetMeasureToolTypeList";

        #endregion

        public static string CompanyGoal => "CompanyGoal";   
        public static string GetCompanyGoalSearch => "CompanyGoal/GetCompanyGoalSearch";
        public static string GetCompanyGoalList => "CompanyGoal/GetCompanyGoalList";
        /// <summary>
        /// Property name and action differ: the action is GetDetails, which is also the action of
        /// Objective, KPIElement, CompetencyType, Competency, CompetencyElement, EvaluationTrack,
        /// AppraisalSetting, AppraisalSettingPeriod, AppraisalGoalSetting, AppraisalGoalObjective
        /// and ApproveAppraisalObjective, so only the controller segment tells these twelve paths
        /// apart.
        /// </summary>
        public static string CompanyGoalDetails => "CompanyGoal/GetDetails";

        public static string GoalType => "GoalType";
        public static string GetGoalTypeSearch => "GoalType/GetGoalTypeSearch";
        public static string GetGoalTypeList => "GoalType/GetGoalTypeList";
       
        public static string Objective => "Objective";
        public static string GetObjectiveSearch => "Objective/GetObjectiveSearch";
        public static string GetObjectiveList => "Objective/GetObjectiveList";
        public static string ObjectiveDetails => "Objective/GetDetails";
        /// <summary>
        /// Objective and KPIElement (below) each have their own ByDepartmentCode action; the two
        /// strings differ only in the controller and list name.
        /// </summary>
        public static string GetObjectiveListByDepartmentCode => "Objective/GetObjectiveListByDepartmentCode";
        
        public static string KPIElement => "KPIElement";
        public static string GetKPIElementSearch => "KPIElement/GetKPIElementSearch";
        public static string GetKPIElementList => "KPIElement/GetKPIElementList";
        public static string GetKPIElementDetails => "KPIElement/GetDetails";
        /// <summary>
        /// Calculation methods are listed through the KPIElement controller segment, not a segment
        /// of their own.
        /// </summary>
        public static string GetKPICalculationMethodList => "KPIElement/GetKPICalculationMethodList";
        public static string GetKPIElementListByDepartmentCode => "KPIElement/GetKPIElementListByDepartmentCode";

        //cmp
        public static string CompetencyType => "CompetencyType";
        /// <summary>
        /// None of the CompetencyType paths read the bare CompetencyType property; each repeats the
        /// prefix as a literal.
        /// </summary>
        public static string GetCompetencyTypeSearch => "CompetencyType/GetCompetencyTypeSearch";
        public static string GetCompetencyTypeList => "CompetencyType/GetCompetencyTypeList";
        /// <summary>
        /// This string and GetCompetencyTypeWithRuleList below differ only by the word Indicators,
        /// so callers must pick the exact property they mean.
        /// </summary>
        public static string GetCompetencyTypeWithRuleIndicatorsList => "CompetencyType/GetCompetencyTypeWithRuleIndicatorsList";
        public static string GetCompetencyRuleList => "CompetencyType/GetCompetencyRuleList";
        public static string GetCompetencyTypeDetails=> "CompetencyType/GetDetails";
        public static string GetCompetencyTypeWithRuleList=> "CompetencyType/GetCompetencyTypeWithRuleList";

        public static string Competency => "Competency";
        public static string GetCompetencySearch => "Competency/GetCompetencySearch";
        public static string GetCompetencyList => "Competency/GetCompetencyList";
        public static string GetCompetencyDetails => "Competency/GetDetails";

        public static string CompetencyElement => "CompetencyElement";
        public static string GetCompetencyElementSearch => "CompetencyElement/GetCompetencyElementSearch";
        public static string GetCompetencyElementList => "CompetencyElement/GetCompetencyElementList";
        public static string GetCompetencyElementDetails => "CompetencyElement/GetDetails";
        public static string GetLstCompetencyElementSections => "CompetencyElement/GetLstCompetencyElementSections";
        public static string CompetencyElementPositionsBySections => "CompetencyElement/CompetencyElementPositionsBySections";
        /// <summary>
        /// The property name drops the Get and Lst parts that the action segment
        /// GetLstCompetencyElementLevels keeps.
        /// </summary>
        public static string CompetencyElementLevels=> "CompetencyElement/GetLstCompetencyElementLevels";

        public static string Evaluation => "Evaluation";
        public static string GetEvaluationSearch => "Evaluation/GetEvaluationSearch";
        public static string GetEvaluationList => "Evaluation/GetEvaluationList";

        public static string SubEvaluation => "SubEvaluation";
        public static string GetSubEvaluationSearch => "SubEvaluation/GetSubEvaluationSearch";
        public static string GetSubEvaluationList => "SubEvaluation/GetSubEvaluationList";

        /// <summary>
        /// Base segment for the block below; each member concatenates "/Action" at read time, so
        /// GetSections yields "PMSCommon/GetSections", the same text as ApiEndPoints.GetSections.
        /// </summary>
        public static string PMSCommon => "PMSCommon";
        public static string  GetSections =>PMSCommon+ "/GetSections";
        public static string GetUserType =>PMSCommon+"/GetUserType";
        public static string GetTrackUserType =>PMSCommon+"/GetTrackUserType";
        public static string GetIndicatorType =>PMSCommon+"/GetIndicatorType";
        public static string GetReportsList =>PMSCommon+"/GetReportsList";
        /// <summary>
        /// Despite the AppraisalSetting prefix in its name, this path is built on PMSCommon, not on
        /// the AppraisalSetting segment.
        /// </summary>
        public static string GetAppraisalSettingEvaluationYear =>PMSCommon+"/GetAppraisalSettingEvaluationYear";
        public static string GetSubjectToEvaluateList =>PMSCommon+"/GetSubjectToEvaluateList";
        public static string GetDepartmentsList =>PMSCommon+"/GetDepartmentsList";
        public static string GetPositionsList =>PMSCommon+"/GetPositionsList";
        public static string GetSecurityUserList =>PMSCommon+"/GetSecurityUserList";
        public static string GetFilterSecurityUsers =>PMSCommon+"/GetFilterSecurityUsers";
        public static string GetSecurityUserById =>PMSCommon+"/GetSecurityUserById";        
        public static string GetSecurityUserByDepartmentCode =>PMSCommon + "/GetSecurityUserByDepartmentCode";
        public static string GetMangersByDepartmentCode => PMSCommon + "/GetMangersByDepartmentCode";
        public static string GetUserWithoutCurrentByDepartmentCode => PMSCommon + "/GetUserWithoutCurrentByDepartmentCode";
        /// <summary>
        /// GetEvaluationTypes and GetEvaluationTypeList (below) are separate actions on the same
        /// PMSCommon segment and produce different strings.
        /// </summary>
        public static string GetEvaluationTypes =>PMSCommon + "/GetEvaluationTypes";
        public static string GetDegrees =>PMSCommon + "/GetDegrees";
        public static string GetManagerEvaluatorTypesList => PMSCommon + "/GetManagerEvaluatorTypesList"; 
        public static string GetCourseList => PMSCommon + "/GetCourseList";
        public static string GetElementTypeList => PMSCommon + "/GetElementTypeList";
        public static string GetEvaluationTypeList => PMSCommon + "/GetEvaluationTypeList";
        public static string GetEmployeeEvaluationStatus => PMSCommon + "/GetEmployeeEvaluationStatus";

        public static string EvaluationTrack => "EvaluationTrack";
        public static string GetEvaluationTrackSearch => "EvaluationTrack/GetEvaluationTrackSearch";
        public static string GetEvaluationTrackList => "EvaluationTrack/GetEvaluationTrackList";
        /// <summary>
        /// The property name repeats Get; the action segment itself is GetDetails.
        /// </summary>
        public static string GetEvaluationTrackGetDetails => "EvaluationTrack/GetDetails";

        public static string AppraisalSetting => "AppraisalSetting";        
        public static string GetAppraisalSettingSearch => "AppraisalSetting/GetAppraisalSettingSearch";        
        public static string GetAppraisalSettingDetails => "AppraisalSetting/GetDetails";        
        public static string UpdateSettingDetailView => "AppraisalSetting/UpdateSettingDetailView";        
        public static string GetAppraisalSettingEmployeeFilter => "AppraisalSetting/GetAppraisalSettingEmployeeFilter";
        public static string GetAppSettingEmployeeOutFilter => "AppraisalSetting/GetAppSettingEmployeeOutFilter";
        public static string SaveAppraisalSettingEmployee => "AppraisalSetting/SaveAppraisalSettingEmployee";        
        public static string SaveAppraisalSettingUserResponsible => "AppraisalSetting/SaveAppraisalSettingUserResponsible";
        public static string GetAppraisalSettingUserResponsible => "AppraisalSetting/GetAppraisalSettingUserResponsible";
        public static string GetAppraisalSettingList => "AppraisalSetting/GetAppraisalSettingList";
        public static string GetAppraisalSettingSubEvaluationList => "AppraisalSetting/GetAppraisalSettingSubEvaluationList";
        /// <summary>
        /// From here the block stops writing the prefix literally and appends to AppraisalSetting,
        /// so changing that property's value moves these four paths but not the literal ones above.
        /// </summary>
        public static string GetAllAppraisalSettingDetailQuestionsSearch =>AppraisalSetting+"/GetAllAppraisalSettingDetailQuestionsSearch";
        public static string GetQuestionTemplateForAppraisalSettingDetail => AppraisalSetting + "/GetQuestionTemplateForAppraisalSettingDetail";
        public static string SaveAppraisalSettingQuestions => AppraisalSetting + "/SaveAppraisalSettingQuestions";
        public static string RemoveAppraisalSettingQuestion => AppraisalSetting + "/RemoveAppraisalSettingQuestion";
        

        public static string AppraisalSettingPeriod => "AppraisalSettingPeriod";
        /// <summary>
        /// GetAppraisalSettingPeriodGrid and GetAppraisalSettingPeriodList (below) are distinct
        /// actions on the AppraisalSettingPeriod segment.
        /// </summary>
        public static string GetAppraisalSettingPeriodGrid => "AppraisalSettingPeriod/GetAppraisalSettingPeriodGrid";
        public static string GetAppraisalSettingDetailsForSavePeriod => "AppraisalSettingPeriod/GetAppraisalSettingDetailsForSavePeriod";
        public static string GetAppraisalSettingPeriodDetails => "AppraisalSettingPeriod/GetDetails";
        public static string GetAppraisalSettingPeriodList => "AppraisalSettingPeriod/GetAppraisalSettingPeriodList";

        public static string AppraisalGoalSetting => "AppraisalGoalSetting";  
        public static string GetAppraisalGoalSettingSearch => "AppraisalGoalSetting/GetAppraisalGoalSettingSearch";        
        public static string AppraisalGoalSettingDetails => "AppraisalGoalSetting/GetDetails";        
        public static string SaveAppraisalGoalSettingDetailResponsible => "AppraisalGoalSetting/SaveAppraisalGoalSettingDetailResponsible";    
        public static string GetAppraisalGoalSettingDetailResponsible => "AppraisalGoalSetting/GetAppraisalGoalSettingDetailResponsible";
        public static string SendGoalMail => "AppraisalGoalSetting/SendGoalMail";        
        /// <summary>
        /// The action segment is SendGoalToDepartmentManagersAndSendMail, with Managers plural
        /// unlike the property name; search by the string, not the name, when tracing it.
        /// </summary>
        public static string SendGoalToDepartmentManagerAndSendMail => "AppraisalGoalSetting/SendGoalToDepartmentManagersAndSendMail";        
        public static string DeleteAppraisalGoalSettingDetailResponsible=>"AppraisalGoalSetting/DeleteAppraisalGoalSettingDetailResponsible";

        public static string AppraisalGoalObjective => "AppraisalGoalObjective";
        public static string GetAppraisalGoalObjectiveSearch => "AppraisalGoalObjective/GetAppraisalGoalObjectiveSearch";        
        public static string AppraisalGoalObjectiveDetails => "AppraisalGoalObjective/GetDetails";        
        /// <summary>
        /// A generic name bound to the AppraisalGoalObjective segment;
        /// ApproveAppraisalObjectiveDataForAdd further down reaches the action of the same name on
        /// a different controller.
        /// </summary>
        public static string GetDataForAdd=> "AppraisalGoalObjective/GetDataForAdd";        
        public static string SaveAppraisalGoalObjectiveKPI => "AppraisalGoalObjective/SaveAppraisalGoalObjectiveKPI";    
        public static string GetAppraisalGoalObjectiveKPI => "AppraisalGoalObjective/GetAppraisalGoalObjectiveKPI";
        public static string SendGoalObjectiveMail => "AppraisalGoalObjective/SendGoalObjectiveMail";
        public static string SaveForwardGoalObjective => "AppraisalGoalObjective/SaveForwardGoalObjective";
        public static string SaveForwardStatus => "AppraisalGoalObjective/SaveForwardStatus";
        public static string UpdateForwardUser => "AppraisalGoalObjective/UpdateForwardUser";   
        public static string GetForwardUserId => "AppraisalGoalObjective/GetForwardUserId";        

        /// <summary>
        /// Despite the Approve prefix, these paths live on their own ApproveAppraisalObjective
        /// segment, separate from AppraisalGoalObjective above.
        /// </summary>
        public static string ApproveAppraisalObjective => "ApproveAppraisalObjective";
        public static string GetApproveAppraisalObjectiveSearch => "ApproveAppraisalObjective/GetApproveAppraisalObjectiveSearch";
        public static string GetByAppraisalGoalObjectiveCode => "ApproveAppraisalObjective/GetByAppraisalGoalObjectiveCode";
        public static string ApproveAppraisalObjectiveDetail => "ApproveAppraisalObjective/ApproveAppraisalObjectiveDetail";
        public static string ApproveAppraisalObjectiveDetailList => "ApproveAppraisalObjective/ApproveAppraisalObjectiveDetailList";
        public static string SaveWeightForGoal => "ApproveAppraisalObjective/SaveWeightForGoal";
        public static string ApproveAppraisalObjectiveGetDetails => "ApproveAppraisalObjective/GetDetails";        
        public static string ApproveAppraisalObjectiveDataForAdd => "ApproveAppraisalObjective/GetDataForAdd";

        public static string AppraisalEmployeeKPI => "AppraisalEmployeeKPI";
        public static string GetAppraisalEmployeeKPISearch => "AppraisalEmployeeKPI/GetAppraisalEmployeeKPISearch";        
        public static string GetAppraisalObjectiveKPI => "AppraisalEmployeeKPI/GetAppraisalObjectiveKPI";        
        /// <summary>
        /// Several actions in this block, like this one, take their name from sub-evaluations or
        /// appraisal settings yet all sit on the AppraisalEmployeeKPI segment.
        /// </summary>
        public static string GetAllSubEvaluationKpiByAppSettingCode => "AppraisalEmployeeKPI/GetAllSubEvaluationKpiByAppSettingCode";      
        public static string GetSubEvaluationEmployeeKpi => "AppraisalEmployeeKPI/GetSubEvaluationEmployeeKpi";
        public static string GetEmployeeVerifyKPIWeight => "AppraisalEmployeeKPI/GetEmployeeVerifyKPIWeight";
        public static string SaveVerifyKPIWeight => "AppraisalEmployeeKPI/SaveVerifyKPIWeight";
        public static string SubmitEmployeeKPI=> "AppraisalEmployeeKPI/SubmitEmployeeKPI";

        public static string MonitorObjectiveKPI => "MonitorObjectiveKPI";
        /// <summary>
        /// Every monitoring path, including the mail action, sits on the MonitorObjectiveKPI
        /// segment.
        /// </summary>
        public static string GetAllAppraisalSettingGoals => "MonitorObjectiveKPI/GetAllAppraisalSettingGoals";
        public static string GetGoalDepartments => "MonitorObjectiveKPI/GetGoalDepartments";
        public static string GetDepartmentObjectives => "MonitorObjectiveKPI/GetDepartmentObjectives";       
        public static string GetObjectiveKPIs => "MonitorObjectiveKPI/GetObjectiveKPIs";        
        public static string GetKPIEmployees => "MonitorObjectiveKPI/GetKPIEmployees";
        public static string SendEmployeesMail => "MonitorObjectiveKPI/SendEmployeesMail";
        public static string GetMonitorAppraisalSettingList => "MonitorObjectiveKPI/GetMonitorAppraisalSettingList";

        public static string CheckReferenceKPI => "CheckReferenceKPI";        
        /// <summary>
        /// The generic name gives no hint of its controller; the string resolves to
        /// CheckReferenceKPI/GetAllSearch.
        /// </summary>
        public static string GetAllSearch => "CheckReferenceKPI/GetAllSearch";        


        public static string EmployeeEvaluation => "EmployeeEvaluation";
        public static string GetEvaluationCategories => "EmployeeEvaluation/GetEvaluationCategories";
        public static string GetAllEmployeeEvaluation => "EmployeeEvaluation/GetAllEmployeeEvaluation";        
        public static string GetEmployeeToEvaluate => "EmployeeEvaluation/GetEmployeeToEvaluate";
        public static string GetCompetencyTypeEvaluation => "EmployeeEvaluation/GetCompetencyTypeEvaluation";
        public static string GetEmployeeCompetencyEvaluation => "EmployeeEvaluation/GetEmployeeCompetencyEvaluation";
        public static string SaveEmployeeCompetencyEvaluation => "EmployeeEvaluation/SaveEmployeeCompetencyEvaluation";

        /// <summary>
        /// Self-evaluation reads are separate actions from GetCompetencyTypeEvaluation and
        /// GetEmployeeCompetencyEvaluation above, all on the EmployeeEvaluation segment.
        /// </summary>
        public static string GetCompetencyTypeSelfEvaluation => "EmployeeEvaluation/GetCompetencyTypeSelfEvaluation";
        public static string GetCompetencySelfEvaluation => "EmployeeEvaluation/GetCompetencySelfEvaluation";

        /// <summary>
        /// Survey reads and the save below also use the EmployeeEvaluation segment, alongside the
        /// competency actions.
        /// </summary>
        public static string GetSurveyQuestionAnswer => "EmployeeEvaluation/GetSurveyQuestionAnswer";

        public static string SaveEmployeeEvaluationSurveyAnswer => "EmployeeEvaluation/SaveEmployeeEvaluationSurveyAnswer";

        /// <summary>
        /// These CompetencySetting paths are literals; the CompetencySetting base property declared
        /// further down is read only by the three members right after it.
        /// </summary>
        public static string GetCompetencySettingSearch => "CompetencySetting/GetCompetencySettingSearch";
        public static string GetCompetencySetting => "CompetencySetting/GetCompetencySetting";
        public static string SaveCompetencySetting => "CompetencySetting/SaveCompetencySetting";
        public static string GetCompetencyTypeSetting => "CompetencySetting/GetCompetencyTypeSetting";
        public static string SaveCompetencyTypeSetting => "CompetencySetting/SaveCompetencyTypeSetting";
        public static string SubmitSubCompetencySetting => "CompetencySetting/SubmitSubCompetencySetting";

        public static string GetCompetencyTypeSettingDetail => "CompetencySetting/GetCompetencyTypeSettingDetail";
        public static string SaveCompetencyTypeSettingDetail => "CompetencySetting/SaveCompetencyTypeSettingDetail";
        public static string SaveCompetencyManagerEvaluationSettingDetail => "CompetencySetting/SaveCompetencyManagerEvaluationSettingDetail";


        public static string GetCompetencySettingAttendance => "CompetencySetting/GetCompetencySettingAttendance";
        public static string SaveCompetencySettingAttendance => "CompetencySetting/SaveCompetencySettingAttendance";



        /// <summary>
        /// Declared after members above it without harm: each getter is evaluated when read, not
        /// during type initialization, so declaration order does not affect the strings.
        /// </summary>
        public static string CompetencySetting => "CompetencySetting";
        public static string GetAttendanceRulesTypes => CompetencySetting + "/GetAttendanceRulesTypes";
        public static string GetSubEvaluationPeriods => CompetencySetting + "/GetSubEvaluationPeriods";
        public static string GetCompetencySettingUserType => CompetencySetting + "/GetCompetencySettingUserType";

        /// <summary>
        /// CompetencyManagerEvaluation has no bare segment property; every path in this block
        /// spells it out.
        /// </summary>
        public static string GetCompetencyManagerEvaluation => "CompetencyManagerEvaluation/GetCompetencyManagerEvaluation";
        public static string SaveCompetencyManagerEvaluation => "CompetencyManagerEvaluation/SaveCompetencyManagerEvaluation";
        public static string RemoveCompetencyManagerUser => "CompetencyManagerEvaluation/RemoveCompetencyManagerUser";
        public static string GetCompetencyManagerUserEmployees=> "CompetencyManagerEvaluation/GetCompetencyManagerUserEmployees";
        
        public static string GetListCompetencyManagerUsers => "CompetencyManagerEvaluation/GetListCompetencyManagerUsers";
        /// <summary>
        /// Appraisal-setting manager actions are reached through the CompetencyManagerEvaluation
        /// segment, not the AppraisalSetting one.
        /// </summary>
        public static string GetAppraisalSettingManagerUserEmployees => "CompetencyManagerEvaluation/GetAppraisalSettingManagerUserEmployees";
       
        public static string SaveAppraisalSettingManagerEvaluation=> "CompetencyManagerEvaluation/SaveAppraisalSettingManagerEvaluation";

        public static string SaveAllCompetencyManagerEvaluation=> "CompetencyManagerEvaluation/SaveAllCompetencyManagerEvaluation";
       

        /// <summary>
        /// No bare CompetencySettingShowEmployee property exists; both paths here are literals.
        /// </summary>
        public static string GetAllCompetencySettingShowEmployeeSearch => "CompetencySettingShowEmployee/GetAllCompetencySettingShowEmployeeSearch";
        public static string GetCompetencySettingEmployee => "CompetencySettingShowEmployee/GetCompetencySettingEmployee";


        public static string CompetencyApprovalSignature => "CompetencyApprovalSignature";
        public static string GetCompetencyApprovalSearch => "CompetencyApprovalSignature/GetCompetencyApprovalSearch";
        /// <summary>
        /// The property name adds Approval, but the action segment is GetCompetencyEvaluationType.
        /// </summary>
        public static string GetCompetencyApprovalEvaluationType => "CompetencyApprovalSignature/GetCompetencyEvaluationType";
        /// <summary>
        /// The action segment is GetCompetenciesWithEmlement; the property inserts Approval before
        /// that name.
        /// </summary>
        public static string GetApprovalCompetenciesWithEmlement => "CompetencyApprovalSignature/GetCompetenciesWithEmlement";

        public static string EmployeeOpinionEvaluation => "EmployeeOpinionEvaluation";
        public static string GetAllEmployeeOpinionSearch => "EmployeeOpinionEvaluation/GetAllEmployeeOpinionSearch";
        /// <summary>
        /// The action segment is GetCompetenciesEmlements; the property adds the EmployeeOpinion
        /// prefix to its name.
        /// </summary>
        public static string GetEmployeeOpinionCompetenciesEmlements => "EmployeeOpinionEvaluation/GetCompetenciesEmlements";
        public static string GetPrepareEmployeeOpinion => "EmployeeOpinionEvaluation/GetPrepareEmployeeOpinion";

        //for close
        public static string GetCloseEvaluationRead => "CloseEvaluation/GetCloseEvaluationSearch";
        /// <summary>
        /// Shares the CloseEvaluation segment with the read path above, whose property is named
        /// GetCloseEvaluationRead while its action is GetCloseEvaluationSearch.
        /// </summary>
        public static string SaveClosedEvaluation => "CloseEvaluation/SaveClosedEvaluation";


    }
}
