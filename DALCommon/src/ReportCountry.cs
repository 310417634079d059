/*
 * Country record used by reports; its ReportsExceptCountries collection links it to Reports
 * through ReportsExceptCountry rows.
 */
namespace DAL.Common
{
    using System.Collections.Generic;
    
    public partial class ReportCountry
    {
        public ReportCountry()
        {
            // Starts as an empty set so links can be added to a new object without a null check.
            this.ReportsExceptCountries = new HashSet<ReportsExceptCountry>();
        }
    
        public int ReportCountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    
        public virtual ICollection<ReportsExceptCountry> ReportsExceptCountries { get; set; }
    }
}
