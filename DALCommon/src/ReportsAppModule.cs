/*
 * Links a report to an app module code; only the report end has a navigation reference.
 */
namespace DAL.Common
{
    public partial class ReportsAppModule
    {
        public int ReportsAppModuleCode { get; set; }
        public int ReportCode { get; set; }
        public int AppModuleCode { get; set; }
    
        public virtual Reports Report { get; set; }
    }
}
