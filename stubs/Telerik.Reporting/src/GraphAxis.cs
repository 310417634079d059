// Part of the Telerik Reporting stand-in: an axis of a chart.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class GraphAxis
    {
        public string Name { get; set; }

        public Scale Scale { get; set; }

        public Unit Size { get; set; }
    }
}
