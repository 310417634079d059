using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeSearch
    {
        public string SrchDepartmentCode { get; set; }
        public string SrchSectionCode { get; set; }
        public string SrchDivisionCode { get; set; }
        public List<string> SectionCode { get; set; }
        public List<int> UserEmployees { get; set; }
    }
}
