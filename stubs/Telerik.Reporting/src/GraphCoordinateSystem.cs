// Part of the Telerik Reporting stand-in: the coordinate system of a chart.
namespace Telerik.Reporting
{
    public abstract class GraphCoordinateSystem
    {
        public string Name { get; set; }
    }
}
