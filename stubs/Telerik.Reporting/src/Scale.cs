// Part of the Telerik Reporting stand-in: the scale of a chart axis.
namespace Telerik.Reporting
{
    public abstract class Scale
    {
    }
}
