using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>The contract renewal part of a master request: the contract type and the new period's dates.</summary>
    public class RenewContractRequestModel
    {
        public int ContractCode { get; set; }
        public DateTime? ContractFromDate { get; set; }
        public DateTime? ContractToDate { get; set; }
    }
}
