/*
 * Bundles optional employee, request type and date-range filters with a paging request, without
 * inheriting the quick search model.
 */
using System;
using DALTATOArchitectureBase.Paging;

namespace Models.Archive
{
    public class ArcEmpRequestSearch
    {
        public int? EmployeeCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
