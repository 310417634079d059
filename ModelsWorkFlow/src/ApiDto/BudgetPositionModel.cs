/*
 * Holds only whether a budget position is selected, in IsSelected.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class BudgetPositionModel
    {
        public bool IsSelected { get; set; }
    }
}
