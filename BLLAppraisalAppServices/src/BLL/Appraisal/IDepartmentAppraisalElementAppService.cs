/*
 * Declares the calls for appraisal elements by department: a read in one language driven by a
 * DepartmentAppraisalElementModel search, a positions read that returns
 * EmployeeEvaluationItemModel rows, and a save, a log read and a validation that take that same
 * model type.
 */
using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;
using Models.Base;
using System;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on DepartmentAppraisalElementAppService.
    /// </summary>
    public interface IDepartmentAppraisalElementAppService
    {
        IList<DepartmentAppraisalElementDetailModel> GetDepartmentAppraisalElements(Languages languageId, DepartmentAppraisalElementModel search);
        IList<EmployeeEvaluationItemModel> GetPositionsAppraisalElements(Languages languageId, PositionsAppraisalElementSrch search);
        int SaveDepartmentAppraisalElements(DepartmentAppraisalElementModel model);
        DepartmentAppraisalElementModel GetDepartmentAppraisalElementsForLog(DepartmentAppraisalElementModel search);
        /// <summary>
        /// Takes the same model type as SaveDepartmentAppraisalElements and, like it, returns an
        /// int.
        /// </summary>
        int ValidateDepartmentAppraisalElements(DepartmentAppraisalElementModel model);
    }
}
