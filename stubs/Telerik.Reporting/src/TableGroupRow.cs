// Part of the Telerik Reporting stand-in: a row group of a table (named by the code, not built).
namespace Telerik.Reporting
{
    public class TableGroupRow
    {
    }
}
