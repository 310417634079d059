/*
 * The track set for another employee on a request type, with the employee's name in English and in
 * Arabic_Name; every code may be null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiOtherEmployeeTrackModel
    {
        public int? EmployeeCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
