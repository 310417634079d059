// Part of the Telerik Reporting stand-in: a length with its unit (pixels unless said otherwise).
namespace Telerik.Reporting.Drawing
{
    public struct Unit
    {
        public Unit(double value) : this(value, UnitType.Pixel)
        {
        }

        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public double Value { get; }

        public UnitType Type { get; }

        public static Unit Cm(double value)
        {
            return new Unit(value, UnitType.Cm);
        }

        public static Unit FromPixels(double value)
        {
            return new Unit(value, UnitType.Pixel);
        }

        public static Unit FromPixels(double value, UnitType type)
        {
            return new Unit(value, type);
        }
    }
}
