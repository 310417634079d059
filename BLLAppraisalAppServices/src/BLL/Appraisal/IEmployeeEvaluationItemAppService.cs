/*
 * Declares the calls on the items, comments, courses and promotion status of employee evaluations,
 * most of them keyed on a list of employee evaluation category codes, the employee searched for
 * and the evaluator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Appraisal;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EmployeeEvaluationItemAppService.
    /// </summary>
    public interface IEmployeeEvaluationItemAppService
    {
        EmployeeEvaluationItemModel GetById(int id);
        int Save(EmployeeEvaluationItemModel model);
        int UpdateComment(EvaluationItemCommentModel model);
        int SaveComment(EvaluationItemCommentModel model);
        int SavePromotionStatus(EvaluationItemPromotionStatusModel model);
        /// <summary>
        /// The course codes come as a separate list beside the model, not inside it.
        /// </summary>
        int SaveCourse(EvaluationItemCourseModel model, List<int> courseList);
        /// <summary>
        /// srchEmployeeId is nullable here but not in GetEmployeeShowCommentLst, and only this read
        /// takes a department code and a language.
        /// </summary>
        List<EvaluationItemCommentModel> GetEmployeeEvaluationCommentLst(List<int> employeeEvaluationCategoryCodes, int? srchEmployeeId, string departmentCode, Languages languageId);
        List<EvaluationItemCommentModel> GetEmployeeShowCommentLst(List<int> employeeEvaluationCategoryCodes, int srchEmployeeId);
        EvaluationItemCommentModel GetEmployeeEvaluationComment(List<int> employeeEvaluationCategoryCode, int srchEmployeeId, int evaluatedByEmpCode);
        EvaluationItemCommentModel GetEvaluationCommentByCode(int evaluationItemCommentCode);
        List<int> GetEmployeeEvaluationCourses(List<int> employeeEvaluationCategoryCode, int srchEmployeeId, int evaluatedByEmpCode);
        /// <summary>
        /// Returns a nullable int, so callers must handle null as well as a status code.
        /// </summary>
        int? GetEmployeeEvaluationPromotionStatus(List<int> employeeEvaluationCategoryCode, int srchEmployeeId, int evaluatedByEmpCode);
        List<EmployeeEvaluationItemModel> GetEmployeeEvaluationItem(List<int> employeeEvaluationCategoryCode, int employeeCode);
        /// <summary>
        /// Takes the same parameters, in the same order, as the list overload of
        /// GetEmployeeIdzEvaluatedByCurrentEmployee in the employee evaluation service; the next
        /// check adds the employee id, as CheckIsEvaluatedBeforByCurrentEmployee does.
        /// </summary>
        List<int> GetEmployeeIdzWhoEvaluatedYou(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode);
        bool CheckEmployeeEvaluatedCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode, int employeeId);
    }
}
