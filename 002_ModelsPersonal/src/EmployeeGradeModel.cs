/*
 * Data holder with one nullable grade code, declared as Nullable<int>.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeGradeModel
    {
        public Nullable<int> EmployeeGradeCode { get; set; }
    }
}
