/*
 * Holds a section: its string code with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Section
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string SectionCode { get; set; }
    }
}
