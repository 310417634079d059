/*
 * Declares the asynchronous calls the appraisal area uses to read and change its setup data:
 * calculation methods, categories, element groups, elements and the categories, sections, levels,
 * positions and employees they apply to, attendance points, curves and curve levels, department
 * elements and evaluations, department links and promotion statuses. Every member returns a Task
 * of WebApiResponse, so callers await the call and then read the wrapped payload. Categories,
 * element groups, elements, attendance point setups, curves, curve levels and promotion statuses
 * share one shape: a paged search, a read by key, an add, an edit by model plus key, and a remove
 * that yields a bool.
 */
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
using System.Collections.Generic;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Appraisal.IServices
{
    /// <summary>
    /// Keys for single-record reads, edits and removes are typed as object, so the compiler places
    /// no rule on what type a caller passes as a key.
    /// </summary>
    public interface IApiAppraisalService
    {
        // CalculationMethod
        #region [ Calculation Method ]
        Task<WebApiResponse<List<CalculationMethodModel>>> GetCalculationMethods();
        /// <summary>
        /// Returns LookupModel entries rather than a dedicated model, the same type GetElementTypes
        /// returns, so both lists come back in one shape.
        /// </summary>
        Task<WebApiResponse<List<LookupModel>>> GetEmployeeEvaluationStatus();
        #region [ element type ]
        Task<WebApiResponse<List<LookupModel>>> GetElementTypes();

        #endregion [ element type ]

        #region [ AppraisalCategory ]
        Task<WebApiResponse<List<CategoryTypeModel>>> GetCategoryTypes();
        /// <summary>
        /// Takes a QuickSearchModel and returns a PagingResult rather than a plain list; the
        /// element group, element, attendance point, curve, curve level and promotion status
        /// searches use the same pairing.
        /// </summary>
        Task<WebApiResponse<PagingResult<AppraisalCategoryModel>>> GetAppraisalCategoriesSearch(QuickSearchModel search);
        Task<WebApiResponse<AppraisalCategoryModel>> GetAppraisalCategory(object key);
        Task<WebApiResponse<AppraisalCategoryModel>> AddAppraisalCategory(AppraisalCategoryModel model);
        /// <summary>
        /// The key is passed apart from the model, so the caller names the record to change
        /// separately from the values it sends.
        /// </summary>
        Task<WebApiResponse<AppraisalCategoryModel>> EditAppraisalCategory(AppraisalCategoryModel model, object key);
        /// <summary>
        /// The payload is a bool inside the response wrapper, so a caller has both the wrapper and
        /// this flag to read.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveAppraisalCategory(object key);
        /// <summary>
        /// Unlike GetCategoryTypes, this takes an appraisal category code, and it still returns a
        /// list rather than a single item.
        /// </summary>
        Task<WebApiResponse<List<CategoryTypeModel>>> GetCategoryType(int appraisalCategoryCode);
        Task<WebApiResponse<List<AppraisalCategoryModel>>> GetAppraisalCategoriesForManagers();
        /// <summary>
        /// isCalculated is nullable, so a caller may pass true, false or no value at all.
        /// </summary>
        Task<WebApiResponse<List<AppraisalCategoryModel>>> GetAppraisalCategories(bool? isCalculated);
        #endregion [ AppraisalCategory ]

        #region [ AppraisalElementGroup ]
        Task<WebApiResponse<PagingResult<AppraisalElementGroupModel>>> GetAppraisalElementGroupsSearch(QuickSearchModel search);
        Task<WebApiResponse<AppraisalElementGroupModel>> GetAppraisalElementGroup(object key);
        Task<WebApiResponse<AppraisalElementGroupModel>> AddAppraisalElementGroup(AppraisalElementGroupModel model);
        Task<WebApiResponse<AppraisalElementGroupModel>> EditAppraisalElementGroup(AppraisalElementGroupModel model, object key);
        Task<WebApiResponse<bool>> RemoveAppraisalElementGroup(object key);
        Task<WebApiResponse<List<AppraisalElementGroupModel>>> GetAllAppraisalElementGroup();

        #endregion [ AppraisalElementGroup ]

        #region [ Appraisal elements ]

        Task<WebApiResponse<PagingResult<AppraisalElementModel>>> GetAppraisalElementesSearch(QuickSearchModel search);
        Task<WebApiResponse<AppraisalElementModel>> GetAppraisalElement(object key);
        Task<WebApiResponse<AppraisalElementModel>> AddAppraisalElement(AppraisalElementModel model);
        Task<WebApiResponse<AppraisalElementModel>> EditAppraisalElement(AppraisalElementModel model, object key);
        Task<WebApiResponse<bool>> RemoveAppraisalElement(object key);
        Task<WebApiResponse<List<AppraisalElementModel>>> GetAllAppraisalElement();
        #endregion [ Appraisal elements ]

        #region [ CategoriesFollowing ]
        /// <summary>
        /// appraisalElementCode may be null, while isElementForManager is a plain bool that every
        /// call must supply.
        /// </summary>
        Task<WebApiResponse<List<AppraisalElementCategoryModel>>> GetAppraisalElementCategories(int? appraisalElementCode, bool isElementForManager);
        #endregion [ CategoriesFollowing ]

        #region [ SectionsFollowing ]
        /// <summary>
        /// Sections are passed as one string rather than a collection, as are the sections and
        /// positions arguments of the position and employee lookups below.
        /// </summary>
        Task<WebApiResponse<List<AppraisalElementSectionModel>>> GetAppraisalElementSections(int? appraisalElementCode, string userSections);

        #endregion [ SectionsFollowing ]

        #region [ LevelsFollowing ]
        Task<WebApiResponse<List<AppraisalElementLevelModel>>> GetAppraisalElementLevels(int? appraisalElementCode);
        #endregion [ LevelsFollowing ]

        #region [ PositionsFollowing ]
        Task<WebApiResponse<List<AppraisalElementPositionModel>>> GetAppraisalElementPositions(int? appraisalElementCode, string sections);

        #endregion [ PositionsFollowing ]

        #region [ EmployeesFollowing ]
        /// <summary>
        /// Takes both positions and sections, the two values the previous two lookups take one at a
        /// time.
        /// </summary>
        Task<WebApiResponse<List<AppraisalElementEmployeeModel>>> GetAppraisalElementEmployees(int? appraisalElementCode, string positions, string sections);

        #endregion [ EmployeesFollowing ]
        #endregion [ Calculation Method ]

        #region [ AttendancePointSetup ]
        /// <summary>
        /// This search sits outside the Calculation Method region, which wraps everything from
        /// calculation methods through the employees-following lookup.
        /// </summary>
        Task<WebApiResponse<PagingResult<AttendancePointSetupModel>>> GetAttendancePointSetupSearch(QuickSearchModel search);
        Task<WebApiResponse<AttendancePointSetupModel>> GetAttendancePointSetup(object key);
        Task<WebApiResponse<AttendancePointSetupModel>> AddAttendancePointSetup(AttendancePointSetupModel model);
        Task<WebApiResponse<AttendancePointSetupModel>> EditAttendancePointSetup(AttendancePointSetupModel model, object key);
        Task<WebApiResponse<bool>> RemoveAttendancePointSetup(object key);
        /// <summary>
        /// Takes no arguments and returns penalty models, not setup models.
        /// </summary>
        Task<WebApiResponse<List<AttendancePointPenaltyModel>>> GetPointPenalties();
        #endregion [ AttendancePointSetup ]

        #region [ Curves ]
        Task<WebApiResponse<PagingResult<CurveModel>>> GetCurvesSearch(QuickSearchModel search);
        Task<WebApiResponse<CurveModel>> GetCurve(object key);
        Task<WebApiResponse<CurveModel>> AddCurve(CurveModel model);
        Task<WebApiResponse<CurveModel>> EditCurve(CurveModel model, object key);
        Task<WebApiResponse<bool>> RemoveCurve(object key);
        Task<WebApiResponse<List<CurveModel>>> GetAllCurve();
        /// <summary>
        /// GetCurveByLevelCode goes from a level code to curves, and GetCurvedlevels goes from a
        /// curve code to levels, covering both directions of the curve–level link.
        /// </summary>
        Task<WebApiResponse<List<CurveModel>>> GetCurveByLevelCode(int levelCode);
        Task<WebApiResponse<List<AppraisallevelModel>>> GetCurvedlevels(int curveCode);
        #endregion [ Curves ]

        #region EmployeeLevels

        /// <summary>
        /// Curve levels use AppraisallevelModel, the same type GetCurvedlevels returns.
        /// </summary>
        Task<WebApiResponse<PagingResult<AppraisallevelModel>>> GetCurveLevelesSearch(QuickSearchModel search);
        Task<WebApiResponse<List<AppraisallevelModel>>> GetCurveLeveles();
        Task<WebApiResponse<AppraisallevelModel>> GetCurveLevel(object key);
        Task<WebApiResponse<AppraisallevelModel>> AddCurveLevel(AppraisallevelModel model);
        Task<WebApiResponse<AppraisallevelModel>> EditCurveLevel(AppraisallevelModel model, object key);
        Task<WebApiResponse<bool>> RemoveCurveLevel(object key);
        #endregion [EmployeeLevels]
        #region [ DepartmentAppraisalElements ]
        /// <summary>
        /// Unlike the other searches, this takes a DepartmentAppraisalElementModel as its input and
        /// pages detail models, while the save below takes and returns that same model.
        /// </summary>
        Task<WebApiResponse<PagingResult<DepartmentAppraisalElementDetailModel>>> GetDepartmentAppraisalElements(DepartmentAppraisalElementModel search);
        Task<WebApiResponse<DepartmentAppraisalElementModel>> SaveDepartmentAppraisalElements(DepartmentAppraisalElementModel model);
        Task<WebApiResponse<List<EmployeeEvaluationItemModel>>> GetPositionsAppraisalElements(PositionsAppraisalElementSrch search);
        #endregion [ DepartmentAppraisalElements ]
        #region [ DepartmentEvaluation ]
        /// <summary>
        /// This group offers search, read, add and edit but no remove.
        /// </summary>
        Task<WebApiResponse<PagingResult<DepartmentEvaluationModel>>> GetDepartmentEvaluationType(DepartmentEvaluationSearch search);
        Task<WebApiResponse<DepartmentEvaluationModel>> GetDepartmentEvaluation(object key);
        Task<WebApiResponse<DepartmentEvaluationModel>> AddDepartmentEvaluation(DepartmentEvaluationModel model);
        Task<WebApiResponse<DepartmentEvaluationModel>> EditDepartmentEvaluation(DepartmentEvaluationModel model, object key);
        #endregion [ DepartmentEvaluation ]
        #region [ DepartmentRelationship ]
        /// <summary>
        /// locationCode is a byte, so it holds 0 to 255, while the section and department codes are
        /// strings.
        /// </summary>
        Task<WebApiResponse<List<SectionRelationshipModel>>> GetByDepartment(byte locationCode, string sectionCode, string departmentCode, string relatedDepartmentCode);
        Task<WebApiResponse<DepartmentRelationshipModel>> SaveDepartmentRelationship(DepartmentRelationshipModel model);
        /// <summary>
        /// Returns plain strings rather than models.
        /// </summary>
        Task<WebApiResponse<List<string>>> GetRelatedDepartmentLst(string departmentCode);
        #endregion [ DepartmentRelationship ]
        #region [ EvaluationTypeCategory ]
        /// <summary>
        /// All three filters are nullable, so any of them may be left unset.
        /// </summary>
        Task<WebApiResponse<List<EvaluationTypeCategoryModel>>> GetEvaluationTypeCategories(int? evaluationTypeCode, bool? isCalculated, int? categoryTypeCode);
        #endregion [ EvaluationTypeCategory ]

        #region [Promotion Status]
        Task<WebApiResponse<PagingResult<PromotionStatusModel>>> GetPromotionStatusesSearch(QuickSearchModel search);
        Task<WebApiResponse<PromotionStatusModel>> GetPromotionStatus(object key);
        Task<WebApiResponse<PromotionStatusModel>> AddPromotionStatus(PromotionStatusModel model);
        Task<WebApiResponse<PromotionStatusModel>> EditPromotionStatus(PromotionStatusModel model, object key);

        Task<WebApiResponse<bool>> RemovePromotionStatus(object key);
        Task<WebApiResponse<List<PromotionStatusModel>>> GetAllPromotionStatus();

        #endregion [Promotion Status]
    }
}
