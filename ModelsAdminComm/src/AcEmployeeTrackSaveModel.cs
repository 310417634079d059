/*
 * Carries one save of employee tracks: a section code, a status, the EmployeeTrack list, an add
 * flag, an optional employee, a country and the employee search it came with.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class AcEmployeeTrackSaveModel
    {
        public string SectionCode { get; set; }
        public int StatusId { get; set; }
        public List<EmployeeTrackModel> EmployeeTrack { get; set; }
        public bool IsAdd { get; set; }
        public int? EmployeeId { get; set; }
        public string CurrentCountry { get; set; }
        public CheckEmployeesHaveTrackSearchModel EmployeeSearch { get; set; }
    }
}
