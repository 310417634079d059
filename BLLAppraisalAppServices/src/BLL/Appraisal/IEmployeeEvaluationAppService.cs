/*
 * Declares the employee evaluation calls: reads by id or by a list of ids, lookups of departments,
 * sections and employees by evaluation type and period, checks of who evaluated whom within
 * categories, a status list with nullable filters, and updates. Most members take
 * evaluationTypeCode and evaluationPeriodCode as plain ints, but their positions vary from member
 * to member, so the compiler catches no swapped arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Common;
using Models.Appraisal;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EmployeeEvaluationAppService.
    /// </summary>
    public interface IEmployeeEvaluationAppService
    {
        /// <summary>
        /// Takes nullable ids, unlike the List&lt;int&gt; parameters elsewhere in this interface.
        /// </summary>
        List<EmployeeEvaluationModel> GetByIdz(List<int?> idz);
        EmployeeEvaluationModel GetById(int id);
        List<string> GetDepartmentIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode);
        List<int> GetWhoEvaluateEmployee(int evaluationTypeCode, int evaluationPeriodCode, int employeeCode);
        /// <summary>
        /// Two overloads share this name: this one takes type and period only, and the one further
        /// down adds a list of appraisal category codes.
        /// </summary>
        List<int> GetEmployeeIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode);
        List<EmployeeEvaluationCategoryModel> GetEvaluationCategoryList(int evaluationTypeCode, int evaluationPeriodCode, string departmentCode, string SectionCode, List<int> empPositionList);
        /// <summary>
        /// divisionCode defaults to an empty string; as with any C# optional parameter, the default
        /// is written into each caller when it is compiled, so a change to it needs the callers
        /// rebuilt.
        /// </summary>
        List<EmployeeEvaluationModel> GetEmployeeEvaluationList(int evaluationTypeCode, int evaluationPeriodCode, string departmentCode, string SectionCode, List<int> empPositionList, string divisionCode = "");
        List<int> GetEmployeeIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, List<int> appraisalCategoryCodes);
        /// <summary>
        /// Here the period code comes last, after the current employee and the category, whereas
        /// GetEmployeeIdzByEvaluationType takes it second; the next line is the same call over a
        /// list of categories.
        /// </summary>
        List<int> GetEmployeeIdzEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, int appraisalCategoryCode, int evaluationPeriodCode);
        List<int> GetEmployeeIdzEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode);
        List<int> GetEmployeeIdzNotEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode);
        int GetEmployeeEvaluationCode(int evaluationTypeCode, int evaluationPeriodCode, int employeeCode);
        string GetDepartmentByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int employeeCOde);
        string GetSectionByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int employeeCOde);
        List<int> GetEmployeeIdzEvaluated(int evaluationTypeCode, int currentEmployeeCode, int appraisalCategoryCode, int evaluationPeriodCode);
        List<int> GetEmployeeIdzEvaluated(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode);
        /// <summary>
        /// Takes the same first four arguments as the list overload of
        /// GetEmployeeIdzEvaluatedByCurrentEmployee, plus the id of the employee being checked.
        /// </summary>
        bool CheckIsEvaluatedBeforByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode, int employeeId);
        int GetEmployeeEvaluationCountForSameDepartment(int evaluationTypeCode, int evaluationPeriodCode, List<string> departmentCodeLst);
        bool IsEvaluationTypeUsed(int evaluationTypeCode);
        bool IsEvaluationPeriodUsed(int evaluationPeriodCode);
        List<int> GetemployeeEvaluationCategory(PositionsAppraisalElementSrch srch);
        List<int> GetAllemployeeEvaluationCategories(PositionsAppraisalElementSrch srch);
        List<int> GetEmployeeEvaluationCategoryList(int evaluationTypeCode, int evaluationPeriodCode, int employeeId, List<int> appraisalCategoryCodes);
        EmployeeEvaluationModel GetEmployeeEvaluation(PositionsAppraisalElementSrch srch);
        /// <summary>
        /// blockEvaluateStatus, evaluateStatus and locationCode are nullable, so callers may pass
        /// null for them; departmentCodes is a single string, while employee codes come as a list.
        /// </summary>
        IList<EmployeeEvaluationModel> GetEmployeeEvaluationStatusLst(bool isPending, int evaluationTypeCode, Languages languageId, int evaluationPeriodCode, string departmentCodes, List<int> employeeCodes, int? blockEvaluateStatus, int?evaluateStatus, byte?locationCode);
        int UpdateEmployeeEvaluationStatus(EmployeeEvaluationModel model, bool calcByWeightElement);
        List<EmployeeEvaluationCategoryModel> GetemployeeEvaluationCategory(int employeeEvaluationCode, Languages languageId, int employeeCode);
        bool EmployeeIsHaveEvaluation(List<int> lstEmployeeEvaluation);
        /// <summary>
        /// The only member of this interface that returns nothing, so callers get no count back.
        /// </summary>
        void UpdateEmployeeEvaluationCategory(List<EmployeeEvaluationCategoryModel> entityModelList);
    }
}
