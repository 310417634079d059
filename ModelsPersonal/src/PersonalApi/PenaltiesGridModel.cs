/*
 * Holds an employee penalty row in which every field is nullable: Period and StartMonth are bytes,
 * PYear is a short, StartYear is an int and Serial is a double.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.PersonalApi
{
    public class PenaltiesGridModel
    {
        public int? EmployeePenaltyCode { get; set; }
        public double? Serial { get; set; }
        public byte? Period { get; set; }
        public short? PYear { get; set; }
        public byte? StartMonth { get; set; }
        public int? EmployeeCode { get; set; }
        public int? StartYear { get; set; }
    }
}
