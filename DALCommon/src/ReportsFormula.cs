/*
 * Link row pairing a report with a ReportVariableFormula; it is the element type of both sides'
 * ReportsFormulas collections.
 */
namespace DAL.Common
{
    public partial class ReportsFormula
    {
        public int ReportFormulaCode { get; set; }
        public int ReportCode { get; set; }
        public int ReportVariableFormulaCode { get; set; }
    
        public virtual Reports Report { get; set; }
        public virtual ReportVariableFormula ReportVariableFormula { get; set; }
    }
}
