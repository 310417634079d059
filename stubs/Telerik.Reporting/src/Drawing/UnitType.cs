// Part of the Telerik Reporting stand-in: units of length.
namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Pixel,
        Point,
        Inch,
        Mm,
        Cm
    }
}
