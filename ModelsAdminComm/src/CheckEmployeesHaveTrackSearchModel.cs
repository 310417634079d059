/*
 * Filter of a section, a list of employee ids, a location code, a list of byte location codes and
 * a country; AcEmployeeTrackSaveModel carries it as EmployeeSearch.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class CheckEmployeesHaveTrackSearchModel
    {
        public string SectionCode { get; set; }
        public List<int> UserEmployees { get; set; }
        public int LocationCode { get; set; }
        public List<byte> SrchUserLocations { get; set; }
        public string Country { get; set; }
    }
}
