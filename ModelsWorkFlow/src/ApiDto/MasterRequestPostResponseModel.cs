/*
 * Returns the code of a posted master request, which may be null, together with the list of
 * employees in lstMailAddresses.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class MasterRequestPostResponseModel
    {
        public int? MasterRequestCode { get; set; }
        public List<Models.Personal.EmployeeModel> lstMailAddresses { get; set; }
    }
}
