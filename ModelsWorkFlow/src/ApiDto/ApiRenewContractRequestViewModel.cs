/*
 * What a renew contract request is posted with: the employee, notes, attached files, and the
 * contract from and to dates, both of which may be left empty.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiRenewContractRequestViewModel
    {
        public int EmployeeCode { get; set; }
        public string Notes { get; set; }
        public List<ApiMasterRequestsFileModel> RequestsFiles { get; set; }
        public DateTime? ContractFromDate { get; set; }
        public DateTime? ContractToDate { get; set; }
    }
}
