// Part of the Crystal Reports stand-in: the formats a report is exported to.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat,
        CrystalReport,
        RichText,
        WordForWindows,
        Excel,
        PortableDocFormat
    }
}
