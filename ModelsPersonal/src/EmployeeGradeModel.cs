/*
 * An employee grade with a nullable code, written Nullable<int>, and English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeGradeModel
    {
        public Nullable<int> EmployeeGradeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
