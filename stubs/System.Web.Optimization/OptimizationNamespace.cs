// Part of the System.Web.Optimization stand-in: gives the namespace a controller imports; no member is called.
namespace System.Web.Optimization
{
    internal static class OptimizationNamespace
    {
    }
}
