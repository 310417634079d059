using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class UserEmployeeOrganizationModel : IAuditModel
    {
        public int UserEmployeeOrgCode { get; set; }
    }
}
