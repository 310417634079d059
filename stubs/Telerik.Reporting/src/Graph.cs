// Part of the Telerik Reporting stand-in: a chart item: its data, groups, axes and series.
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class Graph : ReportItemBase
    {
        public object DataSource { get; set; }

        public SizeU Size { get; set; }

        public PointU Location { get; set; }

        public List<GraphGroup> CategoryGroups { get; } = new List<GraphGroup>();

        public List<GraphGroup> SeriesGroups { get; } = new List<GraphGroup>();

        public List<GraphCoordinateSystem> CoordinateSystems { get; } = new List<GraphCoordinateSystem>();

        public List<GraphSeriesBase> Series { get; } = new List<GraphSeriesBase>();

        public GraphLegend Legend { get; } = new GraphLegend();
    }
}
