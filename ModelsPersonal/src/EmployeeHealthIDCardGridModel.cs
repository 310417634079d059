/*
 * One health ID card row for an employee: a nullable old value and issue and expiry dates as
 * DateTime and Hijri text.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeHealthIDCardGridModel
    {
        public double? OldValue { get; set; }
        public DateTime? IssueDate { get; set; }
        public string IssueDateHijri { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string ExpireDateHijri { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
