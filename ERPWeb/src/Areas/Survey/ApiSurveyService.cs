/*
 * Wraps the survey back-end Web API for the web layer. Every method reads the WebApi base address
 * from the current user's client, pairs it with a route from ApiEndPoints, and hands both to the
 * integration manager with a verb that fits the operation. Reads go by Get, creates and searches
 * by Post, edits by Put and removals by Delete. Each WebApiResponse is returned as received, so
 * callers must check its success flag themselves. Some calls add a query dictionary for extra keys
 * such as survey or employee codes, and the only state kept is the injected manager.
 */
using ERPWeb.Helper;
using Models.Base;
using Models.DALTATOWebClients;
using Models.Survey;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Kendo.Mvc.UI;

namespace ERPWeb.Areas.Survey
{
    /// <summary>
    /// No method here catches exceptions, so anything thrown while resolving the current user or
    /// inside the integration manager reaches the caller unchanged.
    /// </summary>
    public class ApiSurveyService : IApiSurveyService
    {

        /// <summary>
        /// Provide Integration Manager for managing all web api calls.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;


        /// <summary>
        /// The manager is stored without a null check, so a null argument only shows up as an error
        /// on the first API call, not at construction.
        /// </summary>
        public ApiSurveyService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region SurveyTyoe
        /// <summary>
        /// Posts the model to the bare SurveyType route; the same route serves the get, edit and
        /// delete calls below, which differ only by verb and an id.
        /// </summary>
        public async Task<WebApiResponse<int>> AddSurveyType(SurveyTypeModel model)
        {
            return await _integrationManager.Post<SurveyTypeModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyType, model);
        }

