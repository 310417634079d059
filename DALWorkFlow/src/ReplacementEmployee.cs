/*
 * Holds a replacement employee row: its code, an optional employee code and a replacement section
 * code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ReplacementEmployee
    {
        public Nullable<int> EmployeeCode { get; set; }
        public int ReplacementEmployeeCode { get; set; }
        public string ReplacementSectionCode { get; set; }
    }
}
