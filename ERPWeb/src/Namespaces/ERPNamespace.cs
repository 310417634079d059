// Gives the namespace that the academic profile controller imports; no member of it is used.
namespace Models.Base.ERP
{
    internal static class ERPNamespace
    {
    }
}
