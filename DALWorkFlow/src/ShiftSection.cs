/*
 * Assigns a shift code to a section by its string code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ShiftSection
    {
        public string SectionCode { get; set; }
        public int ShiftCode { get; set; }
    }
}
