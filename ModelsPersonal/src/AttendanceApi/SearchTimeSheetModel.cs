/*
 * Search filters for a monthly time sheet: year and month, optional employee, department, division
 * and section codes, a casual flag and an employee list.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.AttendanceApi
{
    public class SearchTimeSheetModel
    {
        public List<string> SectionCodes { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int? EmployeeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public bool IsCasual { get; set; }
        public List<int> EmployeeList { get; set; }
    }
}
