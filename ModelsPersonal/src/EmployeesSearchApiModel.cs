/*
 * Holds employee search criteria on top of the inherited quick-search fields: optional single
 * values for section, department, location, name, employee code and file number, plus lists of
 * codes and identifiers.
 */
using Models.Base;
using System.Collections.Generic;
namespace Models.Personal
{
    public class EmployeesSearchApiModel:QuickSearchModel
    {
        public string SrchSectionCode { get; set; }
        public string SrchDepartmentCode { get; set; }
        /// <summary>
        /// Nullable, so an unset criterion stays distinct from the value zero.
        /// </summary>
        public byte? SrchLocationCode { get; set; }
        public string SrchEmployeeName { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public int? SrchFileNumber { get; set; }

        public List<string> DivisionCode { get; set; }
        public List<string> DepartmentCode { get; set; }
        public List<string> SectionCode { get; set; }
        public List<byte> SrchUserLocations { get; set; }
        public List<int> UserEmployees { get; set; }
    }
}
