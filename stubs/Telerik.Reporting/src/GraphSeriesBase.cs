// Part of the Telerik Reporting stand-in: a series of a chart.
namespace Telerik.Reporting
{
    public abstract class GraphSeriesBase
    {
        public GraphGroup CategoryGroup { get; set; }

        public GraphGroup SeriesGroup { get; set; }

        public GraphCoordinateSystem CoordinateSystem { get; set; }
    }
}
