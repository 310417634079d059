using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeSearchModel
    {
        public int? EmpCode { get; set; }
        public int? SchFingerArea { get; set; }
        public string SrchDepartmentCode { get; set; }
        public string SrchDivisionCode { get; set; }
        public int SrchFingerAreaStatus { get; set; } //#lit
        public int? SrchLocationCode { get; set; } //#guess
        public List<string> SrchSectionCodeLst { get; set; } //#guess?collection
    }
}
