/*
 * Wraps a paging request as the only search input it holds.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class EmployeeFingerAreaPointSearch
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
