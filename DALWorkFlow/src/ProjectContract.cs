/*
 * Pairs a contract code with a project contract code, one row each.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ProjectContract
    {
        public int ContractCode { get; set; }
        public int ProjectContractCode { get; set; }
    }
}
