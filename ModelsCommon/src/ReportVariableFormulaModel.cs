/*
 * A named formula entry for reports, identified by an integer code and a string key.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportVariableFormulaModel
    {
        public int ReportVariableFormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaKey { get; set; }
    }
}
