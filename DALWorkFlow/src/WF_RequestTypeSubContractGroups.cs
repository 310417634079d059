/*
 * One sub-contract group row for a request type, joined to WF_RequestType through RequestTypeId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestTypeSubContractGroups
    {
        public int RequestTypeSubContractGroupsId { get; set; }
        public int RequestTypeId { get; set; }
    }
}
