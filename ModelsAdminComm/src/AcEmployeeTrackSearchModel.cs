/*
 * Search filter for employee tracks: a list of section codes, a search flag, an optional employee
 * code and the paging request.
 */
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class AcEmployeeTrackSearchModel
    {
        public List<string> SectionCode { get; set; }
        public bool IsSearch { get; set; }
        public int? EmployeeCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
