// Gives the namespace that the applicant's personal-data controller imports; no member of it is used.
namespace Base
{
    internal static class BaseNamespace
    {
    }
}
