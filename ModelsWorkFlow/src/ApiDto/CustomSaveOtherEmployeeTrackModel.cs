/*
 * Carries one save of other-employee tracks: the employee, whether rows are added, the section
 * codes as a single string, a status and the track rows.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CustomSaveOtherEmployeeTrackModel
    {
        public int? employeeCode { get; set; }
        public bool isAdd { get; set; }
        public string sectionCodes { get; set; }
        public int? statusId { get; set; }
        public List<ApiOtherEmployeeTrackModel> OtherEmployeeTrackList { get; set; }
    }
}
