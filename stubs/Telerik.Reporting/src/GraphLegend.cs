// Part of the Telerik Reporting stand-in: the legend of a chart and its style.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class GraphLegend
    {
        public Style Style { get; } = new Style();
    }
}
