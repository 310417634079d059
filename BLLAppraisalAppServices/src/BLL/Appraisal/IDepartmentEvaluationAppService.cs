/*
 * Declares the department evaluation calls: read by id, save, a read by a search object, and two
 * category reads by department, evaluation type and language that resemble the category reads of
 * the evaluation type service, with a department code in front.
 */
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on DepartmentEvaluationAppService.
    /// </summary>
    public interface IDepartmentEvaluationAppService
    {
        DepartmentEvaluationModel GetById(int id);
        int Save(DepartmentEvaluationModel model);
        DepartmentEvaluationModel GetDepartmentEvaluationType(DepartmentEvaluationSearch search);
        /// <summary>
        /// isCalculated has no default here, so every caller passes it, even if only as null; the
        /// null default of categoryTypeCode is compiled into each calling site.
        /// </summary>
        IList<EvaluationTypeCategoryModel> GetDepartmentEvaluationTypeCategories(string departmentCode, int evaluationTypeCode, Languages languageId, bool? isCalculated, int? categoryTypeCode = null);
        IList<EvaluationTypeCategoryModel> GetDepartmentEvaluationTypePresidentsCategories(string departmentCode, int evaluationTypeCode, Languages languageId);
    }
}
