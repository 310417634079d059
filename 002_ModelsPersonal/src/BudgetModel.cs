using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class BudgetModel
    {
        public string Actual { get; set; }
        public string Budget1 { get; set; }
    }
}
