// Gives the namespace that the employee rule filter controller imports; no member of it is used.
namespace DALTATO.Web.DApi
{
    internal static class DApiNamespace
    {
    }
}