        /// <summary>
        /// The id is handed to the manager as its id argument; no body is sent.
        /// </summary>
        public async Task<WebApiResponse<int>> DeleteSurveyType(int id)
        {
            return await _integrationManager.Delete<int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyType, id);
        }

        /// <summary>
        /// Put sends the model as the body and the id as a separate argument; nothing here checks
        /// that the model's own key matches that id.
        /// </summary>
        public async Task<WebApiResponse<int>> EditSurveyType(SurveyTypeModel model, int id)
        {
            return await _integrationManager.Put<SurveyTypeModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                              ApiEndPoints.SurveyType, model, id);
        }

        /// <summary>
        /// Fetches one type from the same route the list call below uses without an id.
        /// </summary>
        public async Task<WebApiResponse<SurveyTypeModel>> GetSurveyTypeById(int id)
        {
            return await _integrationManager.Get<SurveyTypeModel>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyType, id);
        }

        public async Task<WebApiResponse<List<SurveyTypeModel>>> GetSurveyTypes()
        {
            return await _integrationManager.Get<List<SurveyTypeModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyType);
        }
        /// <summary>
        /// Uses its own action route; nothing here filters the list, so the selection of types is
        /// entirely the server's.
        /// </summary>
        public async Task<WebApiResponse<List<SurveyTypeModel>>> GetSurveyTypesWithoutCategories()
        {
            return await _integrationManager.Get<List<SurveyTypeModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.GetSurveyTypesWithoutCategories);
        }
        /// <summary>
        /// Search is a Post because the QuickSearchModel, including its paging request, travels in
        /// the body; the result is a PagingResult page rather than a plain list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SurveyTypeModel>>> GetSurveyTypesSearch(QuickSearchModel quickSearch)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SurveyTypeModel>>
                             (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                              ApiEndPoints.SurveyTypeSearch, quickSearch);
        }
        #endregion

        #region SurveyCategory
        public async Task<WebApiResponse<List<SurveyCategoryModel>>> GetSurveyCategories()
        {
            return await _integrationManager.Get<List<SurveyCategoryModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyCategory);
        }

        /// <summary>
        /// Same Post-for-search pattern as the survey type search, aimed at
        /// SurveyCategory/GetAllSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SurveyCategoryModel>>> GetSurveyCategriesSearch(QuickSearchModel quickSearch)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SurveyCategoryModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyCategorySearch, quickSearch);
        }

        public async Task<WebApiResponse<SurveyCategoryModel>> GetSurveyCategoryById(int id)
        {
            return await _integrationManager.Get<SurveyCategoryModel>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyCategory,id);
        }

        public async Task<WebApiResponse<int>> AddSurveyCategory(SurveyCategoryModel model)
        {
            return await _integrationManager.Post<SurveyCategoryModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyCategory, model);
        }

        /// <summary>
        /// Like the survey type edit, the model is the body and the id is passed separately to the
        /// manager.
        /// </summary>
        public async Task<WebApiResponse<int>> EditSurveyCategory(SurveyCategoryModel model, int id)
        {
            return await _integrationManager.Put<SurveyCategoryModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                              ApiEndPoints.SurveyCategory, model, id);
        }

        public async Task<WebApiResponse<int>> DeleteSurveyCategory(int id)
        {
            return await _integrationManager.Delete<int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveyCategory, id);
        }
        #endregion

        #region Survey
        public async Task<WebApiResponse<List<SurveyModel>>> GetSurveys()
        {
            return await _integrationManager.Get<List<SurveyModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.Survey);
        }

        public async Task<WebApiResponse<PagingResult<SurveyModel>>> GetSurveysSearch(QuickSearchModel quickSearch)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SurveyModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SurveySearch, quickSearch);
        }


        /// <summary>
        /// Single-survey fetch by id on the bare Survey route; the list call above uses the same
        /// route without an id.
        /// </summary>
        public async Task<WebApiResponse<SurveyModel>> GetSurveyById(int id)
        {
            return await _integrationManager.Get<SurveyModel>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.Survey,id);
        }

        public async Task<WebApiResponse<int>> AddSurvey(SurveyModel model)
        {
            return await _integrationManager.Post<SurveyModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.Survey, model);
        }

        public async Task<WebApiResponse<int>> EditSurvey(SurveyModel model, int id)
        {
            return await _integrationManager.Put<SurveyModel, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                              ApiEndPoints.Survey, model, id);
        }

        public async Task<WebApiResponse<int>> DeleteSurvey(int id)
        {
            return await _integrationManager.Delete<int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.Survey, id);
        }

        /// <summary>
        /// The search model goes in the body, and surveyCode goes into a separate query dictionary
        /// to scope the question search to one survey. For example, surveyCode 5 sends the grid's
        /// QuickSearchModel as the body and a single surveyCode entry of 5 as the query.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SurveyQuestionModel>>> GetSurveyQuestionSearch(QuickSearchModel quickSearch, int surveyCode)
        {
            Dictionary<string, object> query = new Dictionary<string, object> { { "surveyCode", surveyCode } };
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SurveyQuestionModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.GetSurveyQuestionSearch, quickSearch, query);
        }

        /// <summary>
        /// A Get carries no body, so both codes travel in the query dictionary. The result is a
        /// plain list of per-employee question DTOs, not a paged one.
        /// </summary>
        public async Task<WebApiResponse<List<SurveyEmployeeQuestionCustomDto>>> GetSurveyQuestionList(int surveyCode,int employeeCode)
        {
            Dictionary<string, object> query = new Dictionary<string, object> { { "surveyCode", surveyCode } ,
            { "employeeCode", employeeCode } ,};
            return await _integrationManager.Get<List<SurveyEmployeeQuestionCustomDto>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.GetSurveyQuestionList , query);
        }
        /// <summary>
        /// The survey code itself is the posted body, an int, with no model and no query
        /// dictionary.
        /// </summary>
        public async Task<WebApiResponse<int>> SendNotificationToUser(int surveyCode)
        {
         
            return await _integrationManager.Post<int, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.SendNotificationToUser, surveyCode);
        }
        #endregion

        #region EmployeeSurvey
        /// <summary>
        /// employeeCode may be null and is still added to the query dictionary; how a null entry is
        /// sent is left to the manager. The search body and this employee filter share the bare
        /// EmployeeSurvey route.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SurveyModel>>> GetEmployeeSurveys(int? employeeCode, QuickSearchModel quickSearch)
        {
            Dictionary<string, object> query = new Dictionary<string, object> { { "employeeCode", employeeCode } };
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SurveyModel>>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.EmployeeSurvey, quickSearch, query);
        }

        /// <summary>
        /// Posts the whole list of answers as one body, with employeeCode in the query, so a single
        /// call submits every answer in the list for that employee.
        /// </summary>
        public async Task<WebApiResponse<int>> AddSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerModel> model, int employeeCode)
        {
            Dictionary<string, object> query = new Dictionary<string, object> { { "employeeCode", employeeCode } };
            return await _integrationManager.Post<List<EmployeeSurveyQuestionAnswerModel>, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.AddSurveyEmployeeAnswer, model , query);
        }

        /// <summary>
        /// Unlike the add call, employeeCode is passed in the argument position the other Put calls
        /// use for a record id, and no query dictionary is built.
        /// </summary>
        public async Task<WebApiResponse<int>> EditSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerModel> model, int employeeCode)
        {
            return await _integrationManager.Put<List<EmployeeSurveyQuestionAnswerModel>, int>
                              (CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebApi),
                               ApiEndPoints.EditSurveyEmployeeAnswer, model, employeeCode);
        }
        #endregion
    }
}
