/*
 * Links a report to a client code; only the report end is navigable.
 */
namespace DAL.Common
{
    public partial class ReportsClient
    {
        public int ReportsClientCode { get; set; }
        public int ReportCode { get; set; }
        public int ClientCode { get; set; }
    
        public virtual Reports Report { get; set; }
    }
}
