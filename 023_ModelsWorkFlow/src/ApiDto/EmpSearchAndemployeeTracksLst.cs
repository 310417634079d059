using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmpSearchAndemployeeTracksLst
    {
        public string EmpSearch { get; set; }
        public string employeeTracks { get; set; }
        public int? statusId { get; set; }
    }
}
