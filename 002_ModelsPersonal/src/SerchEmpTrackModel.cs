using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SerchEmpTrackModel
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? CurrentEmployeeCode { get; set; }
        public string CurrentEmpSectionCode { get; set; }
        public bool IsClosed { get; set; }
        public int EmployeeStatus { get; set; } //#lit
        public int? SchEmployeeCode { get; set; } //#guess?nullable
        public int? SchRequestTypeId { get; set; } //#guess?nullable
        public int? SrchSecurityGroupCode { get; set; } //#guess
        public string SrchTrackRequestName { get; set; } //#guess
        public string SrchTrackRequestNameEn { get; set; } //#guess
        public int? SrchUserTypeCode { get; set; } //#guess?nullable
        public List<int> CurrentEmpUserEmployees { get; set; } //#guess?collection
        public List<string> SchSectionCodes { get; set; } //#guess?collection
    }
}
