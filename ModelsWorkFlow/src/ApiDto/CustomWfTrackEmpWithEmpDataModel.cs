using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// An employee's tracks for the employee track screen: the employee and their section, the track of each
    /// request type, the groups of request types and the tracks that can be chosen.
    /// </summary>
    public class CustomWfTrackEmpWithEmpDataModel
    {
        public string EmployeeName { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public ApiEmployeeTrackModel EmployeeTrack { get; set; }
        public List<ApiEmployeeTrackModel> EmployeeTrackDetails { get; set; }
        public List<Models.Base.LookupModel> RequestTypesGroups { get; set; }
        public List<ApiTrackModel> ListActiveTrack { get; set; }
    }
}
