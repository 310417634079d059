/*
 * Employee search filters by code, finger area, department, division, section, location and a
 * section list; SrchFingerAreaStatus alone is non-nullable, so it is 0 when unset.
 */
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
        public string SrchSectionCode { get; set; }
        public int SrchFingerAreaStatus { get; set; }
        public int? SrchLocationCode { get; set; }
        public List<string> SrchSectionCodeLst { get; set; }
    }
}
