/*
 * Simple record pairing a report group table code with its name.
 */
namespace DAL.Common
{
    public partial class ReportGroupTable
    {
        public int ReportGroupTableCode { get; set; }
        public string Name { get; set; }
    }
}
