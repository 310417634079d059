using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class UserEmployeeOrganizationModel
    {
        public int UserEmployeeOrgCode { get; set; }
    }
}
