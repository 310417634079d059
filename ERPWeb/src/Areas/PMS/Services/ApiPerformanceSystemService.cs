/*
 * Forwards each performance-management operation to the remote PMS web API through an injected
 * integration manager, and adds no logic beyond building request arguments. Every method works out
 * the PMS base address from the current user's client at call time, picks an endpoint constant and
 * issues a Get, Post, Put or Delete. It then returns the manager's WebApiResponse to the caller
 * without changing it. A request carries one of three things: an untyped key, a model body, or a
 * dictionary of named values whose key strings must match what the endpoint reads. Apart from the
 * injected manager the class keeps nothing between calls, so its methods can be called in any
 * order.
 */
using Models.Base;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using Models.PMS.PerformanceSystem.QuestionTemplate;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Areas.PMS.IServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PMS.Services
{
    /// <summary>
    /// Most entity groups below follow one pattern: a paged or unpaged search sent by POST, a
    /// single item read by GET with a key, an insert by POST and an update by PUT to the same
    /// endpoint, a delete by DELETE that returns a bool, and an unpaged list by GET. Groups that
    /// leave this pattern are noted at the method where they differ.
    /// </summary>
    public class ApiPerformanceSystemService : IApiPerformanceSystemService
    {
        /// <summary>
        /// The only collaborator. Every request in the class goes through it, so replacing this
        /// manager in a test or at registration redirects all of the class's traffic.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Only keeps the given manager. Nothing else is prepared, so the instance is ready for any
        /// method as soon as it is built.
        /// </summary>
        public ApiPerformanceSystemService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }


        #region MeasureTool

        /// <summary>
        /// Posts the search criteria to the measure tool search endpoint and returns one page of
        /// results wrapped in PagingResult. The argument is declared as
        /// PerformanceCommonSearchModel, but the request type argument is QuickSearchModel, so the
        /// search object has to convert to QuickSearchModel for the call to compile.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<MeasureToolModel>>> GetMeasureTools_Read(PerformanceCommonSearchModel search)
        {
            // The base address is read from CommonHelper.CurrentUser on every call, under the PMS
            // key, rather than stored in a field. Users tied to different clients therefore reach
            // whatever PMS address their own client holds. Because the call is awaited and has no
            // try block, any exception thrown by the manager passes straight to the caller.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MeasureToolModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetMeasureToolSearch, search);
        }

        /// <summary>
        /// Reads one measure tool by key from the MeasureTool endpoint, which the add, edit and
        /// remove methods also use. Only the HTTP verb tells the four operations apart. The key is
        /// typed as object, and the manager decides how it goes into the request.
        /// </summary>
        public async Task<WebApiResponse<MeasureToolModel>> GetMeasureTool(object key)
        {
            return await _integrationManager.Get<MeasureToolModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.MeasureTool, key);
        }

        /// <summary>
        /// Sends the new measure tool as the POST body to the shared MeasureTool endpoint. The
        /// result is the model deserialized from the response, not the argument, so callers should
        /// read any values filled in by the server from the returned object.
        /// </summary>
        public async Task<WebApiResponse<MeasureToolModel>> AddMeasureTool(MeasureToolModel model)
        {
            return await _integrationManager.Post<MeasureToolModel, MeasureToolModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.MeasureTool, model);
        }

        /// <summary>
        /// Updates a measure tool with PUT on the same endpoint as the insert. The verb alone
        /// decides whether the server treats the body as new or existing, so changing Put to Post
        /// here would turn an edit into an insert.
        /// </summary>
        public async Task<WebApiResponse<MeasureToolModel>> EditMeasureTool(MeasureToolModel model)
        {
            return await _integrationManager.Put<MeasureToolModel, MeasureToolModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.MeasureTool, model);
        }

        /// <summary>
        /// Deletes by key with the DELETE verb. The response carries a bool instead of a model, so
        /// a caller learns the outcome from that flag and from the response wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMeasureTool(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.MeasureTool, key);
        }


        /// <summary>
        /// Returns every measure tool in one unpaged response from its own list endpoint. No
        /// arguments are sent, so any filtering of this list happens on the server side or in the
        /// caller.
        /// </summary>
        public async Task<WebApiResponse<IList<MeasureToolModel>>> GetMeasureToolList()
        {
            return await _integrationManager.Get<IList<MeasureToolModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetMeasureToolList);
        }

        /// <summary>
        /// Fetches the full list of measure tool types with a plain GET. Nothing is sent but the
        /// endpoint itself.
        /// </summary>
        public async Task<WebApiResponse<IList<MeasureToolTypeModel>>> GetMeasureToolTypeList()
        {
            return await _integrationManager.Get<IList<MeasureToolTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetMeasureToolTypeList);
        }
        #endregion

        #region CompanyGoal

        /// <summary>
        /// Paged company goal search. Like the measure tool search, it takes a
        /// PerformanceCommonSearchModel and posts it where QuickSearchModel is the request type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompanyGoalModel>>> GetCompanyGoals_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompanyGoalModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompanyGoalSearch, search);
        }

        /// <summary>
        /// Reads a single company goal by key from the CompanyGoal endpoint, which is shared with
        /// the add, edit and remove calls below.
        /// </summary>
        public async Task<WebApiResponse<CompanyGoalModel>> GetCompanyGoal(object key)
        {
            return await _integrationManager.Get<CompanyGoalModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompanyGoal, key);
        }

        /// <summary>
        /// Inserts a company goal by POST and returns the model that the server sends back.
        /// </summary>
        public async Task<WebApiResponse<CompanyGoalModel>> AddCompanyGoal(CompanyGoalModel model)
        {
            return await _integrationManager.Post<CompanyGoalModel, CompanyGoalModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompanyGoal, model);
        }

        /// <summary>
        /// Updates a company goal by PUT on the same endpoint that the insert uses.
        /// </summary>
        public async Task<WebApiResponse<CompanyGoalModel>> EditCompanyGoal(CompanyGoalModel model)
        {
            return await _integrationManager.Put<CompanyGoalModel, CompanyGoalModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompanyGoal, model);
        }

        /// <summary>
        /// Removes a company goal by key. The bool in the response reports the result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompanyGoal(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompanyGoal, key);
        }


        /// <summary>
        /// Unpaged list of every company goal, with no request arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<CompanyGoalModel>>> GetCompanyGoalList()
        {
            return await _integrationManager.Get<IList<CompanyGoalModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompanyGoalList);
        }

        /// <summary>
        /// Returns the same CompanyGoalModel type as GetCompanyGoal, but from the separate
        /// CompanyGoalDetails endpoint. Which of the two a screen calls decides what the server
        /// fills into the model.
        /// </summary>
        public async Task<WebApiResponse<CompanyGoalModel>> GetCompanyGoalDetails(object key)
        {
            return await _integrationManager.Get<CompanyGoalModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompanyGoalDetails, key);
        }

        #endregion

        #region GoalType

        /// <summary>
        /// Paged goal type search. Unlike most other search methods here it already takes a plain
        /// QuickSearchModel, so no conversion of the argument is involved.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<GoalTypeModel>>> GetGoalTypes_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<GoalTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetGoalTypeSearch, search);
        }

        /// <summary>
        /// Reads one goal type by key from the GoalType endpoint.
        /// </summary>
        public async Task<WebApiResponse<GoalTypeModel>> GetGoalType(object key)
        {
            return await _integrationManager.Get<GoalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GoalType, key);
        }

        /// <summary>
        /// Inserts a goal type with POST to the GoalType endpoint and returns the server's copy.
        /// </summary>
        public async Task<WebApiResponse<GoalTypeModel>> AddGoalType(GoalTypeModel model)
        {
            return await _integrationManager.Post<GoalTypeModel, GoalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.GoalType, model);
        }

        /// <summary>
        /// Updates a goal type with PUT on the GoalType endpoint.
        /// </summary>
        public async Task<WebApiResponse<GoalTypeModel>> EditGoalType(GoalTypeModel model)
        {
            return await _integrationManager.Put<GoalTypeModel, GoalTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.GoalType, model);
        }

        /// <summary>
        /// Deletes a goal type by key and returns the server's bool answer.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveGoalType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.GoalType, key);
        }


        /// <summary>
        /// Unpaged list of all goal types. Nothing is sent besides the endpoint.
        /// </summary>
        public async Task<WebApiResponse<IList<GoalTypeModel>>> GetGoalTypeList()
        {
            return await _integrationManager.Get<IList<GoalTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetGoalTypeList);
        }

        #endregion

        #region Objective

        /// <summary>
        /// Paged objective search. The PerformanceCommonSearchModel is posted where
        /// QuickSearchModel is the declared request type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ObjectiveModel>>> GetObjectives_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetObjectiveSearch, search);
        }

        /// <summary>
        /// Reads one objective by key from the Objective endpoint.
        /// </summary>
        public async Task<WebApiResponse<ObjectiveModel>> GetObjective(object key)
        {
            return await _integrationManager.Get<ObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.Objective, key);
        }

        /// <summary>
        /// Inserts an objective by POST and returns the model that the server sends back.
        /// </summary>
        public async Task<WebApiResponse<ObjectiveModel>> AddObjective(ObjectiveModel model)
        {
            return await _integrationManager.Post<ObjectiveModel, ObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Objective, model);
        }

        /// <summary>
        /// Updates an objective by PUT on the shared Objective endpoint.
        /// </summary>
        public async Task<WebApiResponse<ObjectiveModel>> EditObjective(ObjectiveModel model)
        {
            return await _integrationManager.Put<ObjectiveModel, ObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Objective, model);
        }

        /// <summary>
        /// Deletes an objective by key. Success is reported as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveObjective(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Objective, key);
        }


        /// <summary>
        /// Unpaged list of every objective.
        /// </summary>
        public async Task<WebApiResponse<IList<ObjectiveModel>>> GetObjectiveList()
        {
            return await _integrationManager.Get<IList<ObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetObjectiveList);
        }

        /// <summary>
        /// Gets an objective from the ObjectiveDetails endpoint instead of the plain Objective
        /// endpoint, although both calls return ObjectiveModel.
        /// </summary>
        public async Task<WebApiResponse<ObjectiveModel>> GetObjectiveDetails(object key)
        {
            return await _integrationManager.Get<ObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.ObjectiveDetails, key);
        }

        /// <summary>
        /// Lists the objectives that belong to one department. This method returns List rather than
        /// IList, unlike GetObjectiveList, so callers get a concrete list type.
        /// </summary>
        public async Task<WebApiResponse<List<ObjectiveModel>>> GetObjectiveListByDepartmentCode(string departmentCode)
        {
            // The string key "departmentCode" is what the endpoint reads, and it does not follow
            // the C# parameter name, so renaming the argument changes nothing on the wire. A null
            // department code is put into the dictionary as it is.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>(){{"departmentCode" , departmentCode}};
            return await _integrationManager.Get<List<ObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetObjectiveListByDepartmentCode,parameters);
        }
        #endregion

        #region KPIElement
         
        /// <summary>
        /// Paged KPI element search, built the same way as the other PerformanceCommonSearchModel
        /// searches.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<KPIElementModel>>> GetKPIElements_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<KPIElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetKPIElementSearch, search);
        }

        /// <summary>
        /// Reads one KPI element by key from the KPIElement endpoint.
        /// </summary>
        public async Task<WebApiResponse<KPIElementModel>> GetKPIElement(object key)
        {
            return await _integrationManager.Get<KPIElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.KPIElement, key);
        }

        /// <summary>
        /// Inserts a KPI element by POST to the KPIElement endpoint.
        /// </summary>
        public async Task<WebApiResponse<KPIElementModel>> AddKPIElement(KPIElementModel model)
        {
            return await _integrationManager.Post<KPIElementModel, KPIElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.KPIElement, model);
        }

        /// <summary>
        /// Updates a KPI element by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<KPIElementModel>> EditKPIElement(KPIElementModel model)
        {
            return await _integrationManager.Put<KPIElementModel, KPIElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.KPIElement, model);
        }

        /// <summary>
        /// Deletes a KPI element by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveKPIElement(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.KPIElement, key);
        }


        /// <summary>
        /// Unpaged list of all KPI elements.
        /// </summary>
        public async Task<WebApiResponse<IList<KPIElementModel>>> GetKPIElementList()
        {
            return await _integrationManager.Get<IList<KPIElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetKPIElementList);
        }

        /// <summary>
        /// Details read for a KPI element. For this entity the details endpoint constant is named
        /// GetKPIElementDetails, while company goals and objectives use a bare Details name, so
        /// look up the constant by its exact name.
        /// </summary>
        public async Task<WebApiResponse<KPIElementModel>> GetKPIElementDetails(object key)
        {
            return await _integrationManager.Get<KPIElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetKPIElementDetails, key);
        }

        /// <summary>
        /// Fetches the KPI calculation methods as a plain list with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<KPICalculationMethodModel>>> GetKPICalculationMethodList()
        {
            return await _integrationManager.Get<IList<KPICalculationMethodModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetKPICalculationMethodList);
        }

        /// <summary>
        /// KPI elements for one department, returned as IList. The objective counterpart above
        /// returns List.
        /// </summary>
        public async Task<WebApiResponse<IList<KPIElementModel>>> GetKPIElementListByDepartmentCode(string departmentCode)
        {
            // The dictionary holds one entry, keyed "departmentCode", and it is passed to the GET
            // as its parameter set.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode } };
            return await _integrationManager.Get<IList<KPIElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetKPIElementListByDepartmentCode, parameters);
        }

        #endregion

        #region CompetencyType

        /// <summary>
        /// Paged competency type search that takes a PerformanceCommonSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompetencyTypeModel>>> GetCompetencyTypes_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompetencyTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyTypeSearch, search);
        }

        /// <summary>
        /// Reads one competency type by key from the CompetencyType endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeModel>> GetCompetencyType(object key)
        {
            return await _integrationManager.Get<CompetencyTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompetencyType, key);
        }

        /// <summary>
        /// Inserts a competency type by POST.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeModel>> AddCompetencyType(CompetencyTypeModel model)
        {
            return await _integrationManager.Post<CompetencyTypeModel, CompetencyTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyType, model);
        }

        /// <summary>
        /// Updates a competency type by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeModel>> EditCompetencyType(CompetencyTypeModel model)
        {
            return await _integrationManager.Put<CompetencyTypeModel, CompetencyTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyType, model);
        }

        /// <summary>
        /// Deletes a competency type by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompetencyType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyType, key);
        }


        /// <summary>
        /// Unpaged list of competency types from the plain list endpoint.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyTypeModel>>> GetCompetencyTypeList()
        {
            return await _integrationManager.Get<IList<CompetencyTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyTypeList);
        }

        /// <summary>
        /// Also returns CompetencyTypeModel items, but from a separate endpoint. Its name says the
        /// types come with their rule indicators, so the server decides how much of each item is
        /// filled.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyTypeModel>>> GetCompetencyTypeWithRuleIndicatorsList()
        {
            return await _integrationManager.Get<IList<CompetencyTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyTypeWithRuleIndicatorsList);
        }


        /// <summary>
        /// Fetches the competency rules as an unpaged list with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyRuleModel>>> GetCompetencyRuleList()
        {
            return await _integrationManager.Get<IList<CompetencyRuleModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyRuleList);
        }

        /// <summary>
        /// Reads competency type details by key from their own endpoint. The result is the same
        /// model type as GetCompetencyType.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeModel>> GetCompetencyTypeDetails(object key)
        {
            return await _integrationManager.Get<CompetencyTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyTypeDetails, key);
        }

        /// <summary>
        /// Returns CompetencyTypeWithRuleListModel items, a different shape from
        /// GetCompetencyTypeWithRuleIndicatorsList, even though both names describe types paired
        /// with rules.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyTypeWithRuleListModel>>> GetCompetencyTypeWithRuleList()
        {
            return await _integrationManager.Get<IList<CompetencyTypeWithRuleListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyTypeWithRuleList);
        }
        #endregion

        #region Competency

        /// <summary>
        /// Paged competency search using a plain QuickSearchModel. The method name has no plural,
        /// unlike the other _Read methods.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompetencyModel>>> GetCompetency_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompetencyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencySearch, search);
        }

        /// <summary>
        /// Reads one competency by key from the Competency endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyModel>> GetCompetency(object key)
        {
            return await _integrationManager.Get<CompetencyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.Competency, key);
        }

        /// <summary>
        /// Inserts a competency with POST and returns the server's copy.
        /// </summary>
        public async Task<WebApiResponse<CompetencyModel>> AddCompetency(CompetencyModel model)
        {
            return await _integrationManager.Post<CompetencyModel, CompetencyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Competency, model);
        }

        /// <summary>
        /// Updates a competency with PUT on the Competency endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyModel>> EditCompetency(CompetencyModel model)
        {
            return await _integrationManager.Put<CompetencyModel, CompetencyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Competency, model);
        }

        /// <summary>
        /// Deletes a competency by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompetency(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Competency, key);
        }


        /// <summary>
        /// Unpaged list of every competency.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyModel>>> GetCompetencyList()
        {
            return await _integrationManager.Get<IList<CompetencyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyList);
        }

        /// <summary>
        /// Details of one competency from the GetCompetencyDetails endpoint, keyed the same way as
        /// GetCompetency.
        /// </summary>
        public async Task<WebApiResponse<CompetencyModel>> GetCompetencyDetails(object key)
        {
            return await _integrationManager.Get<CompetencyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyDetails, key);
        }


        #endregion

        #region CompetencyElement

        /// <summary>
        /// Paged competency element search with a plain QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompetencyElementModel>>> GetCompetencyElements_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompetencyElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyElementSearch, search);
        }

        /// <summary>
        /// Reads one competency element by key.
        /// </summary>
        public async Task<WebApiResponse<CompetencyElementModel>> GetCompetencyElement(object key)
        {
            return await _integrationManager.Get<CompetencyElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompetencyElement, key);
        }

        /// <summary>
        /// Inserts a competency element by POST.
        /// </summary>
        public async Task<WebApiResponse<CompetencyElementModel>> AddCompetencyElement(CompetencyElementModel model)
        {
            return await _integrationManager.Post<CompetencyElementModel, CompetencyElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyElement, model);
        }

        /// <summary>
        /// Updates a competency element by PUT on the same CompetencyElement endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyElementModel>> EditCompetencyElement(CompetencyElementModel model)
        {
            return await _integrationManager.Put<CompetencyElementModel, CompetencyElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyElement, model);
        }

        /// <summary>
        /// Deletes a competency element by key. The answer is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompetencyElement(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.CompetencyElement, key);
        }


        /// <summary>
        /// Unpaged list of every competency element.
        /// </summary>
        public async Task<WebApiResponse<IList<CompetencyElementModel>>> GetCompetencyElementList()
        {
            return await _integrationManager.Get<IList<CompetencyElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyElementList);
        }

        /// <summary>
        /// Competency element details from their own endpoint, keyed like the single read.
        /// </summary>
        public async Task<WebApiResponse<CompetencyElementModel>> GetCompetencyElementDetails(object key)
        {
            return await _integrationManager.Get<CompetencyElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCompetencyElementDetails, key);
        }

        /// <summary>
        /// Lists the sections tied to one competency element. The int code travels under the
        /// dictionary key "competencyElementCode", not as an object key.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyElementSectionModel>>> GetCompetencyElementSection(int competencyElementCode)
        {
            // An int value stored in a dynamic dictionary is boxed. The manager receives it as a
            // named value, not as a typed argument.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyElementCode", competencyElementCode } };
            return await _integrationManager.Get<List<CompetencyElementSectionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetLstCompetencyElementSections, parameters);
        }

        /// <summary>
        /// Returns positions for a competency element, limited by a set of sections. That set
        /// arrives as one string, lstSections, so the caller has to build it in whatever format the
        /// endpoint parses.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyElementPositionModel>>> CompetencyElementPositionsBySections(int competencyElementCode, string lstSections)
            {
            // Two entries are sent: the element code and the section string. The keys are
            // distinct, because the collection initializer calls Add for each pair and Add throws
            // on a repeated key when the dictionary is built.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyElementCode", competencyElementCode }, { "lstSections", lstSections } };
            return await _integrationManager.Get<List<CompetencyElementPositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompetencyElementPositionsBySections, parameters);
        }

        /// <summary>
        /// Lists the levels defined for one competency element, keyed by its int code.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyElementLevelModel>>> CompetencyElementLevels(int competencyElementCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyElementCode", competencyElementCode } };
            return await _integrationManager.Get<List<CompetencyElementLevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.CompetencyElementLevels, parameters);
        }

        #endregion

        #region Evaluation

        /// <summary>
        /// Paged evaluation search with a plain QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EvaluationModel>>> GetEvaluations_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationSearch, search);
        }

        /// <summary>
        /// Reads one evaluation by key from the Evaluation endpoint.
        /// </summary>
        public async Task<WebApiResponse<EvaluationModel>> GetEvaluation(object key)
        {
            return await _integrationManager.Get<EvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.Evaluation, key);
        }

        /// <summary>
        /// Inserts an evaluation by POST and returns the model in the response.
        /// </summary>
        public async Task<WebApiResponse<EvaluationModel>> AddEvaluation(EvaluationModel model)
        {
            return await _integrationManager.Post<EvaluationModel, EvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Evaluation, model);
        }

        /// <summary>
        /// Updates an evaluation by PUT on the Evaluation endpoint.
        /// </summary>
        public async Task<WebApiResponse<EvaluationModel>> EditEvaluation(EvaluationModel model)
        {
            return await _integrationManager.Put<EvaluationModel, EvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Evaluation, model);
        }

        /// <summary>
        /// Deletes an evaluation by key. The result is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEvaluation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.Evaluation, key);
        }


        /// <summary>
        /// Unpaged list of all evaluations.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationModel>>> GetEvaluationList()
        {
            return await _integrationManager.Get<IList<EvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationList);
        }

        #endregion

        #region SubEvaluation

        /// <summary>
        /// Paged sub-evaluation search with a plain QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SubEvaluationModel>>> GetSubEvaluations_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SubEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSubEvaluationSearch, search);
        }

        /// <summary>
        /// Reads one sub-evaluation by key.
        /// </summary>
        public async Task<WebApiResponse<SubEvaluationModel>> GetSubEvaluation(object key)
        {
            return await _integrationManager.Get<SubEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.SubEvaluation, key);
        }

        /// <summary>
        /// Inserts a sub-evaluation with POST on the SubEvaluation endpoint.
        /// </summary>
        public async Task<WebApiResponse<SubEvaluationModel>> AddSubEvaluation(SubEvaluationModel model)
        {
            return await _integrationManager.Post<SubEvaluationModel, SubEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SubEvaluation, model);
        }

        /// <summary>
        /// Updates a sub-evaluation with PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<SubEvaluationModel>> EditSubEvaluation(SubEvaluationModel model)
        {
            return await _integrationManager.Put<SubEvaluationModel, SubEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SubEvaluation, model);
        }

        /// <summary>
        /// Deletes a sub-evaluation by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSubEvaluation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SubEvaluation, key);
        }


        /// <summary>
        /// Unpaged list of all sub-evaluations.
        /// </summary>
        public async Task<WebApiResponse<IList<SubEvaluationModel>>> GetSubEvaluationList()
        {
            return await _integrationManager.Get<IList<SubEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSubEvaluationList);
        }
        #endregion

        #region ForLookUp
        /// <summary>
        /// Lookup list of user types. It returns LookUpModel with a capital U, which is a separate
        /// type from the Models.Base.LookupModel used by later lookups, because C# type names are
        /// case-sensitive.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetUserType()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetUserType);
        }
        /// <summary>
        /// Lookup list of track user types, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetTrackUserType()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetTrackUserType);
        }

        /// <summary>
        /// Lookup list of indicator types, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetIndicatorType()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetIndicatorType);
        }
        /// <summary>
        /// Lookup list of evaluation years from the appraisal settings. The endpoint builds the
        /// list, and nothing is sent.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetAppraisalSettingEvaluationYear()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingEvaluationYear);
        }
        
        /// <summary>
        /// Section lookup limited by a userSections string, sent under the key "userSections". The
        /// whole selection is one string value, so its format is set by the caller and the
        /// endpoint.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetSection(string userSections)
        {
            // Single-entry dictionary. A null userSections is stored as null, and how the manager
            // renders that is up to the manager.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "userSections", userSections } };
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSections, parameters);
        }

        /// <summary>
        /// Lookup list of the subjects that can be evaluated, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetSubjectToEvaluateList()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSubjectToEvaluateList);
        }

        /// <summary>
        /// Returns ReportModel items rather than lookup pairs, although it sits in the lookup
        /// region.
        /// </summary>
        public async Task<WebApiResponse<IList<ReportModel>>> GetReportsList()
        {
            return await _integrationManager.Get<IList<ReportModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetReportsList);
        }

        /// <summary>
        /// Departments are returned as Models.BasicData.DepartmentModel, written with its full
        /// namespace because no using directive brings that namespace in. The data still comes from
        /// the PMS API address.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.BasicData.DepartmentModel>>> GetDepartmentsList()
        {
            return await _integrationManager.Get<IList<Models.BasicData.DepartmentModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetDepartmentsList);
        }

        /// <summary>
        /// Positions, fully qualified from Models.BasicData for the same reason as the departments,
        /// and also served by the PMS API.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.BasicData.PositionModel>>> GetPositionsList()
        {
            return await _integrationManager.Get<IList<Models.BasicData.PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetPositionsList);
        }

        /// <summary>
        /// Full list of security users as SecurityUserCustomModel, with no filter.
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserCustomModel>>> GetSecurityUserList()
        {
            return await _integrationManager.Get<IList<SecurityUserCustomModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSecurityUserList);
        }

        /// <summary>
        /// Security users matched by a filter string that is sent under the key "filter". Matching
        /// is done by the endpoint, not here.
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserCustomModel>>> GetFilterSecurityUsers(string filter)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "filter", filter } };
            return await _integrationManager.Get<IList<SecurityUserCustomModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetFilterSecurityUsers, parameters);
        }


        /// <summary>
        /// Fetches one security user. The int code goes in a parameter dictionary keyed
        /// "securityUserCode", not through the object-key overload that the CRUD reads use.
        /// </summary>
        public async Task<WebApiResponse<SecurityUserCustomModel>> GetSecurityUserById(int securityUserCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "securityUserCode", securityUserCode } };
            return await _integrationManager.Get<SecurityUserCustomModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSecurityUserById, parameters);
        }

        /// <summary>
        /// Users of one department in the model shape used for goal-setting managers, keyed by
        /// "departmentCode".
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetSecurityUserByDepartmentCode(string departmentCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode } };
            return await _integrationManager.Get<IList<SecurityUserCustomForAppGoalSettingMangerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetSecurityUserByDepartmentCode, parameters);
        }
        /// <summary>
        /// Same request shape and result type as GetSecurityUserByDepartmentCode, but sent to the
        /// managers endpoint, so the two differ only in which users the server returns.
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetMangersByDepartmentCode(string departmentCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode } };
            return await _integrationManager.Get<IList<SecurityUserCustomForAppGoalSettingMangerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetMangersByDepartmentCode, parameters);
        }

        /// <summary>
        /// Third department-keyed user query with the same result type. Its endpoint name says the
        /// current user is left out, so any exclusion happens on the server.
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserCustomForAppGoalSettingMangerModel>>> GetUserWithoutCurrentByDepartmentCode(string departmentCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode } };
            return await _integrationManager.Get<IList<SecurityUserCustomForAppGoalSettingMangerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetUserWithoutCurrentByDepartmentCode, parameters);
        }

        /// <summary>
        /// Evaluation types returned as AppEvaluationTypeModel rather than a generic lookup.
        /// </summary>
        public async Task<WebApiResponse<IList<AppEvaluationTypeModel>>> GetEvaluationTypes()
        {
            return await _integrationManager.Get<IList<AppEvaluationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationTypes);
        }
        /// <summary>
        /// Degrees as Models.Base.LookupModel items, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetDegrees()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetDegrees);
        }

        /// <summary>
        /// Manager evaluator types as a generic lookup list.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetManagerEvaluatorTypesList()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetManagerEvaluatorTypesList);
        }

        /// <summary>
        /// Course list as generic lookup pairs.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetCourseList()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetCourseList);
        }

        /// <summary>
        /// Element types as generic lookup pairs.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetElementTypeList()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetElementTypeList);
        }

        /// <summary>
        /// Evaluation types again, but as generic lookup pairs from a separate endpoint.
        /// GetEvaluationTypes returns a richer model, so choose between the two by the shape the
        /// caller needs.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetEvaluationTypeList()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationTypeList);
        }

        /// <summary>
        /// Employee evaluation status values as a generic lookup list.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.Base.LookupModel>>> GetEmployeeEvaluationStatus()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEmployeeEvaluationStatus);
        }


        #endregion

        #region EvaluationTrack

        /// <summary>
        /// Paged evaluation track search. The PerformanceCommonSearchModel is passed where
        /// QuickSearchModel is the request type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EvaluationTrackModel>>> GetEvaluationTrack_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EvaluationTrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationTrackSearch, search);
        }

        /// <summary>
        /// Reads one evaluation track by key.
        /// </summary>
        public async Task<WebApiResponse<EvaluationTrackModel>> GetEvaluationTrack(object key)
        {
            return await _integrationManager.Get<EvaluationTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.EvaluationTrack, key);
        }

        /// <summary>
        /// Inserts an evaluation track by POST on the EvaluationTrack endpoint.
        /// </summary>
        public async Task<WebApiResponse<EvaluationTrackModel>> AddEvaluationTrack(EvaluationTrackModel model)
        {
            return await _integrationManager.Post<EvaluationTrackModel, EvaluationTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.EvaluationTrack, model);
        }

        /// <summary>
        /// Updates an evaluation track by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<EvaluationTrackModel>> EditEvaluationTrack(EvaluationTrackModel model)
        {
            return await _integrationManager.Put<EvaluationTrackModel, EvaluationTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.EvaluationTrack, model);
        }

        /// <summary>
        /// Deletes an evaluation track by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEvaluationTrack(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.EvaluationTrack, key);
        }


        /// <summary>
        /// Unpaged list of every evaluation track.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationTrackModel>>> GetEvaluationTrackList()
        {
            return await _integrationManager.Get<IList<EvaluationTrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationTrackList);
        }

        /// <summary>
        /// Details read for one track. The endpoint constant here is GetEvaluationTrackGetDetails,
        /// spelled with Get twice, so look it up by exact name.
        /// </summary>
        public async Task<WebApiResponse<EvaluationTrackModel>> GetEvaluationTrackDetails(object key)
        {
            return await _integrationManager.Get<EvaluationTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetEvaluationTrackGetDetails, key);
        }
        #endregion

        #region AppraisalSetting

        /// <summary>
        /// Paged appraisal setting search. Unlike most read methods, its name has no Get prefix.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisalSettingModel>>> AppraisalSetting_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<AppraisalSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingSearch, search);
        }

        /// <summary>
        /// Reads one appraisal setting by key from the AppraisalSetting endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingModel>> GetAppraisalSetting(object key)
        {
            return await _integrationManager.Get<AppraisalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalSetting, key);
        }

        /// <summary>
        /// Inserts an appraisal setting by POST.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingModel>> AddAppraisalSetting(AppraisalSettingModel model)
        {
            return await _integrationManager.Post<AppraisalSettingModel, AppraisalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSetting, model);
        }

        /// <summary>
        /// Updates an appraisal setting by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingModel>> EditAppraisalSetting(AppraisalSettingModel model)
        {
            return await _integrationManager.Put<AppraisalSettingModel, AppraisalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSetting, model);
        }

        /// <summary>
        /// Deletes an appraisal setting by key, with a bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalSetting(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSetting, key);
        }

        /// <summary>
        /// Returns AppraisalSettingForDetailModel, a different type from the plain read, from the
        /// details endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingForDetailModel>> GetAppraisalSettingDetails(object key)
        {
            return await _integrationManager.Get<AppraisalSettingForDetailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingDetails, key);
        }

        /// <summary>
        /// Changes the setting's detail view with POST rather than PUT, on an endpoint of its own.
        /// It does not share the AppraisalSetting endpoint the way EditAppraisalSetting does.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingModel>> UpdateSettingDetailView(AppraisalSettingModel model)
        {
            return await _integrationManager.Post<AppraisalSettingModel, AppraisalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.UpdateSettingDetailView, model);
        }

        /// <summary>
        /// Employee filter rows for one appraisal setting, keyed "appraisalSettingCode".
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingEmployeeFilterModel>>> GetAppraisalSettingEmployeeFilter(int appraisalSettingCode)
        {
            // The int code is the only parameter, and its key string has to match the endpoint's
            // parameter name exactly.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>(){{"appraisalSettingCode", appraisalSettingCode}};
            return await _integrationManager.Get<List<AppraisalSettingEmployeeFilterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingEmployeeFilter,parameters);
        }

        /// <summary>
        /// Same request and result types as GetAppraisalSettingEmployeeFilter, but sent to the
        /// out-filter endpoint. The endpoint alone decides which employees come back.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingEmployeeFilterModel>>> GetAppSettingEmployeeOutFilter(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalSettingEmployeeFilterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppSettingEmployeeOutFilter, parameters);
        }

        /// <summary>
        /// Posts a whole list of appraisal setting employees in one request and returns the list
        /// that the server sends back. An empty list is still sent as a body.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingEmployeeModel>>> SaveAppraisalSettingEmployee(List<AppraisalSettingEmployeeModel> appraisalSettingEmployees)
        {
            return await _integrationManager.Post<List<AppraisalSettingEmployeeModel>, List<AppraisalSettingEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveAppraisalSettingEmployee, appraisalSettingEmployees);
        }

        /// <summary>
        /// Saves the responsible users of an appraisal setting as one model by POST.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingUserResponsibleModel>> SaveAppraisalSettingUserResponsible(AppraisalSettingUserResponsibleModel model)
        {
            return await _integrationManager.Post<AppraisalSettingUserResponsibleModel, AppraisalSettingUserResponsibleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveAppraisalSettingUserResponsible, model);
        }

        /// <summary>
        /// Reads the responsible-user model for an appraisal setting by its int code. It pairs with
        /// the save above through the same model type.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingUserResponsibleModel>> GetAppraisalSettingUserResponsible(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<AppraisalSettingUserResponsibleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalSettingUserResponsible, parameters);
        }

        /// <summary>
        /// Unpaged list of appraisal settings, returned as List rather than IList.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingModel>>> GetAppraisalSettingList()
        {
            return await _integrationManager.Get<List<AppraisalSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalSettingList);
        }

        /// <summary>
        /// Sub-evaluations attached to one appraisal setting, requested by its code.
        /// </summary>
        public async Task<WebApiResponse<List<SubEvaluationListModel>>> GetAppraisalSettingSubEvaluationList(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<SubEvaluationListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalSettingSubEvaluationList, parameters);
        }

        /// <summary>
        /// Paged question search. It posts its own AppraisalSettingDetailQuestionSearchModel as the
        /// request type, so there is no conversion to QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisalSettingDetailQuestionModel>>> AppraisalSettingQuestions_Read(AppraisalSettingDetailQuestionSearchModel search)
        {
            return await _integrationManager.Post<AppraisalSettingDetailQuestionSearchModel, PagingResult<AppraisalSettingDetailQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAllAppraisalSettingDetailQuestionsSearch, search);
        }

        /// <summary>
        /// Question templates for one appraisal setting detail, optionally narrowed by question
        /// type.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingDetailQuestionModel>>> GetQuestionTemplateForAppraisalSettingDetail(int? questionTypeCode, int appraisalSettingDetailCode)
        {
            // questionTypeCode is a nullable int. When it is null, the entry is still added with a
            // null value instead of being left out, so the endpoint receives the key either way.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "questionTypeCode", questionTypeCode }, { "appraisalSettingDetailCode", appraisalSettingDetailCode } };
            return await _integrationManager.Get<List<AppraisalSettingDetailQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetQuestionTemplateForAppraisalSettingDetail, parameters);
        }

        /// <summary>
        /// Saves several appraisal setting questions in one POST, and the list comes back from the
        /// server.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingDetailQuestionModel>>> SaveAppraisalSettingQuestion(List<AppraisalSettingDetailQuestionModel> models)
        {
            return await _integrationManager.Post<List<AppraisalSettingDetailQuestionModel>, List<AppraisalSettingDetailQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                                                                         ApiPerformanceSystemEndPoints.SaveAppraisalSettingQuestions, models);
        }

        /// <summary>
        /// Removes one question through a parameter dictionary instead of the object-key Delete
        /// overload, keyed "appraisalSettingDetailQuestionCode".
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalSettingQuestion(int appraisalSettingDetailQuestionCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailQuestionCode", appraisalSettingDetailQuestionCode } };
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.RemoveAppraisalSettingQuestion,parameters);
        }

        /// <summary>
        /// Reads one appraisal setting period by key from the AppraisalSettingPeriod endpoint,
        /// which the add, edit and remove calls below also use.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingPeriodModel>> GetAppraisalSettingPeriodPeriod(object key)
        {
            return await _integrationManager.Get<AppraisalSettingPeriodModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalSettingPeriod, key);
        }

        /// <summary>
        /// Inserts an appraisal setting period by POST.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingPeriodModel>> AddAppraisalSettingPeriod(AppraisalSettingPeriodModel model)
        {
            return await _integrationManager.Post<AppraisalSettingPeriodModel, AppraisalSettingPeriodModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSettingPeriod, model);
        }

        /// <summary>
        /// Updates an appraisal setting period by PUT on the shared period endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingPeriodModel>> EditAppraisalSettingPeriod(AppraisalSettingPeriodModel model)
        {
            return await _integrationManager.Put<AppraisalSettingPeriodModel, AppraisalSettingPeriodModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSettingPeriod, model);
        }

        /// <summary>
        /// Deletes an appraisal setting period by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalSettingPeriod(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalSettingPeriod, key);
        }

        /// <summary>
        /// Despite its _Read name, it reads the period grid by GET with an appraisal setting code,
        /// not by posting a search model, and it returns an unpaged list.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingPeriodGridModel>>> AppraisalSettingPeriod_Read(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalSettingPeriodGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalSettingPeriodGrid, parameters);
        }

        /// <summary>
        /// Period details as AppraisalSettingPeriodByIdModel, keyed by object like the plain period
        /// read.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingPeriodByIdModel>> GetDetailsAppraisalSettingPeriod(object key)
        {
            return await _integrationManager.Get<AppraisalSettingPeriodByIdModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingPeriodDetails, key);
        }

        /// <summary>
        /// Fetches the appraisal setting details in the shape that the period save screen needs,
        /// for one appraisal setting code.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingPeriodDetailModel>>> GetAppraisalSettingDetailsForSavePeriod(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalSettingPeriodDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), 
                ApiPerformanceSystemEndPoints.GetAppraisalSettingDetailsForSavePeriod,parameters);
        }

        /// <summary>
        /// Lists the periods of one appraisal setting as AppraisalSettingPeriodListModel.
        /// GetSubEvaluationPeriods returns the same model type for a single setting detail.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingPeriodListModel>>> GetAppraisalSettingPeriodList(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalSettingPeriodListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalSettingPeriodList, parameters);
        }
        #endregion

        #region AppraisalGoalSetting
        /// <summary>
        /// Searches appraisal goal settings. It posts the PerformanceCommonSearchModel as its own
        /// type and gets back an unpaged List, not a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalSettingModel>>> AppraisalGoalSetting_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<PerformanceCommonSearchModel, List<AppraisalGoalSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalGoalSettingSearch, search);
        }

        /// <summary>
        /// Reads one appraisal goal setting by key.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalSettingModel>> GetAppraisalGoalSetting(object key)
        {
            return await _integrationManager.Get<AppraisalGoalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalGoalSetting, key);
        }

        /// <summary>
        /// Inserts an appraisal goal setting by POST on the AppraisalGoalSetting endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalSettingModel>> AddAppraisalGoalSetting(AppraisalGoalSettingModel model)
        {
            return await _integrationManager.Post<AppraisalGoalSettingModel, AppraisalGoalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalSetting, model);
        }

        /// <summary>
        /// Updates an appraisal goal setting by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalSettingModel>> EditAppraisalGoalSetting(AppraisalGoalSettingModel model)
        {
            return await _integrationManager.Put<AppraisalGoalSettingModel, AppraisalGoalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalSetting, model);
        }

        /// <summary>
        /// Deletes an appraisal goal setting by key, with a bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalGoalSetting(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalSetting, key);
        }

        /// <summary>
        /// Goal setting details from a separate endpoint, using the same model as the plain read.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalSettingModel>> GetAppraisalGoalSettingDetails(object key)
        {
            return await _integrationManager.Get<AppraisalGoalSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalGoalSettingDetails, key);
        }
        /// <summary>
        /// Saves one responsible entry for a goal setting detail by POST and returns the saved
        /// model.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalSettingResponsibleModel>> SaveAppraisalGoalSettingDetailResponsible(AppraisalGoalSettingResponsibleModel model)
        {
            return await _integrationManager.Post<AppraisalGoalSettingResponsibleModel, AppraisalGoalSettingResponsibleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SaveAppraisalGoalSettingDetailResponsible, model);
        }

        /// <summary>
        /// Lists the responsible entries of one goal setting detail, keyed
        /// "appraisalGoalSettingDetailCode".
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalSettingResponsibleModel>>> GetAppraisalGoalSettingDetailResponsible(int appraisalGoalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalSettingDetailCode", appraisalGoalSettingDetailCode } };
            return await _integrationManager.Get<List<AppraisalGoalSettingResponsibleModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalGoalSettingDetailResponsible, parameters);
        }

        /// <summary>
        /// Deletes one responsible entry through a dictionary keyed "responsibleCode" instead of an
        /// object key.
        /// </summary>
        public async Task<WebApiResponse<bool>> DeleteAppraisalGoalSettingDetailResponsible(int responsibleCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "responsibleCode", responsibleCode } };
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.DeleteAppraisalGoalSettingDetailResponsible, parameters);
        }

        /// <summary>
        /// Triggers the goal mail with a body-less POST. Only the named parameter is sent and a
        /// bool comes back.
        /// </summary>
        public async Task<WebApiResponse<bool>> SendGoalMail(int appraisalGoalSettingDetailCode)
        {
            // The argument is named appraisalGoalSettingDetailCode, but it is sent under the key
            // "appraisalGoalSettingCode", because the key string alone decides which endpoint
            // parameter receives it.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>(){ { "appraisalGoalSettingCode", appraisalGoalSettingDetailCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SendGoalMail, parameters);
        }

        /// <summary>
        /// Uses the same single-parameter POST as SendGoalMail, with the same
        /// "appraisalGoalSettingCode" key, but the endpoint named for sending goals to department
        /// managers as well as mail.
        /// </summary>
        public async Task<WebApiResponse<bool>> SendGoalsToDepartmentManagers(int appraisalGoalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalSettingCode", appraisalGoalSettingDetailCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SendGoalToDepartmentManagerAndSendMail, parameters);
        }

        #endregion

        #region AppraisalGoalObjective
        /// <summary>
        /// Searches goal objectives by posting the PerformanceCommonSearchModel as its own type.
        /// The result is an unpaged List.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalObjectiveModel>>> AppraisalGoalObjective_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<PerformanceCommonSearchModel, List<AppraisalGoalObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalGoalObjectiveSearch, search);
        }

        /// <summary>
        /// Reads one appraisal goal objective by key.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetAppraisalGoalObjective(object key)
        {
            return await _integrationManager.Get<AppraisalGoalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalGoalObjective, key);
        }

        /// <summary>
        /// Inserts an appraisal goal objective by POST.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveModel>> AddAppraisalGoalObjective(AppraisalGoalObjectiveModel model)
        {
            return await _integrationManager.Post<AppraisalGoalObjectiveModel, AppraisalGoalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalObjective, model);
        }

        /// <summary>
        /// Updates an appraisal goal objective by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveModel>> EditAppraisalGoalObjective(AppraisalGoalObjectiveModel model)
        {
            return await _integrationManager.Put<AppraisalGoalObjectiveModel, AppraisalGoalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalObjective, model);
        }

        /// <summary>
        /// Deletes an appraisal goal objective by key, with a bool answer.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalGoalObjective(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.AppraisalGoalObjective, key);
        }

        /// <summary>
        /// Goal objective details from their own endpoint, using the same model type.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetAppraisalGoalObjectiveDetails(object key)
        {
            return await _integrationManager.Get<AppraisalGoalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.AppraisalGoalObjectiveDetails, key);
        }

        /// <summary>
        /// Sends the objective mail for one goal objective through a body-less POST keyed
        /// "appraisalGoalObjectiveCode".
        /// </summary>
        public async Task<WebApiResponse<bool>> SendGoalObjectiveMail(int appraisalGoalObjectiveCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveCode", appraisalGoalObjectiveCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SendGoalObjectiveMail, parameters);
        }

        /// <summary>
        /// Saves a list of objective KPIs in one POST and gets the list back.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalObjectiveKPIModel>>> SaveAppraisalGoalObjectiveKPI(List<AppraisalGoalObjectiveKPIModel> model)
        {
            return await _integrationManager.Post<List<AppraisalGoalObjectiveKPIModel>, List<AppraisalGoalObjectiveKPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SaveAppraisalGoalObjectiveKPI, model);
        }

        /// <summary>
        /// Reads the KPIs saved for one goal objective detail, keyed
        /// "appraisalGoalObjectiveDetailCode".
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalObjectiveKPIModel>>> GetAppraisalGoalObjectiveKPI(int appraisalGoalObjectiveDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveDetailCode", appraisalGoalObjectiveDetailCode } };
            return await _integrationManager.Get<List<AppraisalGoalObjectiveKPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalGoalObjectiveKPI, parameters);
        }

        /// <summary>
        /// Prepares a goal objective model for an add screen from a goal detail code and a
        /// department code. It returns one model, not a list.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveModel>> GetDataForAdd(int appraisalGoalDetailCode, string departmentCode)
        {
            // Two entries with distinct keys. The department string may be null and is stored as
            // it is.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalDetailCode", appraisalGoalDetailCode },{ "departmentCode", departmentCode } };
            return await _integrationManager.Get<AppraisalGoalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetDataForAdd, parameters);
        }

        /// <summary>
        /// Posts the forward model for a goal objective and returns the saved forward record.
        /// </summary>
        public async Task<WebApiResponse<AppraisalGoalObjectiveForwardModel>> SaveForwardGoalObjective(AppraisalGoalObjectiveForwardModel model)
        {
            return await _integrationManager.Post<AppraisalGoalObjectiveForwardModel, AppraisalGoalObjectiveForwardModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SaveForwardGoalObjective, model);
        }

        /// <summary>
        /// Marks the forward status of one goal objective with a body-less POST keyed
        /// "appraisalGoalObjectiveCode". Only a bool comes back.
        /// </summary>
        public async Task<WebApiResponse<bool>> SaveForwardStatus(int appraisalGoalObjectiveCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveCode", appraisalGoalObjectiveCode } };
            return await _integrationManager.Post<bool> (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), 
                ApiPerformanceSystemEndPoints.SaveForwardStatus, parameters);
        }

        /// <summary>
        /// Changes who a goal objective is forwarded to. It sends the objective code and the new
        /// user id as two named values.
        /// </summary>
        public async Task<WebApiResponse<bool>> UpdateForwardUser(int appraisalGoalObjectiveCode, int forwardToUserId)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveCode", appraisalGoalObjectiveCode }, { "forwardToUserId", forwardToUserId } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                ApiPerformanceSystemEndPoints.UpdateForwardUser, parameters);
        }

        /// <summary>
        /// Reads the forwarded-to user id for one objective. The payload is a bare int inside the
        /// response wrapper.
        /// </summary>
        public async Task<WebApiResponse<int>> GetForwardUserId(int appraisalGoalObjectiveCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveCode", appraisalGoalObjectiveCode } };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetForwardUserId, parameters);
        }

        #endregion

        #region ApproveAppraisalObjective
        /// <summary>
        /// Searches approve-objective records by posting the PerformanceCommonSearchModel as its
        /// own type. The result is an unpaged List.
        /// </summary>
        public async Task<WebApiResponse<List<ApproveAppraisalObjectiveModel>>> ApproveAppraisalObjective_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<PerformanceCommonSearchModel, List<ApproveAppraisalObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetApproveAppraisalObjectiveSearch, search);
        }

        /// <summary>
        /// Reads one approve-objective record by key.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveModel>> GetApproveAppraisalObjective(object key)
        {
            return await _integrationManager.Get<ApproveAppraisalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.ApproveAppraisalObjective, key);
        }

        /// <summary>
        /// Inserts an approve-objective record by POST.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveModel>> AddApproveAppraisalObjective(ApproveAppraisalObjectiveModel model)
        {
            return await _integrationManager.Post<ApproveAppraisalObjectiveModel, ApproveAppraisalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.ApproveAppraisalObjective, model);
        }

        /// <summary>
        /// Updates an approve-objective record by PUT on the same endpoint.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveModel>> EditApproveAppraisalObjective(ApproveAppraisalObjectiveModel model)
        {
            return await _integrationManager.Put<ApproveAppraisalObjectiveModel, ApproveAppraisalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.ApproveAppraisalObjective, model);
        }

        /// <summary>
        /// Deletes an approve-objective record by key and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveApproveAppraisalObjective(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.ApproveAppraisalObjective, key);
        }

        /// <summary>
        /// Approve-objective details from the ApproveAppraisalObjectiveGetDetails endpoint.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveModel>> GetApproveAppraisalObjectiveDetails(object key)
        {
            return await _integrationManager.Get<ApproveAppraisalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.ApproveAppraisalObjectiveGetDetails, key);
        }

        /// <summary>
        /// Built the same way as GetDataForAdd, with the goal detail code and the department code,
        /// but it returns an ApproveAppraisalObjectiveModel from the approve endpoint.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveModel>> ApproveAppraisalObjectiveDataForAdd(int appraisalGoalDetailCode, string departmentCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalDetailCode", appraisalGoalDetailCode }, { "departmentCode", departmentCode } };
            return await _integrationManager.Get<ApproveAppraisalObjectiveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), 
                ApiPerformanceSystemEndPoints.ApproveAppraisalObjectiveDataForAdd, parameters);
        }

        /// <summary>
        /// All approve-objective records linked to one goal objective code, as a List.
        /// </summary>
        public async Task<WebApiResponse<List<ApproveAppraisalObjectiveModel>>> GetByAppraisalGoalObjectiveCode(int appraisalGoalObjectiveCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveCode", appraisalGoalObjectiveCode } };
            return await _integrationManager.Get<List<ApproveAppraisalObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetByAppraisalGoalObjectiveCode, parameters);
        }

        /// <summary>
        /// Posts one approval detail and returns the saved detail model.
        /// </summary>
        public async Task<WebApiResponse<ApproveAppraisalObjectiveDetailModel>> ApproveAppraisalObjectiveDetail(ApproveAppraisalObjectiveDetailModel model)
        {
            return await _integrationManager.Post<ApproveAppraisalObjectiveDetailModel, ApproveAppraisalObjectiveDetailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.ApproveAppraisalObjectiveDetail, model);
        }

        /// <summary>
        /// Posts several approval details at once to a list endpoint, separate from the
        /// single-detail endpoint above.
        /// </summary>
        public async Task<WebApiResponse<List<ApproveAppraisalObjectiveDetailModel>>> SaveApproveAppraisalObjectiveDetailList(List<ApproveAppraisalObjectiveDetailModel> model)
        {
            return await _integrationManager.Post<List<ApproveAppraisalObjectiveDetailModel>, List<ApproveAppraisalObjectiveDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.ApproveAppraisalObjectiveDetailList, model);
        }

        /// <summary>
        /// Saves goal weights as a list of ApproveAppraisalObjectiveSaveWeightModel in one POST.
        /// </summary>
        public async Task<WebApiResponse<List<ApproveAppraisalObjectiveSaveWeightModel>>> SaveWeightForGoal(List<ApproveAppraisalObjectiveSaveWeightModel> model)
        {
            return await _integrationManager.Post<List<ApproveAppraisalObjectiveSaveWeightModel>, List<ApproveAppraisalObjectiveSaveWeightModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                              ApiPerformanceSystemEndPoints.SaveWeightForGoal, model);
        }


        #endregion

        #region AppraisalEmployeeKPI

        /// <summary>
        /// Searches employee KPI rows by posting the PerformanceCommonSearchModel unchanged. The
        /// result is an unpaged grid list.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalEmployeeKPIGridModel>>> AppraisalEmployeeKPI_Read(PerformanceCommonSearchModel search)
        {
            return await _integrationManager.Post<PerformanceCommonSearchModel, List<AppraisalEmployeeKPIGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                                                             ApiPerformanceSystemEndPoints.GetAppraisalEmployeeKPISearch, search);
        }

        /// <summary>
        /// Objective KPIs for one department within one appraisal setting, sent as two named
        /// values.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalGoalObjectiveKPIListModel>>> GetAppraisalObjectiveKPI(string departmentCode, int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode }, { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalGoalObjectiveKPIListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalObjectiveKPI, parameters);
        }

        /// <summary>
        /// Sub-evaluations with their KPIs for one appraisal setting code.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSubEvaluationListModel>>> GetAllSubEvaluationKpiByAppSettingCode(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode }};
            return await _integrationManager.Get<List<AppraisalSubEvaluationListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAllSubEvaluationKpiByAppSettingCode, parameters);
        }

        /// <summary>
        /// Employee KPI rows picked out by four int codes, all sent together under their own key
        /// names.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalEmployeeKPIModel>>> GetSubEvaluationEmployeeKpi(int appraisalSettingCode, int subEvaluationCode, int kpiElementCode, int objectiveDetailCode)
        {
            // Every key here must match the endpoint's parameter names exactly, including
            // "objectiveDetailCode", which is shorter than the related keys used elsewhere in the
            // class.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode }, { "subEvaluationCode", subEvaluationCode }, { "kpiElementCode", kpiElementCode }, { "objectiveDetailCode", objectiveDetailCode} };
            return await _integrationManager.Get<List<AppraisalEmployeeKPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetSubEvaluationEmployeeKpi, parameters);
        }

        /// <summary>
        /// Posts the master employee-KPI model to the AppraisalEmployeeKPI endpoint and returns the
        /// server's copy.
        /// </summary>
        public async Task<WebApiResponse<AppraisalEmployeeKPIMasterAddModel>> AddAppraisalEmployeeKPI(AppraisalEmployeeKPIMasterAddModel model)
        {
            return await _integrationManager.Post <AppraisalEmployeeKPIMasterAddModel, AppraisalEmployeeKPIMasterAddModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.AppraisalEmployeeKPI, model);
        }

        /// <summary>
        /// Reads the KPI weights to verify for one appraisal setting.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalEmployeeSubVerifyKPIWeightModel>>> GetEmployeeVerifyKPIWeight(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<AppraisalEmployeeSubVerifyKPIWeightModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetEmployeeVerifyKPIWeight, parameters);
        }

        /// <summary>
        /// Saves the verified KPI weights as one master model by POST.
        /// </summary>
        public async Task<WebApiResponse<VerifyKPIWeightMasterAddModel>> SaveVerifyKPIWeight(VerifyKPIWeightMasterAddModel model)
        {
            return await _integrationManager.Post<VerifyKPIWeightMasterAddModel, VerifyKPIWeightMasterAddModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveVerifyKPIWeight, model);
        }

        /// <summary>
        /// Submits employee KPIs for a department and appraisal setting with a body-less POST. Only
        /// a bool comes back.
        /// </summary>
        public async Task<WebApiResponse<bool>> SubmitEmployeeKPI(string departmentCode, int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "departmentCode", departmentCode }, { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SubmitEmployeeKPI, parameters);
        }

        #endregion

        #region MonitorAppraisalSettingGoal

        /// <summary>
        /// Goals to monitor for one appraisal setting. The monitor calls below take narrower codes
        /// as they go down: a goal detail, then a department, then an objective detail, then a KPI
        /// element.
        /// </summary>
        public async Task<WebApiResponse<List<MonitorAppraisalSettingGoalModel>>> GetAllAppraisalSettingGoals(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<MonitorAppraisalSettingGoalModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAllAppraisalSettingGoals, parameters);
        }

        /// <summary>
        /// Departments under one goal setting detail, keyed "appraisalGoalSettingDetailCode".
        /// </summary>
        public async Task<WebApiResponse<List<MonitorDepartmentModel>>> GetGoalDepartments(int appraisalGoalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalSettingDetailCode", appraisalGoalSettingDetailCode } };
            return await _integrationManager.Get<List<MonitorDepartmentModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetGoalDepartments, parameters);
        }

        /// <summary>
        /// Objectives of one department under a goal setting detail, also scoped by the appraisal
        /// setting code. Three named values are sent.
        /// </summary>
        public async Task<WebApiResponse<List<MonitorObjectiveModel>>> GetDepartmentObjectives(int appraisalGoalSettingDetailCode, string departmentCode, int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalSettingDetailCode", appraisalGoalSettingDetailCode }, { "departmentCode", departmentCode }, { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<MonitorObjectiveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetDepartmentObjectives, parameters);
        }

        /// <summary>
        /// KPIs of one objective detail, keyed "appraisalGoalObjectiveDetailCode".
        /// </summary>
        public async Task<WebApiResponse<List<MonitorObjectiveKPIModel>>> GetObjectiveKPIs(int appraisalGoalObjectiveDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveDetailCode", appraisalGoalObjectiveDetailCode } };
            return await _integrationManager.Get<List<MonitorObjectiveKPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetObjectiveKPIs, parameters);
        }

        /// <summary>
        /// Employees on one KPI of an objective detail.
        /// </summary>
        public async Task<WebApiResponse<List<MonitorGetKPIEmployeeModel>>> GetKPIEmployees(int appraisalGoalObjectiveDetailCode, int kPIElementCode)
        {
            // The second key is spelled "kPIElementCode" with a lower-case k. Key matching on the
            // server side is outside this code, so keep the string exactly as it is.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalGoalObjectiveDetailCode", appraisalGoalObjectiveDetailCode }, { "kPIElementCode", kPIElementCode } };
            return await _integrationManager.Get<List<MonitorGetKPIEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetKPIEmployees, parameters);
        }

        /// <summary>
        /// Sends mail to employees for one appraisal setting with a body-less POST and returns a
        /// bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> SendEmployeesMail(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SendEmployeesMail, parameters);
        }

        /// <summary>
        /// The list of appraisal settings for the monitor screen, with no arguments.
        /// </summary>
        public async Task<WebApiResponse<List<MonitorAppraisalSettingListModel>>> GetMonitorAppraisalSettingList()
        {
            return await _integrationManager.Get<List<MonitorAppraisalSettingListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetMonitorAppraisalSettingList);
        }
        #endregion

        #region CheckReferenceKPI

        /// <summary>
        /// Reads reference-check KPI rows for a nullable appraisal setting code. A null code is
        /// still sent as a null entry, and the endpoint constant is the generic-sounding
        /// GetAllSearch.
        /// </summary>
        public async Task<WebApiResponse<List<CheckReferenceKPIGridModel>>> CheckReferenceKPI_Read(int? appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<CheckReferenceKPIGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAllSearch, parameters);
        }

        /// <summary>
        /// Saves a list of reference-check KPIs by POST to the CheckReferenceKPI endpoint and
        /// returns the list.
        /// </summary>
        public async Task<WebApiResponse<List<CheckReferenceKPIAddModel>>> SaveACheckReferenceKPI(List<CheckReferenceKPIAddModel> model)
        {
            return await _integrationManager.Post<List<CheckReferenceKPIAddModel>, List<CheckReferenceKPIAddModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.CheckReferenceKPI, model);
        }
        #endregion

        #region EmployeeEvaluation

        /// <summary>
        /// Evaluation categories for one appraisal setting.
        /// </summary>
        public async Task<WebApiResponse<List<EvaluationCategoryListModel>>> GetEvaluationCategories(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<EvaluationCategoryListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetEvaluationCategories, parameters);
        }

        /// <summary>
        /// Employee evaluation grid for an appraisal setting and a byte type, optionally narrowed
        /// by status and employee.
        /// </summary>
        public async Task<WebApiResponse<List<AppEmployeeEvaluationGridModel>>> EmployeeEvaluation_Read(int appraisalSettingCode, byte type, byte? evaluationStatus, int? employeeId)
        {
            // evaluationStatus and employeeId are nullable. When they are null they stay in the
            // dictionary with null values, so the endpoint always gets all four keys.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode }, { "type", type }, { "evaluationStatus", evaluationStatus }, { "employeeId", employeeId } };
            return await _integrationManager.Get<List<AppEmployeeEvaluationGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAllEmployeeEvaluation, parameters);
        }

        /// <summary>
        /// Loads one employee's evaluation form by the employee sub-evaluation code.
        /// </summary>
        public async Task<WebApiResponse<AppEmployeeEvaluationGetModel>> GetEmployeeToEvaluate(int appraisalEmployeeSubEvaluationCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalEmployeeSubEvaluationCode", appraisalEmployeeSubEvaluationCode } };
            return await _integrationManager.Get<AppEmployeeEvaluationGetModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetEmployeeToEvaluate, parameters);
        }

        /// <summary>
        /// Posts a list of evaluation entries to the EmployeeEvaluation endpoint and returns the
        /// list.
        /// </summary>
        public async Task<WebApiResponse<List<AppEmployeeEvaluationAddModel>>> SaveEmployeeToEvaluate(List<AppEmployeeEvaluationAddModel> model)
        {
            return await _integrationManager.Post<List<AppEmployeeEvaluationAddModel>, List<AppEmployeeEvaluationAddModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.EmployeeEvaluation, model);
        }
        #endregion

        #region
        /// <summary>
        /// Competency evaluation master for one employee in a given setting detail, period and
        /// competency category type, sent as four named values.
        /// </summary>
        public async Task<WebApiResponse<CompetencyEvaluationMasterModel>> GetCompetencyTypeEvaluation(int appraisalSettingDetailCode, int periodCode, int employeeCode, int competencyCategoryType)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode }, { "periodCode", periodCode }, { "employeeCode", employeeCode }, { "competencyCategoryType", competencyCategoryType } };
            return await _integrationManager.Get<CompetencyEvaluationMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyTypeEvaluation, parameters);
        }

        /// <summary>
        /// Competency evaluation rows for one employee in one competency setting and period.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyEvaluationModel>>> GetEmployeeCompetencyEvaluation(int competencySettingCode, int employeeCode, int periodCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencySettingCode", competencySettingCode }, { "employeeCode", employeeCode }, { "periodCode", periodCode } };
            return await _integrationManager.Get<List<CompetencyEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetEmployeeCompetencyEvaluation, parameters);
        }

        /// <summary>
        /// The self-evaluation counterpart of GetCompetencyTypeEvaluation. It sends the same values
        /// except employeeCode, to a different endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyEvaluationMasterModel>> GetCompetencyTypeSelfEvaluation(int appraisalSettingDetailCode, int periodCode, int competencyCategoryType)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode }, { "periodCode", periodCode }, { "competencyCategoryType", competencyCategoryType } };
            return await _integrationManager.Get<CompetencyEvaluationMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyTypeSelfEvaluation, parameters);
        }

        /// <summary>
        /// Self-evaluation rows for a competency setting and period. Compared with
        /// GetEmployeeCompetencyEvaluation it leaves out employeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyEvaluationModel>>> GetCompetencySelfEvaluation(int competencySettingCode, int periodCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencySettingCode", competencySettingCode }, { "periodCode", periodCode } };
            return await _integrationManager.Get<List<CompetencyEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySelfEvaluation, parameters);
        }

        #endregion

        #region Survey
        /// <summary>
        /// Survey questions and answers for one employee, identified by five int codes sent
        /// together.
        /// </summary>
        public async Task<WebApiResponse<EmployeeAppraisalSurveyModel>> GetSurveyQuestionAnswer(int employeeCode, int appraisalSettingDetailCode, int subEvaluationCode, int evaluationType, int competencyCategoryType)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "employeeCode", employeeCode }, { "appraisalSettingDetailCode", appraisalSettingDetailCode }, { "subEvaluationCode", subEvaluationCode }, { "evaluationType", evaluationType }, { "competencyCategoryType", competencyCategoryType } };
            return await _integrationManager.Get<EmployeeAppraisalSurveyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetSurveyQuestionAnswer, parameters);
        }

        /// <summary>
        /// Posts the list of survey answers and expects only a bool back, unlike most list saves,
        /// which return the list.
        /// </summary>
        public async Task<WebApiResponse<bool>> SaveEmployeeEvaluationSurveyAnswer(List<EmployeeEvaluationSurveyAnswerModel> listOpinion)
        {
            return await _integrationManager.Post<List<EmployeeEvaluationSurveyAnswerModel>, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveEmployeeEvaluationSurveyAnswer, listOpinion);
        }

        #endregion

        #region CompetencySetting

        /// <summary>
        /// Competency setting grid rows for one appraisal setting, fetched by GET despite the
        /// Search in the name.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencySettingGridModel>>> GetCompetencySettingSearch(int appraisalSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode } };
            return await _integrationManager.Get<List<CompetencySettingGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySettingSearch, parameters);
        }

        /// <summary>
        /// The competency setting master model for one appraisal setting detail.
        /// </summary>
        public async Task<WebApiResponse<CompetencySettingByIdMasterModel>> GetCompetencySetting(int appraisalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode } };
            return await _integrationManager.Get<CompetencySettingByIdMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySetting, parameters);
        }

        /// <summary>
        /// Saves a list of competency settings by POST and returns the list.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencySettingModel>>> SaveCompetencySetting(List<CompetencySettingModel> model)
        {
            return await _integrationManager.Post<List<CompetencySettingModel>, List<CompetencySettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencySetting, model);
        }

        /// <summary>
        /// Submits the sub-competency setting of one appraisal setting detail with a body-less
        /// POST. The result is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> SubmitSubCompetencySetting(int appraisalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SubmitSubCompetencySetting, parameters);
        }
        #endregion

        #region CompetencyTypeSetting

        /// <summary>
        /// The competency type setting master for one competency setting code.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeSettingByIdMasterModel>> GetCompetencyTypeSetting(int competencySettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencySettingCode", competencySettingCode } };
            return await _integrationManager.Get<CompetencyTypeSettingByIdMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyTypeSetting, parameters);
        }

        /// <summary>
        /// Saves a list of competency type settings by POST.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyTypeSettingModel>>> SaveCompetencyTypeSetting(List<CompetencyTypeSettingModel> model)
        {
            return await _integrationManager.Post<List<CompetencyTypeSettingModel>, List<CompetencyTypeSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencyTypeSetting, model);
        }
        #endregion


        #region CompetencyTypeSettingDetail

        /// <summary>
        /// The argument is named appraisalCompetencyTypeSettingCode, but the value is sent under
        /// the key "competencyTypeSettingCode". The key string is what the endpoint reads.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeSettingDetailByIdMasterModel>> GetCompetencyTypeSettingDetail(int appraisalCompetencyTypeSettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyTypeSettingCode", appraisalCompetencyTypeSettingCode } };
            return await _integrationManager.Get<CompetencyTypeSettingDetailByIdMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyTypeSettingDetail, parameters);
        }

        /// <summary>
        /// Saves a list of competency type setting details by POST.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyTypeSettingDetailModel>>> SaveCompetencyTypeSettingDetail(List<CompetencyTypeSettingDetailModel> model)
        {
            return await _integrationManager.Post<List<CompetencyTypeSettingDetailModel>, List<CompetencyTypeSettingDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencyTypeSettingDetail, model);
        }

        /// <summary>
        /// Saves the manager evaluation setting details as a list, using a model type of its own.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyTypeSettingManagerDetailModel>>> SaveCompetencyManagerEvaluationSettingDetail(List<CompetencyTypeSettingManagerDetailModel> model)
        {
            return await _integrationManager.Post<List<CompetencyTypeSettingManagerDetailModel>, List<CompetencyTypeSettingManagerDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencyManagerEvaluationSettingDetail, model);
        }
        #endregion


        #region CompetencySettingAttendance

        /// <summary>
        /// The attendance setting master for one competency setting code.
        /// </summary>
        public async Task<WebApiResponse<CompetencySettingAttendanceByIdMasterModel>> GetCompetencySettingAttendance(int competencySettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencySettingCode", competencySettingCode } };
            return await _integrationManager.Get<CompetencySettingAttendanceByIdMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySettingAttendance, parameters);
        }

        /// <summary>
        /// Saves a list of attendance settings by POST and returns the list.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencySettingAttendanceModel>>> SaveCompetencySettingAttendance(List<CompetencySettingAttendanceModel> model)
        {
            return await _integrationManager.Post<List<CompetencySettingAttendanceModel>, List<CompetencySettingAttendanceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencySettingAttendance, model);
        }
        #endregion

        #region Lookups

        /// <summary>
        /// Attendance rule types as a List of generic lookups. The lookups in the earlier lookup
        /// region return IList instead.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Base.LookupModel>>> GetAttendanceRulesTypes()
        {
            return await _integrationManager.Get<List<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAttendanceRulesTypes);
        }

        #endregion

        #region

        /// <summary>
        /// Periods of one appraisal setting detail, in the same model type as
        /// GetAppraisalSettingPeriodList.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalSettingPeriodListModel>>> GetSubEvaluationPeriods(int appraisalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode } };
            return await _integrationManager.Get<List<AppraisalSettingPeriodListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetSubEvaluationPeriods, parameters);
        }

        /// <summary>
        /// User types for competency settings as generic lookup pairs.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Base.LookupModel>>> GetCompetencySettingUserType()
        {
            return await _integrationManager.Get<List<Models.Base.LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySettingUserType);
        }
        #endregion

        #region CompetencyManagerEvaluation

        /// <summary>
        /// The manager evaluation model for one competency type setting detail.
        /// </summary>
        public async Task<WebApiResponse<CompetencyManagerEvaluationModel>> GetCompetencyManagerEvaluation(int competencyTypeSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyTypeSettingDetailCode", competencyTypeSettingDetailCode } };
            return await _integrationManager.Get<CompetencyManagerEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyManagerEvaluation, parameters);
        }

        /// <summary>
        /// Saves one competency manager evaluation model by POST.
        /// </summary>
        public async Task<WebApiResponse<CompetencyManagerEvaluationAddModel>> SaveCompetencyManagerEvaluation(CompetencyManagerEvaluationAddModel model)
        {
            return await _integrationManager.Post<CompetencyManagerEvaluationAddModel, CompetencyManagerEvaluationAddModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveCompetencyManagerEvaluation, model);
        }

        /// <summary>
        /// Saves an appraisal-setting-level manager evaluation. It posts the same model type as
        /// SaveAllCompetencyManagerEvaluation, but to a different endpoint.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingManagerEvaluationModel>> SaveAppraisalSettingManagerEvaluation(AppraisalSettingManagerEvaluationModel model)
        {
            return await _integrationManager.Post<AppraisalSettingManagerEvaluationModel, AppraisalSettingManagerEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveAppraisalSettingManagerEvaluation, model);
        }

        /// <summary>
        /// Same request and response types as SaveAppraisalSettingManagerEvaluation, so only the
        /// endpoint decides which kind of save happens.
        /// </summary>
        public async Task<WebApiResponse<AppraisalSettingManagerEvaluationModel>> SaveAllCompetencyManagerEvaluation(AppraisalSettingManagerEvaluationModel model)
        {
            return await _integrationManager.Post<AppraisalSettingManagerEvaluationModel, AppraisalSettingManagerEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveAllCompetencyManagerEvaluation, model);
        }
        /// <summary>
        /// Deletes a competency manager user through a dictionary keyed "id" instead of the
        /// object-key overload.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompetencyManagerUser(int id)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "id", id } };
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.RemoveCompetencyManagerUser, parameters);
        }

        /// <summary>
        /// Employees of a competency manager user. The manager code is nullable and is sent as null
        /// when it has no value.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyManagerUserEmployeeListModel>>> GetCompetencyManagerUserEmployees(int competencyTypeSettingDetailCode, int? competencyManagerUserCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyTypeSettingDetailCode", competencyTypeSettingDetailCode }, { "competencyManagerUserCode", competencyManagerUserCode } };
            return await _integrationManager.Get<List<CompetencyManagerUserEmployeeListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyManagerUserEmployees, parameters);
        }

        /// <summary>
        /// Same result type and nullable manager key as GetCompetencyManagerUserEmployees, but
        /// scoped by an appraisal setting detail instead of a competency type setting detail.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyManagerUserEmployeeListModel>>> GetAppraisalSettingManagerUserEmployees(int appraisalSettingDetailCode, int? competencyManagerUserCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode }, { "competencyManagerUserCode", competencyManagerUserCode } };
            return await _integrationManager.Get<List<CompetencyManagerUserEmployeeListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAppraisalSettingManagerUserEmployees, parameters);
        }

        /// <summary>
        /// Manager users attached to one competency type setting detail.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyManagerUserListModel>>> GetListCompetencyManagerUsers(int competencyTypeSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyTypeSettingDetailCode", competencyTypeSettingDetailCode } };
            return await _integrationManager.Get<List<CompetencyManagerUserListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetListCompetencyManagerUsers, parameters);

        }
        #endregion

        #region CompetencySettingShowEmloyee

        /// <summary>
        /// Employee grid for one appraisal setting detail's competency setting, fetched by GET.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencySettingShowEmployeeGridModel>>> GetAllCompetencySettingShowEmployeeSearch(int appraisalSettingDetailCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode } };
            return await _integrationManager.Get<List<CompetencySettingShowEmployeeGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetAllCompetencySettingShowEmployeeSearch, parameters);
        }

        /// <summary>
        /// One employee's competency setting master, picked out by setting detail and employee
        /// code.
        /// </summary>
        public async Task<WebApiResponse<CompetencySettingShowEmployeeMasterModel>> GetCompetencySettingEmployee(int appraisalSettingDetailCode, int employeeCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingDetailCode", appraisalSettingDetailCode }, { "employeeCode", employeeCode } };
            return await _integrationManager.Get<CompetencySettingShowEmployeeMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencySettingEmployee, parameters);
        }

        #endregion
        #region EmployeeCompetencyEvaluation

        /// <summary>
        /// Saves an employee's competency evaluation as one master model by POST and returns it.
        /// </summary>
        public async Task<WebApiResponse<CompetencyEvaluationMasterSaveModel>> SaveEmployeeCompetencyEvaluation(CompetencyEvaluationMasterSaveModel model)
        {
            return await _integrationManager.Post<CompetencyEvaluationMasterSaveModel, CompetencyEvaluationMasterSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveEmployeeCompetencyEvaluation, model);
        }

        #endregion
        #region CompetencyApprovalSignature

        /// <summary>
        /// Searches approval signatures by posting a CompetencyApprovalSearchModel and gets back an
        /// unpaged List.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyApprovalSignatureIndexModel>>> GetCompetencyApprovalSearch(CompetencyApprovalSearchModel search)
        {
            return await _integrationManager.Post<CompetencyApprovalSearchModel, List<CompetencyApprovalSignatureIndexModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                         ApiPerformanceSystemEndPoints.GetCompetencyApprovalSearch, search);
        }

        /// <summary>
        /// The evaluation-type master for one approval sign. The value is sent under
        /// "competencyApprovalSignCode", while the endpoint constant's name uses
        /// ApprovalEvaluationType.
        /// </summary>
        public async Task<WebApiResponse<CompetencyTypeEvaluationMasterModel>> GetApprovalCompetencyEvaluationType(int competencyApprovalSignCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyApprovalSignCode", competencyApprovalSignCode } };
            return await _integrationManager.Get<CompetencyTypeEvaluationMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCompetencyApprovalEvaluationType, parameters);
        }

        /// <summary>
        /// Competencies with elements for an approval and a competency setting. The name is spelled
        /// Emlement, and that spelling has to match the endpoint constant.
        /// </summary>
        public async Task<WebApiResponse<List<CompetencyEvaluationDetailModel>>> GetApprovalCompetenciesWithEmlement(int competencyApprovalCode, int competencySettingCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyApprovalCode", competencyApprovalCode },{ "competencySettingCode", competencySettingCode } };
            return await _integrationManager.Get<List<CompetencyEvaluationDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetApprovalCompetenciesWithEmlement, parameters);
        }

        /// <summary>
        /// Saves an approval signature by POST to the CompetencyApprovalSignature endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompetencyApprovalSaveModel>> SaveCompetencyApprovalSignature(CompetencyApprovalSaveModel model)
        {
            return await _integrationManager.Post<CompetencyApprovalSaveModel, CompetencyApprovalSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.CompetencyApprovalSignature, model);
        }

        #endregion

        #region EmployeeOpinionEvaluation

        /// <summary>
        /// Searches employee opinions using the same CompetencyApprovalSearchModel as the approval
        /// search, but a different endpoint and result type.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeOpinionIndexModel>>> GetAllEmployeeOpinionSearch(CompetencyApprovalSearchModel search)
        {
            return await _integrationManager.Post<CompetencyApprovalSearchModel, List<EmployeeOpinionIndexModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS),
                                                         ApiPerformanceSystemEndPoints.GetAllEmployeeOpinionSearch, search);
        }

        /// <summary>
        /// The model prepared for the employee opinion screen of one approval code.
        /// </summary>
        public async Task<WebApiResponse<EmployeeOpinionPrepareModel>> GetPrepareEmployeeOpinion(int competencyApprovalCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyApprovalCode", competencyApprovalCode } };
            return await _integrationManager.Get<EmployeeOpinionPrepareModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetPrepareEmployeeOpinion, parameters);
        }

        /// <summary>
        /// Competencies and elements for an employee opinion, filtered by approval code and an int
        /// evaluator value.
        /// </summary>
        public async Task<WebApiResponse<List<EmpOpinionCompetencyEvaluationDetailModel>>> GetEmployeeOpinionCompetenciesEmlements(int competencyApprovalCode, int evaluator)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "competencyApprovalCode", competencyApprovalCode }, { "evaluator", evaluator } };
            return await _integrationManager.Get<List<EmpOpinionCompetencyEvaluationDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetEmployeeOpinionCompetenciesEmlements, parameters);
        }

        /// <summary>
        /// Posts the list of opinion entries and expects only a bool back.
        /// </summary>
        public async Task<WebApiResponse<bool>> SaveEmployeeOpinion(List<EmployeeOpinionEvaluationSaveModel> listOpinion)
        {
            return await _integrationManager.Post<List<EmployeeOpinionEvaluationSaveModel>, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.EmployeeOpinionEvaluation, listOpinion);
        }

        #endregion

        #region Close Evaluation
        /// <summary>
        /// Rows for closing an evaluation, chosen by appraisal setting, period and sub-evaluation
        /// codes.
        /// </summary>
        public async Task<WebApiResponse<List<CloseEvaluationModel>>> GetCloseEvaluation_Read(int appraisalSettingCode, int appraisalSettingPeriodCode, int subEvaluationCode)
        {
            // The same three keys are built in SaveClosedEvaluation below, so a caller can close
            // exactly the set it has just read by passing the same three values.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode }, { "appraisalSettingPeriodCode", appraisalSettingPeriodCode }, { "subEvaluationCode", subEvaluationCode } };
            return await _integrationManager.Get<List<CloseEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.GetCloseEvaluationRead, parameters);
        }

        /// <summary>
        /// Closes the evaluation for the given setting, period and sub-evaluation with a body-less
        /// POST and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> SaveClosedEvaluation(int appraisalSettingCode, int appraisalSettingPeriodCode, int subEvaluationCode)
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>() { { "appraisalSettingCode", appraisalSettingCode }, { "appraisalSettingPeriodCode", appraisalSettingPeriodCode }, { "subEvaluationCode", subEvaluationCode } };
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PMS), ApiPerformanceSystemEndPoints.SaveClosedEvaluation, parameters);
        }

        #endregion

    }
}
