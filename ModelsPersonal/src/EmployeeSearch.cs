/*
 * Employee search criteria: single-value filters by code, location, department, section, division,
 * level, country and position, list filters by section, department, division, employee and
 * location, and quick-search text.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeSearch
    {
        /// <summary>
        /// The parameterless form leaves ActiveOnly false, the default for bool.
        /// </summary>
        public EmployeeSearch()
        {
        }

        /// <param name="activeOnly">search only the employees in service</param>
        public EmployeeSearch(bool activeOnly)
        {
            // Only this constructor sets ActiveOnly; every other criterion starts null or false.
            ActiveOnly = activeOnly;
        }

        public bool ActiveOnly { get; set; }
        public int? EmpCode { get; set; }
        public byte? LocationCode { get; set; }
        public string SrchDepartmentCode { get; set; }
        public string SrchSectionCode { get; set; }
        public string SrchDivisionCode { get; set; }
        public List<string> SectionCode { get; set; }
        public List<int> UserEmployees { get; set; }
        public List<byte> SrchUserLocations { get; set; }
        public string SrcCountry { get; set; }
        public int? SrchLevelCode { get; set; }
        public List<string> DepartmentCode { get; set; }
        public List<string> DivisionCode { get; set; }
        public List<int> UserEmployeesFullOption { get; set; }
        public string SrcPositionCode { get; set; }
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
    }
}
