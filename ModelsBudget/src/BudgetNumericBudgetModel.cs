/*
 * Wraps one BudgetHeadModel, which stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetNumericBudgetModel
    {
        public BudgetHeadModel BudgetHead { get; set; }
    }
}
