// Part of the Telerik Reporting stand-in: where a bar's value label stands.
namespace Telerik.Reporting
{
    public enum BarDataPointLabelAlignment
    {
        Center,
        Middle
    }
}
