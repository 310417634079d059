// Part of the Telerik Reporting stand-in: a bar series of a chart: its value expression and label layout.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class BarSeries : GraphSeriesBase
    {
        public string Y { get; set; }

        public BarDataPointLabelAlignment DataPointLabelAlignment { get; set; }

        public ColorPalette ColorPalette { get; set; }

        public Unit DataPointLabelOffset { get; set; }

        public GraphAxis ArrangeByAxis { get; set; }
    }
}
