// Part of the Telerik Reporting stand-in: a position.
namespace Telerik.Reporting.Drawing
{
    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; }

        public Unit Y { get; }
    }
}
