/*
 * Holds a position with a text code and decimal salary bounds; only BudgetSalary is nullable, and
 * nothing here enforces that the minimum is at most the maximum.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class PositionModel
    {
        public string PositionCode { get; set; }
        public decimal MinimumSalary { get; set; }
        public decimal MaximumSalary { get; set; }
        public decimal? BudgetSalary { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
