/*
 * Two nullable whole-number figures, Actual and Budget1; either may be absent.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class BudgetModel
    {
        public int? Actual { get; set; }
        public int? Budget1 { get; set; }
    }
}
