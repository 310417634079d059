/*
 * Carries the criteria for a search over employee tracks. It holds quick-search text or individual
 * Srch and Sch filter fields, the current user's employee and section scope, and a PagingRequest.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SerchEmpTrackModel
    {
        public bool IsQuickSearch { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? CurrentEmployeeCode { get; set; }
        /// <summary>
        /// CurrentEmpSectionCode, CurrentEmpUserEmployees, CurrentUserEmployeesFullOption and
        /// SchSectionCodes have no initializer, so each stays null until it is assigned; any code
        /// that reads them must allow for that.
        /// </summary>
        public List<string> CurrentEmpSectionCode { get; set; }
        public bool IsClosed { get; set; }
        /// <summary>
        /// EmployeeStatus is a plain int, so it is 0 when not set, unlike the nullable filters
        /// beside it.
        /// </summary>
        public int EmployeeStatus { get; set; }
        public int? SchEmployeeCode { get; set; }
        public int? SchRequestTypeId { get; set; }
        public int? SrchSecurityGroupCode { get; set; }
        public string SrchTrackRequestName { get; set; }
        public string SrchTrackRequestNameEn { get; set; }
        public int? SrchUserTypeCode { get; set; }
        public List<int> CurrentEmpUserEmployees { get; set; }
        public List<int> CurrentUserEmployeesFullOption { get; set; }
        public byte? LocationCode { get; set; }
        public bool IsFromSearchButton { get; set; }
        public List<string> SchSectionCodes { get; set; }
    }
}
