/*
 * Declares the calls for evaluation types and their periods, categories, category elements and the
 * employees allowed to evaluate: reads by id, code list, year, language and status, paged
 * searches, saves, removes, a copy into a year and a minimum count. Several names are overloaded
 * and several parameters default to null or false, so the arguments a call passes decide which
 * member it binds to.
 */
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EvaluationTypeAppService.
    /// </summary>
    public interface IEvaluationTypeAppService
    {
        EvaluationTypeModel GetById(int id);
        /// <summary>
        /// periodStatus is a required int, while evaluationTypeCode is nullable, so a caller may
        /// pass null for the type.
        /// </summary>
        IList<EvaluationPeriodModel> GetFinishedEvaluationPeriod(int? evaluationTypeCode, int periodStatus, Languages languageid);
        IList<EvaluationPeriodModel> GetCurrentEvaluationPeriod(int? evaluationTypeCode, Languages languageid);
        /// <summary>
        /// A call with a nullable type code and a language binds here; a call with only the
        /// language binds to the next overload.
        /// </summary>
        IList<EvaluationPeriodModel> GetOpenEvaluationPeriod(int? evaluationTypeCode, Languages languageid);
        IList<EvaluationPeriodModel> GetOpenEvaluationPeriod(Languages languageid);
        /// <summary>
        /// Two overloads share this name: this one takes a search and a paging request and returns
        /// a PagingResult, and the other returns a plain list with evaluationYear defaulting to
        /// null.
        /// </summary>
        PagingResult<EvaluationPeriodModel> GetEvaluationPeriod(QuickSearchModel search, int? evaluationTypeCode, Languages languageid, int? evaluationYear, PagingRequest pagingRequest);
        IList<EvaluationPeriodModel> GetEvaluationPeriod(int? evaluationTypeCode, Languages languageid, int? evaluationYear = null);
        EvaluationPeriodModel GetEvaluationPeriodById(int evaluationPeriodCode);
        EvaluationPeriodModel GetEvaluationPeriodByTypeCode(int evaluationTypeCode);
        int SaveEvaluationPeriod(EvaluationPeriodModel model);
        int RemoveEvaluationPeriod(int evaluationPeriodCode);
        int EvaluationTypePeriodCount(int evaluationPeriodCode);
        List<int> GetSepecificEvaluationTypeIdz(string departmentCode, int year);
        /// <summary>
        /// Takes a connection string from the caller, unlike GetSepecificEvaluationTypeIdz above,
        /// which takes the same department and year without one.
        /// </summary>
        List<int> GetEvaluationTypNotSpecificEmployees(string departmentCode, int year, string connection);
        PagingResult<EvaluationTypeModel> GetAll(QuickSearchModel search, int? evaluationTypeYear, PagingRequest pagingRequest);
        IList<EvaluationTypeModel> GetEvaluationTypeByIdz(List<int> evaluationIdz);
        IList<EvaluationTypeModel> GetEvaluationTypeWithYear();
        IList<EvaluationTypeModel> GetEvaluationTypes();
        IList<EvaluationTypeModel> GetOpenedEvaluationType();
        IList<EvaluationTypeModel> GetEvaluationTypeHaveAttendance();
        IList<EvaluationTypeModel> GetEvaluationPeriodFinished();
        IList<EvaluationTypeModel> GetEvaluationTypesForEvaluatedEmployee(int employeeCode);
        IList<EvaluationTypeModel> GetEvaluationTypesByEmployeeCode(int employeeCode);
        int Save(EvaluationTypeModel model);
        int Remove(int id);
        EvaluationTypeModel GetEntityLog(int id);
        IList<int> GetEvaluationTypeEmployees(int? evaluationTypeCode);
        /// <summary>
        /// A one-argument call can only bind here, because the overload further down requires a
        /// Languages value; that overload lets isCalculated and categoryTypeCode default to null.
        /// </summary>
        IList<EvaluationTypeCategoryModel> GetEvaluationTypeCategories(int? evaluationTypeCode);
        IList<EvaluationTypeCategoryElementModel> GetEvaluationTypeCategoryElements(int evaluationTypeCode, int appraisalCategoryCode);
        List<int> GetEvaluationTypeCategoryElementCodes(int evaluationTypeCode, List<int> appraisalCategoryCodes);
        int SaveEvaluationTypeCategoryElement(List<EvaluationTypeCategoryElementModel> list);
        IList<EvaluationTypeCategoryModel> GetEvaluationTypeCategories(int? evaluationTypeCode, Languages languageId, bool? isCalculated = null, int? categoryTypeCode = null);
        IList<EvaluationTypeCategoryModel> GetCategoryByEvaluationType(int evaluationTypeCode, Languages languageId, int? categoryTypeCode, int employeeCode);
        IList<EvaluationTypeCategoryModel> GetEvaluationTypePresidentCategories(int? evaluationTypeCode, Languages languageId);
        /// <summary>
        /// isSupervisor has no default here, while GetEmployeeAllowedEvaluate defaults it to false.
        /// </summary>
        bool EmployeeIsAllowedEvaluate(int evaluationTypeCode, List<int> appraisalCategoryCodes, int employeeCode, bool isSupervisor);
        IList<EvaluationTypeAllowedEvaluateModel> GetEmployeeAllowedEvaluate(int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor = false);
        IList<EvaluationTypeAllowedEvaluateModel> GetEmployeeAllowedEvaluateAndSupervisor(int evaluationTypeCode, int appraisalCategoryCode);
        List<EvaluationRepeatDatesModel> GetEvaluationRepeatDates(int evaluationTypeCode, int dateType);
        int SaveEmployeeAllowedEvaluate(List<EvaluationTypeAllowedEvaluateModel> lstEmployeeAllowedEvaluate);
        /// <summary>
        /// This read and RemoveAllowedEmployeeEvaluation take the same four values in the same
        /// order: employee, type, category and supervisor flag.
        /// </summary>
        EvaluationTypeAllowedEvaluateModel GetEvaluationTypeAllowedEvaluate(int employeeCode, int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor);
        int RemoveAllowedEmployeeEvaluation(int employeeCode, int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor);
        int GetMinOptional(int evaluationTypeCode);
        /// <summary>
        /// The id, year and user code are all plain ints, so each call must keep this order.
        /// </summary>
        int CopyEvaluationType(int id, int year, int userCode);
    }
}
