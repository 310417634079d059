// Gives the namespace that the applicant-portal controllers import; no member of it is used.
namespace ERPWeb.Helper.Authorization
{
    internal static class HelperAuthorizationNamespace
    {
    }
}
