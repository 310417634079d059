// Gives the namespace that the academic profile controller imports; no member of it is used.
namespace Models.Login
{
    internal static class LoginNamespace
    {
    }
}
