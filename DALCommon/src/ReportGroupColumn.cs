/*
 * Describes a report grouping option by its display names plus the table and column it maps to.
 */
namespace DAL.Common
{
    public partial class ReportGroupColumn
    {
        public int ReportGroupColumnCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ColumnName { get; set; }
        public string TableName { get; set; }
    }
}
