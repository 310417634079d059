// Part of the Telerik Reporting stand-in: an x/y coordinate system of a chart.
namespace Telerik.Reporting
{
    public class CartesianCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis XAxis { get; set; }

        public GraphAxis YAxis { get; set; }
    }
}
