/*
 * An employee's required code with English and Arabic names, for closing exceptions.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeClosingExceptionModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
