/*
 * Data holder naming one employee by a non-nullable integer code.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeClosingExceptionModel
    {
        public int EmployeeCode { get; set; }
    }
}
