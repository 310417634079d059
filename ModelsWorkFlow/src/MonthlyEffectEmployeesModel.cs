/*
 * Pairs one employee's code and name with an amount.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectEmployeesModel
    {
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public double Amount { get; set; }
    }
}
