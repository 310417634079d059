/*
 * Declares calls that save a list of employee evaluations, delete one by a nullable code, read its
 * items, update the evaluations of a type and period through a connection string from the caller,
 * and search evaluations in a language.
 */
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on UpdateEvaluationDataService.
    /// </summary>
    public interface IUpdateEvaluationDataService
    {
        int Save(List<EmployeeEvaluationModel> model);
        int DeleteEvaluation(int? EmployeeEvaluationCode);
        /// <summary>
        /// Takes a single evaluation code, unlike the item read in the evaluation item service,
        /// which takes a list of category codes and an employee code.
        /// </summary>
        List<EmployeeEvaluationItemModel> GetEmployeeEvaluationItem(int EmployeeEvaluationCode);
        bool UpdateEmployeeEvaluation(string ConnectionString, int evaluationTypeCode, int evaluationPeriodCode);
        List<EmployeeEvaluationModel> GetUpdateEvaluationData(PositionsAppraisalElementSrch srch, Languages languageId);
    }
}
