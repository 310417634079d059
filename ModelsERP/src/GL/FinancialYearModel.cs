/*
 * A financial year bounded by StartingYearDate and EndingYearDate. Its code is nullable, but its
 * dates are not.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialYearModel
    {
        public DateTime EndingYearDate { get; set; }
        public int? FinancialYearCode { get; set; }
        public DateTime StartingYearDate { get; set; }
    }
}
