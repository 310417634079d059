// Gives the namespace that the undeclared-positions controller imports; no member of it is used.
namespace Ts.Helper.Common.Extensions
{
    internal static class TsHelperExtensionsNamespace
    {
    }
}
