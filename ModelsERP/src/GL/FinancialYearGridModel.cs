/*
 * A financial year's bounds for the grid; unlike in FinancialYearModel, the dates are nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialYearGridModel
    {
        public DateTime? EndingYearDate { get; set; }
        public DateTime? StartingYearDate { get; set; }
    }
}
