/*
 * A financial year spans StartingYearDate to EndingYearDate, and its dynamic code is typed only at
 * run time.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialYearModel
    {
        public DateTime EndingYearDate { get; set; }
        public dynamic FinancialYearCode { get; set; }
        public DateTime StartingYearDate { get; set; }
    }
}
