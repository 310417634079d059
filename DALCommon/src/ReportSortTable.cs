/*
 * Describes a report sort option: display names plus a table name and separate English and Arabic
 * column names.
 */
namespace DAL.Common
{
    public partial class ReportSortTable
    {
        public int ReportSortTableCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string TableName { get; set; }
        public string ColumnNameEn { get; set; }
        public string ColumnNameAr { get; set; }
    }
}
