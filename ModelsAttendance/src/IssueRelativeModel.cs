using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One relative of the employee for whom documents (iqama, tickets, insurance) are issued.
    /// </summary>
    public class IssueRelativeModel
    {
        public int EmployeeCode { get; set; }
        public string RelativeName { get; set; }
        public string RelativeType { get; set; }
        public DateTime? BirthDate { get; set; }
        public string IdNumber { get; set; }
        public DateTime? IdExpireDate { get; set; }
    }
}
