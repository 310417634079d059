/*
 * Sends an employee search together with a list of employee tracks and an optional status id.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmpSearchAndemployeeTracksLst
    {
        public Models.Personal.EmployeeSearch EmpSearch { get; set; }
        public List<ApiEmployeeTrackModel> employeeTracks { get; set; }
        public int? statusId { get; set; }
    }
}
