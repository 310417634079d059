/*
 * Declares the asynchronous contract for survey types, survey categories, surveys, and the
 * questions and answers of employees. Every member returns a Task of WebApiResponse<T>. Records
 * are addressed by an int id. Add, Edit and Delete report an int, not the saved model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Base;
using Models.Survey;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Survey;

public interface IApiSurveyService
{
    #region SurveyType
    Task<WebApiResponse<List<SurveyTypeModel>>> GetSurveyTypes();
    /// <summary>
    /// Returns the same model type as GetSurveyTypes; only the name sets the two apart.
    /// </summary>
    Task<WebApiResponse<List<SurveyTypeModel>>> GetSurveyTypesWithoutCategories();
    Task<WebApiResponse<PagingResult<SurveyTypeModel>>> GetSurveyTypesSearch(QuickSearchModel quickSearch);
    Task<WebApiResponse<SurveyTypeModel>> GetSurveyTypeById(int id);
    Task<WebApiResponse<int>> AddSurveyType(SurveyTypeModel model);
    Task<WebApiResponse<int>> EditSurveyType(SurveyTypeModel model, int id);
    Task<WebApiResponse<int>> DeleteSurveyType(int id);
    #endregion
    #region SurveyCategory
    Task<WebApiResponse<List<SurveyCategoryModel>>> GetSurveyCategories();
    Task<WebApiResponse<PagingResult<SurveyCategoryModel>>> GetSurveyCategriesSearch(QuickSearchModel quickSearch);
    Task<WebApiResponse<SurveyCategoryModel>> GetSurveyCategoryById(int id);
    Task<WebApiResponse<int>> AddSurveyCategory(SurveyCategoryModel model);
    Task<WebApiResponse<int>> EditSurveyCategory(SurveyCategoryModel model, int id);
    Task<WebApiResponse<int>> DeleteSurveyCategory(int id);
    #endregion
    #region Survey
    Task<WebApiResponse<List<SurveyModel>>> GetSurveys();
    Task<WebApiResponse<PagingResult<SurveyModel>>> GetSurveysSearch(QuickSearchModel quickSearch);
    Task<WebApiResponse<SurveyModel>> GetSurveyById(int id);
    Task<WebApiResponse<int>> AddSurvey(SurveyModel model);
    Task<WebApiResponse<int>> EditSurvey(SurveyModel model, int id);
    Task<WebApiResponse<int>> DeleteSurvey(int id);
    /// <summary>
    /// Question search combines the quick-search model with a required survey code.
    /// </summary>
    Task<WebApiResponse<PagingResult<SurveyQuestionModel>>> GetSurveyQuestionSearch(QuickSearchModel quickSearch, int surveyCode);
    /// <summary>
    /// Takes only the survey code; the payload is an int.
    /// </summary>
    Task<WebApiResponse<int>> SendNotificationToUser(int surveyCode);
    Task<WebApiResponse<List<SurveyEmployeeQuestionCustomDto>>> GetSurveyQuestionList(int surveyCode, int employeeCode);
    /// <summary>
    /// Answers go as one list, with the employee code passed apart from them; the edit call below
    /// takes the same pair.
    /// </summary>
    Task<WebApiResponse<int>> AddSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerModel> model, int employeeCode);
    Task<WebApiResponse<int>> EditSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerModel> model, int employeeCode);
    /// <summary>
    /// The employee code is nullable and comes before the search model.
    /// </summary>
    Task<WebApiResponse<PagingResult<SurveyModel>>> GetEmployeeSurveys(int? employeeCode,QuickSearchModel quickSearch);
    #endregion
}
