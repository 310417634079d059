/*
 * Named formula entry identified by FormulaKey, linked to reports through the ReportsFormula rows
 * collected in ReportsFormulas.
 */
namespace DAL.Common
{
    using System.Collections.Generic;
    
    public partial class ReportVariableFormula
    {
        public ReportVariableFormula()
        {
            // Empty set so link rows can be added to a new formula at once.
            this.ReportsFormulas = new HashSet<ReportsFormula>();
        }
    
        public int ReportVariableFormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaKey { get; set; }
    
        public virtual ICollection<ReportsFormula> ReportsFormulas { get; set; }
    }
}
