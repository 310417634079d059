/*
 * Lookup of part shifts by PartShiftCode, with Arabic_Name and Name text.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PartShift
    {
        public int PartShiftCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
