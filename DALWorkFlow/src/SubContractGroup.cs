/*
 * Holds only a sub contract group's integer code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class SubContractGroup
    {
        public int SubContractGroupCode { get; set; }
    }
}
