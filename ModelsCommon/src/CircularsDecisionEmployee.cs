/*
 * Links an employee, by EmployeeCode, to a circular or decision.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionEmployee
    {
        public int EmployeeCode { get; set; }
    }
}
