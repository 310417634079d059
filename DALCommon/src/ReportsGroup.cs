/*
 * Report group record with a code and English and Arabic names.
 */
namespace DAL.Common
{
    public partial class ReportsGroup
    {
        public int ReportGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
