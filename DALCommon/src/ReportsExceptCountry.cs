/*
 * Link row joining a report to a ReportCountry; it is the element type of both sides'
 * ReportsExceptCountries collections.
 */
namespace DAL.Common
{
    public partial class ReportsExceptCountry
    {
        public int ReportsExceptCountryCode { get; set; }
        public int ReportCode { get; set; }
        public int ReportCountryCode { get; set; }
    
        public virtual ReportCountry ReportCountry { get; set; }
        public virtual Reports Report { get; set; }
    }
}
