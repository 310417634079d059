/*
 * Pairs a list of employees whose contracts are to be renewed with a single contract code for the
 * whole list.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class RenewContractRequestViewModel
    {
        public List<ApiRenewContractRequestViewModel> EmployeesRenewContract { get; set; }
        public int ContractCode { get; set; }
    }
}
