/*
 * Ties a user to one employee by their codes, with its own key; IsExcluded marks that employee as
 * left out.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class UserEmployeeOrganizationModel : IAuditModel
    {
        public int UserEmployeeOrgCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsExcluded { get; set; }
    }
}
