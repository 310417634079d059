using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class EmployeeFingerAreaPointSearch
    {
        public string PagingRequest { get; set; }
    }
}
