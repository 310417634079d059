/*
 * Declares reads and a save for the relationship between two departments, each given by a string
 * code.
 */
using Models.Appraisal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on DepartmentRelationshipAppService.
    /// </summary>
    public interface IDepartmentRelationshipAppService
    {
        DepartmentRelationshipModel GetByDepartment(string departmentCode, string relatedDepartmentCode);
        int Save(DepartmentRelationshipModel model);
        List<string> GetRelatedDepartmentLst(string departmentCode);
        /// <summary>
        /// All three parameters are strings, so swapped department, related department and section
        /// codes still compile; keep this order.
        /// </summary>
        List<string> GetRelatedSectionByDepartment(string departmentCode, string relatedDepartmentCode, string sectionCode);
    }
}
