// Gives the namespace that the applicant's education controller import; no member of it is used.
namespace BLL.Personal.Services
{
    internal static class ServicesNamespace
    {
    }
}
