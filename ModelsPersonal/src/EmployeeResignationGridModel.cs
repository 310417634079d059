/*
 * One resignation row: employee, resignation code, the date as DateTime and Hijri text, a comment
 * and a nullable Hirable flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeResignationGridModel
    {
        public int? EmployeeCode { get; set; }
        public byte? ResignationCode { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public string ResignationComment { get; set; }
        public bool? Hirable { get; set; }
    }
}
