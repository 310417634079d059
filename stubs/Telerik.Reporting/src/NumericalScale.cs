// Part of the Telerik Reporting stand-in: an axis scale of numbers.
namespace Telerik.Reporting
{
    public class NumericalScale : Scale
    {
    }
}
