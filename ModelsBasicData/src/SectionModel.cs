/*
 * Plain data holder for a section: two names, its own code, department and division codes, and a
 * nullable ManagerCode.
 */
using System;
using System.Collections.Generic;

namespace Models.BasicData
{
    public class SectionModel
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public int? ManagerCode { get; set; }
    }
}
