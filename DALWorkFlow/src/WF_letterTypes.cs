/*
 * Letter type look-up; the key is the lower-case letterTypeCode, and C# queries must use that
 * exact casing.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_letterTypes
    {
        public int letterTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
